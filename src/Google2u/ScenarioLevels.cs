/*
 * Holds a fixed table of 22 scenario rows built in code, each parsed from strings into an ID
 * number, a point value, a trimmed label and an enable flag. ScenarioLevels is a singleton whose
 * private constructor fills Rows in order, so a row's list position matches its rowIds value and
 * its rowNames entry. Callers go through Instance, then look up rows by enum or by name string.
 * Each row can also return any of its values as a string, chosen by column index or column name.
 * Failed parses and unknown names are written to Debug.LogError and do not throw.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Globalization;

namespace Google2u
{
	[Serializable]
	public class ScenarioLevelsRow : IGoogle2uRow {
		public int _ScenariolID;
		public int _Point;
		public string _Label;
		public bool _Enable;

		/// <summary>
		/// __ID is accepted but not stored, because a row's position in Rows is what identifies it.
		/// When a number fails to parse, its field keeps the default 0 and only a log entry is
		/// written.
		/// </summary>
		public ScenarioLevelsRow(string __ID
			             ,string __ScenariolID
			             ,string __Point
			             ,string __Label
			             ,string __Enable) {
			int myint_ScenariolID;
		    // NumberStyles.Any with the invariant culture allows group separators, so a value such
		    // as "1,300" still parses to 1300.
		    if (int.TryParse(__ScenariolID,NumberStyles.Any, CultureInfo.InvariantCulture, out myint_ScenariolID)){
				this._ScenariolID = myint_ScenariolID;
			} else{
				Debug.LogError("Failed To Convert _ScenariolID string: " + __ScenariolID + " to int");
			}
			int myint_Point;
		    if (int.TryParse(__Point,NumberStyles.Any, CultureInfo.InvariantCulture, out myint_Point)){
				this._Point = myint_Point;
			} else{
				Debug.LogError("Failed To Convert _Point string: " + __Point + " to int");
			}
			
			this._Label = __Label.Trim();
			
			bool mybool_Enable;
			// bool.TryParse ignores case, so the sheet's "TRUE" and "FALSE" both parse. Any other
			// text leaves the flag false.
			if (bool.TryParse(__Enable,out mybool_Enable)){
				this._Enable = mybool_Enable;
			} else{
				Debug.LogError("Failed To Convert _Enable string: " + __Enable + " to bool");
			}
		}

		/// <summary>
		/// Four matches the four columns handled by GetStringDataByIndex; the unstored __ID is not
		/// counted.
		/// </summary>
		public int Length {
			get { return 4;}
		}

		public string this[int i] {
			get { return GetStringDataByIndex(i); }
		}

		/// <summary>
		/// An index outside 0–3 returns an empty string instead of throwing. Enable comes back as
		/// "True" or "False" from bool.ToString.
		/// </summary>
		public string GetStringDataByIndex(int index){
			string ret = string.Empty;
			switch (index){
				case 0:
					ret = this._ScenariolID.ToString();
					break;
				case 1:
					ret = this._Point.ToString();
					break;
				case 2:
					ret = this._Label.ToString();
					break;
				case 3:
					ret = this._Enable.ToString();
					break;
			}
			return ret;
		}

		/// <summary>
		/// Column names are matched exactly and case-sensitively, without the leading underscore,
		/// so "Point" works but "_Point" or "point" returns an empty string.
		/// </summary>
		public string GetStringData(string colID){
			string ret = string.Empty;
			switch (colID){
				case "ScenariolID":
					ret = this._ScenariolID.ToString();
					break;
				case "Point":
					ret = this._Point.ToString();
					break;
				case "Label":
					ret = this._Label.ToString();
					break;
				case "Enable":
					ret = this._Enable.ToString();
					break;
			}
			return ret;
		}

		public override string ToString() {
			string ret = string.Empty;
			ret += "{ScenariolID : " + this._ScenariolID.ToString() + "} ";
			ret += "{Point : " + this._Point.ToString() + "} ";
			ret += "{Label : " + this._Label.ToString() + "} ";
			ret += "{Enable : " + this._Enable.ToString() + "} ";
			return ret;
		}
	}

	public sealed class ScenarioLevels : IGoogle2uDB {
	
	    /// <summary>
	    /// The order of these names must match the rowIds values and the order of the Add calls in
	    /// the constructor.
	    /// </summary>
	    public string[] rowNames = new string[]{
			"ID_1"
			,"ID_2"
			,"ID_3"
			,"ID_4"
			,"ID_5"
			,"ID_6"
			,"ID_7"
			,"ID_8"
			,"ID_9"
			,"ID_10"
			,"ID_11"
			,"ID_12"
			,"ID_13"
			,"ID_14"
			,"ID_15"
			,"ID_16"
			,"ID_17"
			,"ID_18"
			,"ID_19"
			,"ID_20"
			,"ID_21"
			,"ID_22"
        };

      	public enum rowIds {
			ID_1 = 0
			,ID_2 = 1
			,ID_3 = 2
			,ID_4 = 3
			,ID_5 = 4
			,ID_6 = 5
			,ID_7 = 6
			,ID_8 = 7
			,ID_9 = 8
			,ID_10 = 9
			,ID_11 = 10
			,ID_12 = 11
			,ID_13 = 12
			,ID_14 = 13
			,ID_15 = 14
			,ID_16 = 15
			,ID_17 = 16
			,ID_18 = 17
			,ID_19 = 18
			,ID_20 = 19
			,ID_21 = 20
			,ID_22 = 21
      	}

		public List <ScenarioLevelsRow> Rows = new List <ScenarioLevelsRow>();
		
		private ScenarioLevels() 
		{
			// The order of these calls sets each row's index, so ID_1 is at index 0 and ID_22 at
			// index 21. Point rises row by row; the last two rows share 186200, and only the first
			// and last rows are disabled.
			Rows.Add(new ScenarioLevelsRow("ID_1","1","0","Prologue1","FALSE"));
			Rows.Add(new ScenarioLevelsRow("ID_2","2","30","EP1","TRUE"));
			Rows.Add(new ScenarioLevelsRow("ID_3","3","300","EP2","TRUE"));
			Rows.Add(new ScenarioLevelsRow("ID_4","4","700","EP3","TRUE"));
			Rows.Add(new ScenarioLevelsRow("ID_5","5","1300","EP4","TRUE"));
			Rows.Add(new ScenarioLevelsRow("ID_6","6","2500","EP5","TRUE"));
			Rows.Add(new ScenarioLevelsRow("ID_7","7","4400","EP6","TRUE"));
			Rows.Add(new ScenarioLevelsRow("ID_8","8","7100","EP7","TRUE"));
			Rows.Add(new ScenarioLevelsRow("ID_9","9","10700","EP8","TRUE"));
			Rows.Add(new ScenarioLevelsRow("ID_10","10","15300","EP9","TRUE"));
			Rows.Add(new ScenarioLevelsRow("ID_11","11","21000","EP10","TRUE"));
			Rows.Add(new ScenarioLevelsRow("ID_12","12","27900","EP11","TRUE"));
			Rows.Add(new ScenarioLevelsRow("ID_13","13","36100","EP12","TRUE"));
			Rows.Add(new ScenarioLevelsRow("ID_14","14","45800","EP13","TRUE"));
			Rows.Add(new ScenarioLevelsRow("ID_15","15","57200","EP14","TRUE"));
			Rows.Add(new ScenarioLevelsRow("ID_16","16","70700","EP15","TRUE"));
			Rows.Add(new ScenarioLevelsRow("ID_17","17","86700","EP16","TRUE"));
			Rows.Add(new ScenarioLevelsRow("ID_18","18","105700","EP17","TRUE"));
			Rows.Add(new ScenarioLevelsRow("ID_19","19","128200","EP18","TRUE"));
			Rows.Add(new ScenarioLevelsRow("ID_20","20","154700","EP19","TRUE"));
			Rows.Add(new ScenarioLevelsRow("ID_21","21","186200","EP20","TRUE"));
			Rows.Add(new ScenarioLevelsRow("ID_22","22","186200","Epilogue","FALSE"));
		}

		/// <summary>
		/// The instance sits in a static readonly field of a nested class, so the table is built
		/// once and every caller of Instance shares it.
		/// </summary>
		class NestedScenarioLevels { static internal readonly ScenarioLevels instance = new ScenarioLevels(); }
		static public ScenarioLevels Instance { get { return NestedScenarioLevels.instance; } }

		public IGoogle2uRow GetGenRow (string in_RowString) { 
			IGoogle2uRow ret = null;

			// Enum.Parse also accepts numeric text, so "3" gives ID_4 and index 3. A number above
			// 21 makes the list indexer throw ArgumentOutOfRangeException, and a null string
			// throws ArgumentNullException. Both derive from ArgumentException, so they are logged
			// here and null is returned.
			try { ret = Rows[(int) Enum.Parse(typeof(rowIds), in_RowString)]; } 
			catch (ArgumentException) { 
				Debug.LogError(in_RowString + " is not a member of the rowIds enumeration."); 
			}
			return ret;
		}
		
		public IGoogle2uRow GetGenRow (rowIds in_RowID) { 
			IGoogle2uRow ret = null;
			// The enum value is used directly as the list index.
			try { ret = Rows[(int) in_RowID]; }
			catch (KeyNotFoundException e) {  Debug.LogError(in_RowID + " not found: " + e.Message); }
			return ret;
		}

		public ScenarioLevelsRow GetRow (rowIds in_RowID) { 
			ScenarioLevelsRow ret = null;
			try { ret = Rows[(int) in_RowID]; }
			catch (KeyNotFoundException e) {  Debug.LogError(in_RowID + " not found: " + e.Message); }
			return ret;
		}
		
		public ScenarioLevelsRow GetRow (string in_RowString) { 
			ScenarioLevelsRow ret = null;
			// This works the same way as the string overload of GetGenRow but returns the concrete
			// row type.
			try { ret = Rows[(int) Enum.Parse(typeof(rowIds), in_RowString)]; }
			catch (ArgumentException) { 
				Debug.LogError(in_RowString + " is not a member of the rowIds enumeration."); 
			}
			return ret;
		}
	}
}
