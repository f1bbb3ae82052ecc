using UnityEngine;
using System;
using System.Collections.Generic;//using Generic Lists.
using System.Globalization;//using datestring parsing functions.
using System.Xml.Serialization;
using System.Text;//for smoooth stringbuilding.

namespace Google2u
{
/// <summary>
/// One spreadsheet row of the chore table. Every column arrives as a string and is parsed or
/// trimmed here.
/// </summary>
[Serializable]

public class WorksRow : IGoogle2uRow {

	public int _WorkID;

	public string _Name;

	public string _GameName;

	public int _LevelID;

	public int _Rank;

	public string _About;


	/// <summary>
	/// The row's key comes from its position in Works.Rows. The text arguments must be non-null,
	/// because Trim is called on each of them.
	/// </summary>
	public WorksRow(
	           string __ID,
	           string __WorkID,
	           string __Name,
	           string __GameName,
	           string __LevelID,
	           string __Rank,
	           string __About)
	{

			// On a failed parse the field keeps its default 0 and only an error is logged, so a
			// bad cell yields 0 instead of an exception. The invariant culture keeps parsing
			// independent of the device locale.
			int __WorkID_out;
			if ( Int32.TryParse (	__WorkID,
								NumberStyles.Any,
								CultureInfo.InvariantCulture,
								out __WorkID_out)) {
					_WorkID = __WorkID_out;
			} else {
				Debug.LogError("Failed To Convert _WorkID string: " + __WorkID + " to int");
			}

	    _Name = __Name;
	  // Trim removes the trailing space in the ID_23 name "水槽(魚)の世話 ".
	  _Name = _Name.Trim();

	    _GameName = __GameName;
	  _GameName = _GameName.Trim();

			int __LevelID_out;
			if ( Int32.TryParse (	__LevelID,
								NumberStyles.Any,
								CultureInfo.InvariantCulture,
								out __LevelID_out)) {
					_LevelID = __LevelID_out;
			} else {
				Debug.LogError("Failed To Convert _LevelID string: " + __LevelID + " to int");
			}

			int __Rank_out;
			if ( Int32.TryParse (	__Rank,
								NumberStyles.Any,
								CultureInfo.InvariantCulture,
								out __Rank_out)) {
					_Rank = __Rank_out;
			} else {
				Debug.LogError("Failed To Convert _Rank string: " + __Rank + " to int");
			}

	    _About = __About;
	  _About = _About.Trim();

	}//constructor

	//IGoogle2uRow::
  public int Length {
    // There are six data columns, indexes 0 to 5. The ID key is not one of them.
    get {
      return 6;
    }
  }

  public string this[int i] {
    get {
      return GetStringDataByIndex(i);
    }
  }

  public string GetStringDataByIndex (int index)
  {
    string ret = string.Empty;

    // An index outside 0..5 matches no case and returns the empty string.
    switch ( index ) {
                              case 0:
                                ret = _WorkID.ToString();
                                break;
                              case 1:
                                ret = _Name.ToString();
                                break;
                              case 2:
                                ret = _GameName.ToString();
                                break;
                              case 3:
                                ret = _LevelID.ToString();
                                break;
                              case 4:
                                ret = _Rank.ToString();
                                break;
                              case 5:
                                ret = _About.ToString();
                                break;
    }

    return ret;//done
  }

  public string GetStringData (string colID)
  {
    string ret = string.Empty;

  // Column names match case-sensitively. An unknown name returns the empty string.
  switch ( colID ) {
    case "WorkID":
              ret = _WorkID.ToString();
              break;
    case "Name":
              ret = _Name.ToString();
              break;
    case "GameName":
              ret = _GameName.ToString();
              break;
    case "LevelID":
              ret = _LevelID.ToString();
              break;
    case "Rank":
              ret = _Rank.ToString();
              break;
    case "About":
              ret = _About.ToString();
              break;
  }

    return ret;//done
  }//GetStringData

  public override string ToString() {
    string str = string.Empty;
      str = str + "{WorkID : " + _WorkID.ToString() + "} ";
      str = str + "{Name : " + _Name.ToString() + "} ";
      str = str + "{GameName : " + _GameName.ToString() + "} ";
      str = str + "{LevelID : " + _LevelID.ToString() + "} ";
      str = str + "{Rank : " + _Rank.ToString() + "} ";
      str = str + "{About : " + _About.ToString() + "} ";
    return str;
  }

}//Row Class

// Google2uDB
public sealed class Works : IGoogle2uDB {

