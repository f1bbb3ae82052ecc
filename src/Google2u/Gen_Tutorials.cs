/*
 * Holds 26 tutorial lines in a table created once and reached through Tutorials.Instance. Each
 * line has an integer id, a text, a scene number, a page number within that scene and a name
 * string. TutorialsRow parses the three integer columns and trims the two strings. Tutorials
 * appends rows in rowIds order, which here starts at ID_0, so a row's id, its enum value and its
 * Rows index are the same number. Lookups by enum value or member name return the row; an unknown
 * name logs an error and gives null.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Globalization;
namespace Google2u
{
/// <summary>
/// Five columns in positional order: id, text, scene, page, name. Each integer is parsed
/// independently, so one bad cell does not stop the others.
/// </summary>
[System.Serializable]
public class TutorialsRow : IGoogle2uRow
{
	public int _TutorialID;
	public string _Text;
	public int _Scene;
	public int _Page;
	public string _Name;
	public TutorialsRow(	System.String __ID	, 
					System.String __TutorialID	, 
					System.String __Text	, 
					System.String __Scene	, 
					System.String __Page	, 
					System.String __Name	)
	{
		
		int _TutorialIDParseResult;
		// A failed parse only logs; _TutorialID stays 0, the same id as the real ID_0 row.
		if( Int32.TryParse(__TutorialID, NumberStyles.Any, CultureInfo.InvariantCulture, out _TutorialIDParseResult ) == true )
		{
			_TutorialID = _TutorialIDParseResult;
		}
		else
		{
			UnityEngine.Debug.LogError("Failed To Convert _TutorialID string: " + __TutorialID + " to int");
		}
		
		// Trim needs a non-null argument; null throws NullReferenceException and no row is
		// created.
		_Text = __Text.Trim();
		
		int _SceneParseResult;
		// As with the id, a failed parse leaves _Scene at 0. Because row ID_0 really uses scene 0,
		// a bad cell cannot be told apart from scene 0 by value alone.
		if( Int32.TryParse(__Scene, NumberStyles.Any, CultureInfo.InvariantCulture, out _SceneParseResult ) == true )
		{
			_Scene = _SceneParseResult;
		}
		else
		{
			UnityEngine.Debug.LogError("Failed To Convert _Scene string: " + __Scene + " to int");
		}
		
		int _PageParseResult;
		// Pages in this table start at 1, so a _Page of 0 after a failed parse stands out from
		// real data.
		if( Int32.TryParse(__Page, NumberStyles.Any, CultureInfo.InvariantCulture, out _PageParseResult ) == true )
		{
			_Page = _PageParseResult;
		}
		else
		{
			UnityEngine.Debug.LogError("Failed To Convert _Page string: " + __Page + " to int");
		}
		
		// The name cell takes one of only two distinct values across these rows, so a stray space
		// would make a third value; trimming prevents that.
		_Name = __Name.Trim();
	}
	// indexer
	public int Length { get { return 5; } }
	public string this[int i] { get { return GetStringDataByIndex(i); } }
	/// <summary>
	/// Position 2 returns the scene as text, e.g. "1" for row ID_1. Positions outside 0–4 return
	/// string.Empty.
	/// </summary>
	public string GetStringDataByIndex( int index )
	{
		string val = string.Empty;
		switch( index )
		{
			case 0:
				val = _TutorialID.ToString();
				break;
			case 1:
				val = _Text.ToString();
				break;
			case 2:
				val = _Scene.ToString();
				break;
			case 3:
				val = _Page.ToString();
				break;
			case 4:
				val = _Name.ToString();
				break;
		}
		
		return val;
	}
	/// <summary>
	/// Exact, case-sensitive names without underscore; "scene" would return string.Empty.
	/// </summary>
	public string GetStringData( string colID )
	{
		string val = string.Empty;
		switch( colID )
		{
			case "TutorialID":
				val = _TutorialID.ToString();
				break;
			case "Text":
				val = _Text.ToString();
				break;
			case "Scene":
				val = _Scene.ToString();
				break;
			case "Page":
				val = _Page.ToString();
				break;
			case "Name":
				val = _Name.ToString();
				break;
		}
		
		return val;
	}
	
	/// <summary>
	/// Concatenates five "{Name : value} " pairs, each followed by a space.
	/// </summary>
	override public string ToString()
	{
		string outStr = string.Empty;
		outStr += "{TutorialID : " + _TutorialID.ToString() + "} ";
		outStr += "{Text : " + _Text.ToString() + "} ";
		outStr += "{Scene : " + _Scene.ToString() + "} ";
		outStr += "{Page : " + _Page.ToString() + "} ";
		outStr += "{Name : " + _Name.ToString() + "} ";
		return outStr;
	}
}


public sealed class Tutorials : IGoogle2uDB
{
	public enum rowIds
	{
		/// <summary>
		/// Unlike the other tables, numbering starts at ID_0, so the enum value equals the row's
		/// _TutorialID. ID_25 is 25, the last index of the 26 Rows.
		/// </summary>
		ID_0,		ID_1,		ID_2,		ID_3,		ID_4,		ID_5,		ID_6,		ID_7,		ID_8,		ID_9,		ID_10,		ID_11,		ID_12,		ID_13,		ID_14,		ID_15,		ID_16,		ID_17,		ID_18,		ID_19,		ID_20,		ID_21,		ID_22,		ID_23,		ID_24,		ID_25		}
	/// <summary>
	/// Parallel to rowIds, in the same order and starting with "ID_0".
	/// </summary>
	public string[] rowNames = new string[] {"ID_0", "ID_1", "ID_2", "ID_3", "ID_4", "ID_5", "ID_6", "ID_7", "ID_8", "ID_9", "ID_10", "ID_11", "ID_12", "ID_13", "ID_14", "ID_15", "ID_16", "ID_17", "ID_18", "ID_19", "ID_20", "ID_21", "ID_22", "ID_23", "ID_24", "ID_25"};
	public List<TutorialsRow>  Rows = new List<TutorialsRow>();
	/// <summary>
	/// Scene numbers never decrease from one row to the next, and rows sharing a scene have
	/// consecutive pages from 1. Scene 1 has pages 1–3, scene 12 pages 1–2 and scene 15 pages 1–3.
	/// Inserting a row means renumbering the ids and rowIds after it to keep index and id equal.
	/// </summary>
	private Tutorials() 
	{
		Rows.Add( new TutorialsRow(	"ID_0"	,
								"0"	,
								"まずは、時間がたつと育ってくる野菜を収穫していく。これが農業の基本だ"	,
								"0"	,
								"1"	,
								"お父さん"	 ) );
		Rows.Add( new TutorialsRow(	"ID_1"	,
								"1"	,
								"指をスライドさせると、すばやく収穫できるぞ。"	,
								"1"	,
								"1"	,
								"お父さん"	 ) );
		Rows.Add( new TutorialsRow(	"ID_2"	,
								"2"	,
								"収穫できると出荷される。これは業者が勝手に出荷してくれるからな"	,
								"1"	,
								"2"	,
								"お父さん"	 ) );
		Rows.Add( new TutorialsRow(	"ID_3"	,
								"3"	,
								"出荷されたものの一部がおまえの給料になるからな、しっかり働いてくれ。"	,
								"1"	,
								"3"	,
								"お父さん"	 ) );
		Rows.Add( new TutorialsRow(	"ID_4"	,
								"4"	,
								"野菜が育つまでに水やりをするんだ。"	,
								"2"	,
								"1"	,
								"お父さん"	 ) );
		Rows.Add( new TutorialsRow(	"ID_5"	,
								"5"	,
								"どんどんタップして満タンになると野菜が早く育つからな。ちょっとやってみろ"	,
								"3"	,
								"1"	,
								"お父さん"	 ) );
		Rows.Add( new TutorialsRow(	"ID_6"	,
								"6"	,
								"じゃ、次に野菜の種類を増やしたり野菜の質をあげたりしてみよう。"	,
								"4"	,
								"1"	,
								"お父さん"	 ) );
		Rows.Add( new TutorialsRow(	"ID_7"	,
								"7"	,
								"新しい野菜はここから買おう。"	,
								"5"	,
								"1"	,
								"お父さん"	 ) );
		Rows.Add( new TutorialsRow(	"ID_8"	,
								"8"	,
								"え、わたしお金もってないよ"	,
								"6"	,
								"1"	,
								"主人公"	 ) );
		Rows.Add( new TutorialsRow(	"ID_9"	,
								"9"	,
								"農場の運営資金を使うんだ。"	,
								"7"	,
								"1"	,
								"お父さん"	 ) );
		Rows.Add( new TutorialsRow(	"ID_10"	,
								"10"	,
								"うむ。買えたみたいだな。"	,
								"8"	,
								"1"	,
								"お父さん"	 ) );
		Rows.Add( new TutorialsRow(	"ID_11"	,
								"11"	,
								"じゃ、次は質をあげてみよう"	,
								"9"	,
								"1"	,
								"お父さん"	 ) );
		Rows.Add( new TutorialsRow(	"ID_12"	,
								"12"	,
								"よし、質をあげると出荷の金額も上がってくる、自然と給料もよくなるって寸法だ"	,
								"10"	,
								"1"	,
								"お父さん"	 ) );
		Rows.Add( new TutorialsRow(	"ID_13"	,
								"13"	,
								"農場経営には営業も大事だ。いまどきのSNSっつうのをを利用して、新しい顧客を見つけるんだ。そうすれば良い物がもらえるみたいだぞ"	,
								"11"	,
								"1"	,
								"お父さん"	 ) );
		Rows.Add( new TutorialsRow(	"ID_14"	,
								"14"	,
								"次に、この雨乞いの儀式をしてみよう。これをやると短時間で野菜が育つからな。慌てないように全部収穫しよう"	,
								"12"	,
								"1"	,
								"お父さん"	 ) );
		// Second page of scene 12: it follows ID_14, which holds page 1 of the same scene.
		Rows.Add( new TutorialsRow(	"ID_15"	,
								"15"	,
								"心配するなワシがもってるのをやろう"	,
								"12"	,
								"2"	,
								"お父さん"	 ) );
		Rows.Add( new TutorialsRow(	"ID_16"	,
								"16"	,
								"収穫できたようだな、ほら給料が入っただろう。"	,
								"13"	,
								"1"	,
								"お父さん"	 ) );
		Rows.Add( new TutorialsRow(	"ID_17"	,
								"17"	,
								"他にもいろんな物があるみたいだから、手に入れたらつかってみたらいい。"	,
								"14"	,
								"1"	,
								"お父さん"	 ) );
		Rows.Add( new TutorialsRow(	"ID_18"	,
								"18"	,
								"ここでも購入できるみたいだからな。"	,
								"15"	,
								"1"	,
								"お父さん"	 ) );
		// Pages 2 and 3 of scene 15 continue ID_18's page 1.
		Rows.Add( new TutorialsRow(	"ID_19"	,
								"19"	,
								"出荷して給料ももらったみたいだし、おまえもちょっとはオシャレをしなさい"	,
								"15"	,
								"2"	,
								"お父さん"	 ) );
		Rows.Add( new TutorialsRow(	"ID_20"	,
								"20"	,
								"早く結婚して、お父さんたちを安心させてくれ。"	,
								"15"	,
								"3"	,
								"お父さん"	 ) );
		Rows.Add( new TutorialsRow(	"ID_21"	,
								"21"	,
								"私はそんなつもり無いから！"	,
								"16"	,
								"1"	,
								"主人公"	 ) );
		Rows.Add( new TutorialsRow(	"ID_22"	,
								"22"	,
								"ほら、ここで売ってるから。"	,
								"17"	,
								"1"	,
								"お父さん"	 ) );
		Rows.Add( new TutorialsRow(	"ID_23"	,
								"23"	,
								"わ、わかったわよ。"	,
								"18"	,
								"1"	,
								"主人公"	 ) );
		Rows.Add( new TutorialsRow(	"ID_24"	,
								"24"	,
								"お前が成長すると、なにかあるみたいだな。ここを見てみよう。"	,
								"19"	,
								"1"	,
								"お父さん"	 ) );
		Rows.Add( new TutorialsRow(	"ID_25"	,
								"25"	,
								"ちょっと農場の様子をみてきてくれ。"	,
								"20"	,
								"1"	,
								"お父さん"	 ) );
	}
	/// <summary>
	/// The explicit static constructor removes beforefieldinit, so the table is built when Instance
	/// is first read rather than at an earlier runtime-chosen point.
	/// </summary>
	private class NestedTutorials
	{
		static NestedTutorials() { }
		internal static readonly Tutorials instance = new Tutorials();
	}
	public static Tutorials Instance { get { return NestedTutorials.instance; } }
	
	/// <summary>
	/// For example, "ID_14" parses to 14 and returns Rows[14], whose _Scene is 12 and _Page 1. An
	/// unknown or wrongly cased name is logged and null is returned.
	/// </summary>
	public IGoogle2uRow GetGenRow( string in_RowString )
	{
		IGoogle2uRow retRow = null;
		try
		{
			retRow = Rows[ (int)System.Enum.Parse( typeof( rowIds ), in_RowString ) ] ;
		}
		catch( System.ArgumentException )
		{
			UnityEngine.Debug.LogError( in_RowString + " is not a member of the rowIds enumeration.");
		}
		return retRow;
	}
	/// <summary>
	/// The enum value is the index directly, with no parsing; ID_0 returns Rows[0].
	/// </summary>
	public IGoogle2uRow GetGenRow( rowIds in_RowID )
	{
		IGoogle2uRow retRow = null;
		try
		{
			retRow = Rows[(int)in_RowID];
		}
		catch( KeyNotFoundException e )
		{
			UnityEngine.Debug.LogError(in_RowID + " not found: " + e.Message);
		}
		return retRow;
	}		
	/// <summary>
	/// Typed version, so callers read _Scene and _Page without casting.
	/// </summary>
	public TutorialsRow GetRow( rowIds in_RowID )
	{
		TutorialsRow retRow = null;
		try
		{
			retRow = Rows[(int)in_RowID];
		}
		catch( KeyNotFoundException e )
		{
			UnityEngine.Debug.LogError(in_RowID + " not found: " + e.Message);
		}
		return retRow;
	}	
			
	/// <summary>
	/// Typed version of the name lookup; a name outside rowIds leaves the result null after
	/// logging.
	/// </summary>
	public TutorialsRow GetRow( string in_RowString )
	{
		TutorialsRow retRow = null;
		try
		{
			retRow = Rows[ (int)System.Enum.Parse( typeof( rowIds ), in_RowString )] ;
		}
		catch( System.ArgumentException )
		{
			UnityEngine.Debug.LogError( in_RowString + " is not a member of the rowIds enumeration.");
		}
		return retRow;
	}
}
}