   /// <summary>
   /// rowNames, rowIds and the Rows.Add order must stay aligned, because each enum value is the
   /// index into Rows. For example, ID_10 = 9 selects Rows[9], whose WorkID is 10.
   /// </summary>
   public string[] rowNames = new string[] { "ID_1","ID_2","ID_3","ID_4","ID_5","ID_6","ID_7","ID_8","ID_9","ID_10","ID_11","ID_12","ID_13","ID_14","ID_15","ID_16","ID_17","ID_18","ID_19","ID_20","ID_21","ID_22","ID_23","ID_24" };
      public enum rowIds
      {
        ID_1 = 0,
        ID_2 = 1,
        ID_3 = 2,
        ID_4 = 3,
        ID_5 = 4,
        ID_6 = 5,
        ID_7 = 6,
        ID_8 = 7,
        ID_9 = 8,
        ID_10 = 9,
        ID_11 = 10,
        ID_12 = 11,
        ID_13 = 12,
        ID_14 = 13,
        ID_15 = 14,
        ID_16 = 15,
        ID_17 = 16,
        ID_18 = 17,
        ID_19 = 18,
        ID_20 = 19,
        ID_21 = 20,
        ID_22 = 21,
        ID_23 = 22,
        ID_24 = 23
      }
  public List<WorksRow> Rows = new List<WorksRow>();

    // the actual singleton
    private Works () {
      //populate the table
            Rows.Add (new WorksRow
(
"ID_1",//ID
"1",//WorkID
"お買い物",//Name
"お買い物",//GameName
"1",//LevelID
"1",//Rank
""//About
));
            Rows.Add (new WorksRow
(
"ID_2",//ID
"2",//WorkID
"布団干し",//Name
"お布団干し",//GameName
"1",//LevelID
"2",//Rank
""//About
));
            Rows.Add (new WorksRow
(
"ID_3",//ID
"3",//WorkID
"アイロンがけ",//Name
"アイロンがけ",//GameName
"1",//LevelID
"3",//Rank
""//About
));
            Rows.Add (new WorksRow
(
"ID_4",//ID
"4",//WorkID
"雑巾がけ",//Name
"拭きそうじ",//GameName
"1",//LevelID
"4",//Rank
""//About
));
            Rows.Add (new WorksRow
(
"ID_5",//ID
"5",//WorkID
"窓拭き",//Name
"窓そうじ",//GameName
"1",//LevelID
"5",//Rank
""//About
));
            Rows.Add (new WorksRow
(
"ID_6",//ID
"6",//WorkID
"お風呂掃除",//Name
"お風呂そうじ",//GameName
"3",//LevelID
"1",//Rank
""//About
));
            Rows.Add (new WorksRow
(
"ID_7",//ID
"7",//WorkID
"トイレそうじ",//Name
"トイレそうじ",//GameName
"3",//LevelID
"2",//Rank
""//About
));
            Rows.Add (new WorksRow
(
"ID_8",//ID
"8",//WorkID
"料理",//Name
"お料理",//GameName
"3",//LevelID
"3",//Rank
""//About
));
            Rows.Add (new WorksRow
(
"ID_9",//ID
"9",//WorkID
"ごみ出し",//Name
"ゴミ出し",//GameName
"3",//LevelID
"4",//Rank
""//About
));
            Rows.Add (new WorksRow
(
"ID_10",//ID
"10",//WorkID
"飾り付け",//Name
"飾り付け",//GameName
"8",//LevelID
"5",//Rank
""//About
));
            Rows.Add (new WorksRow
(
"ID_11",//ID
"11",//WorkID
"犬のシャンプー",//Name
"シャンプー",//GameName
"5",//LevelID
"1",//Rank
""//About
));
            Rows.Add (new WorksRow
(
"ID_12",//ID
"12",//WorkID
"朝刊を取ってくる",//Name
"新聞取り",//GameName
"5",//LevelID
"2",//Rank
""//About
));
            Rows.Add (new WorksRow
(
"ID_13",//ID
"13",//WorkID
"水やり",//Name
"水やり",//GameName
"5",//LevelID
"3",//Rank
""//About
));
            Rows.Add (new WorksRow
(
"ID_14",//ID
"14",//WorkID
"パソコンで調べ物",//Name
"調べ物",//GameName
"5",//LevelID
"4",//Rank
""//About
));
            Rows.Add (new WorksRow
(
"ID_15",//ID
"15",//WorkID
"献立",//Name
"献立",//GameName
"5",//LevelID
"5",//Rank
""//About
));
            Rows.Add (new WorksRow
(
"ID_16",//ID
"16",//WorkID
"食器洗い",//Name
"食器洗い",//GameName
"6",//LevelID
"1",//Rank
""//About
));
            Rows.Add (new WorksRow
(
"ID_17",//ID
"17",//WorkID
"掃除機",//Name
"掃除機がけ",//GameName
"6",//LevelID
"2",//Rank
""//About
));
            Rows.Add (new WorksRow
(
"ID_18",//ID
"18",//WorkID
"洗濯",//Name
"お洗濯",//GameName
"6",//LevelID
"3",//Rank
""//About
));
            Rows.Add (new WorksRow
(
"ID_19",//ID
"19",//WorkID
"掃き掃除",//Name
"掃き掃除",//GameName
"6",//LevelID
"4",//Rank
"お客様をお迎えする玄関を綺麗にしよう！\nクラガネ家の玄関は広いから、掃き掃除はとっても大変。"//About
));
            Rows.Add (new WorksRow
(
"ID_20",//ID
"20",//WorkID
"本の整理",//Name
"本の整理",//GameName
"6",//LevelID
"5",//Rank
""//About
));
            Rows.Add (new WorksRow
(
"ID_21",//ID
"21",//WorkID
"服をたたむ",//Name
"服をたたむ",//GameName
"7",//LevelID
"1",//Rank
""//About
));
            Rows.Add (new WorksRow
(
"ID_22",//ID
"22",//WorkID
"シュレッダー",//Name
"シュレッダー",//GameName
"7",//LevelID
"2",//Rank
""//About
));
            Rows.Add (new WorksRow
(
"ID_23",//ID
"23",//WorkID
"水槽(魚)の世話 ",//Name
"お魚にエサやり",//GameName
"7",//LevelID
"3",//Rank
""//About
));
            Rows.Add (new WorksRow
(
"ID_24",//ID
"24",//WorkID
"犬と猫の世話(えさやり)",//Name
"エサやり",//GameName
"7",//LevelID
"4",//Rank
""//About
));
    }// the actual singleton instantiation

    // nested class holding the lazily created instance
    private class NestedWorks {
      /// <summary>
      /// The explicit static constructor stops the runtime from initialising the field early. The
      /// table is therefore built once, on first access to Instance, under the runtime's
      /// type-initialisation lock.
      /// </summary>
      static NestedWorks () { }

      internal static readonly Works instance = new Works();
    }

    // the singleton instance getter
    public static Works Instance {
      get {
        return NestedWorks.instance;
      }
    }

    // Retrieve row by matching string (out values unimplemented, returns null on error)
    public IGoogle2uRow GetGenRow (string in_RowString)
    {
        IGoogle2uRow ret = null;
          try
          {
              // Enum.Parse is case-sensitive and also accepts a numeric string, so "5" selects
              // Rows[5], the ID_6 row. Unknown names, null and out-of-range indexes all raise
              // ArgumentException or a subclass of it, and the method returns null.
              ret = this.Rows[(int)Enum.Parse(typeof(rowIds), in_RowString)];
          }
          catch (ArgumentException)
          {
              Debug.LogError (in_RowString + " is not a member of the rowIds enumeration.");
          }

          return ret;
    }

    // Retrieve row by matching rowId (out values unimplemented, returns null on error)
    public IGoogle2uRow GetGenRow (rowIds in_RowID)
    {
      IGoogle2uRow ret = null;
      try
      {
          // The enum value is used directly as the list index, with no lookup.
          ret = this.Rows[(int)in_RowID];
      }
      catch (KeyNotFoundException keyNotFoundException)
      {
          Debug.LogError (in_RowID + " not found: " + keyNotFoundException.Message);
      }
        return ret;
    }

      // Retrieve row by matching rowId (out values unimplemented, returns null on error)
      public WorksRow GetRow (rowIds in_RowID)
      {
        WorksRow ret = null;
        try
        {
            ret = this.Rows[(int)in_RowID];
        }
        catch (KeyNotFoundException keyNotFoundException)
        {
            Debug.LogError (in_RowID + " not found: " + keyNotFoundException.Message);
        }
          return ret;
      }

      // Retrieve row by matching string (out values unimplemented, returns null on error)
      public WorksRow GetRow (string in_RowString)
      {
          WorksRow ret = null;
            try
            {
                // Same parsing rules as GetGenRow(string): case-sensitive names, numeric strings
                // taken as indexes, null on failure.
                ret = this.Rows[(int)Enum.Parse(typeof(rowIds), in_RowString)];
            }
            catch (ArgumentException)
            {
                Debug.LogError (in_RowString + " is not a member of the rowIds enumeration.");
            }

            return ret;
      }

}// Google2uDB Class

}// Google2u Namespace
