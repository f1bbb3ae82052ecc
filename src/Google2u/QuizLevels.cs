/*
 * Defines twenty quiz levels, each holding a whole-number level ID and a list of quiz IDs parsed
 * from comma-separated text, built once and shared through QuizLevels.Instance. QuizLevelsRow
 * parses both arguments in its constructor. It returns them as strings by column index or by name,
 * joining the list back with commas. Lookups use a rowIds value's integer as the Rows index, so
 * the enum order and the Add order must match.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Google2u
{
	[Serializable]
	public class QuizLevelsRow : IGoogle2uRow
	{
		// Columns
		public int		_QuizLevelID;
		/// <summary>
		/// The list is created empty at declaration so the constructor can append to it; a row
		/// built from an empty quiz-ID string keeps an empty list.
		/// </summary>
		public List<int>	_QuizIDs = new List<int>();

		// Constructor
		public QuizLevelsRow( string __ID, string __QuizLevelID, string __QuizIDs )
		{
			// _QuizLevelID
			int ptry_QuizLevelID;
			// Uses any number style and the invariant culture; text that is not a whole number
			// leaves _QuizLevelID at 0 and only logs an error.
			if( int.TryParse( __QuizLevelID, NumberStyles.Any, CultureInfo.InvariantCulture, out ptry_QuizLevelID ) )
			{
				this._QuizLevelID = ptry_QuizLevelID;
			}
			else
			{
				Debug.LogError("Failed To Convert _QuizLevelID string: " + __QuizLevelID + " to int");
			}
			// _QuizIDs
			foreach( string cell_QuizIDs in __QuizIDs.Split( new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries ) )
			{
				// Splitting with RemoveEmptyEntries drops empty pieces, so "1,,2," yields 1 and 2,
				// and " 2" still parses because surrounding spaces are allowed. A piece that fails
				// to parse is logged but still added as 0, because TryParse sets its output to 0
				// on failure.
				int ptry_QuizIDs = 0;
				if( !int.TryParse( cell_QuizIDs, NumberStyles.Any, CultureInfo.InvariantCulture, out ptry_QuizIDs ) )
				{
					Debug.LogError("Failed To Convert _QuizIDs string: " + cell_QuizIDs + " to int");
				}
				this._QuizIDs.Add( ptry_QuizIDs );
			}
		}

		// IGoogle2uRow implementation for grabbing data via generic methods
		public int Length { get { return 2; } }

		public string this[ int i ] { get { return GetStringDataByIndex(i); } }

		public string GetStringDataByIndex(int index)
		{
			string result = string.Empty;
			switch(index)
			{
				case 0:
					result = this._QuizLevelID.ToString();
					break;
				case 1:
					// Joins with commas, the same form the constructor splits, so the list parsed
					// from "1,2,3" comes back as "1,2,3".
					result = string.Join(",", this._QuizIDs);
					break;
			}
			return result;
		}

		public string GetStringData(string colID)
		{
			string result = string.Empty;
			switch(colID)
			{
				case "QuizLevelID":
					result = this._QuizLevelID.ToString();
					break;
				case "QuizIDs":
					result = string.Join(",", this._QuizIDs);
					break;
			}
			return result;
		}//GetStringData

		public override string ToString()
		{
			string result = string.Empty;
			result += "{QuizLevelID : " + _QuizLevelID.ToString() + "} ";
			// For level 1 this builds "{QuizLevelID : 1} {QuizIDs : 1,2,3} ".
			result += "{QuizIDs : " + string.Join(",", _QuizIDs) + "} ";
			return result;
		}//ToString
	}//QuizLevelsRow

	////Singleton class
	public sealed class QuizLevels : IGoogle2uDB
	{
		public enum rowIds {
			ID_1,
			ID_2,
			ID_3,
			ID_4,
			ID_5,
			ID_6,
			ID_7,
			ID_8,
			ID_9,
			ID_10,
			ID_11,
			ID_12,
			ID_13,
			ID_14,
			ID_15,
			ID_16,
			ID_17,
			ID_18,
			ID_19,
			ID_20,
		}

		/// <summary>
		/// Holds the enum names in enum order, so rowNames[i] is the name of Rows[i].
		/// </summary>
		public string[] rowNames = {"ID_1","ID_2","ID_3","ID_4","ID_5","ID_6","ID_7","ID_8","ID_9","ID_10","ID_11","ID_12","ID_13","ID_14","ID_15","ID_16","ID_17","ID_18","ID_19","ID_20"};

		public List<QuizLevelsRow> Rows = new List<QuizLevelsRow>();

		//Constructor
		private QuizLevels()
		{
			// Level n lists quizzes 3n-2 to 3n: level 1 holds 1,2,3 and level 20 holds 58,59,60.
			// Together the twenty levels cover quizzes 1 to 60 once each.
			Rows.Add(new QuizLevelsRow("ID_1","1","1,2,3"));
			Rows.Add(new QuizLevelsRow("ID_2","2","4,5,6"));
			Rows.Add(new QuizLevelsRow("ID_3","3","7,8,9"));
			Rows.Add(new QuizLevelsRow("ID_4","4","10,11,12"));
			Rows.Add(new QuizLevelsRow("ID_5","5","13,14,15"));
			Rows.Add(new QuizLevelsRow("ID_6","6","16,17,18"));
			Rows.Add(new QuizLevelsRow("ID_7","7","19,20,21"));
			Rows.Add(new QuizLevelsRow("ID_8","8","22,23,24"));
			Rows.Add(new QuizLevelsRow("ID_9","9","25,26,27"));
			Rows.Add(new QuizLevelsRow("ID_10","10","28,29,30"));
			Rows.Add(new QuizLevelsRow("ID_11","11","31,32,33"));
			Rows.Add(new QuizLevelsRow("ID_12","12","34,35,36"));
			Rows.Add(new QuizLevelsRow("ID_13","13","37,38,39"));
			Rows.Add(new QuizLevelsRow("ID_14","14","40,41,42"));
			Rows.Add(new QuizLevelsRow("ID_15","15","43,44,45"));
			Rows.Add(new QuizLevelsRow("ID_16","16","46,47,48"));
			Rows.Add(new QuizLevelsRow("ID_17","17","49,50,51"));
			Rows.Add(new QuizLevelsRow("ID_18","18","52,53,54"));
			Rows.Add(new QuizLevelsRow("ID_19","19","55,56,57"));
			Rows.Add(new QuizLevelsRow("ID_20","20","58,59,60"));
		}//Constructor

		//Nested Class used for thread-safe implementation
		private class NestedQuizLevels
		{
			//Explicit Static constructor to inform C# compiler not to mark type as beforefieldinit
			static NestedQuizLevels() { }

			/// <summary>
			/// Built once, by the nested type's initializer, on the first read of Instance.
			/// </summary>
			internal static readonly QuizLevels instance = new QuizLevels();
		}//NestedQuizLevels

		public static QuizLevels Instance
		{
			get
			{
				return NestedQuizLevels.instance;
			}
		}//Property Instance

		public IGoogle2uRow GetGenRow( string in_RowString )
		{
			IGoogle2uRow	ret = null;
			try
			{
				// Accepts a case-sensitive member name or numeric text: "ID_20" and "19" both
				// reach the last row. A failed parse or an out-of-range number logs an error and
				// returns null.
				ret = Rows[ (int)Enum.Parse(typeof(rowIds), in_RowString) ];
			}
			catch( ArgumentException )
			{
				Debug.LogError(in_RowString + " is not a member of the rowIds enumeration.");
			}
			return ret;
		}//GetGenRow

		public IGoogle2uRow GetGenRow( rowIds in_RowID )
		{
			IGoogle2uRow	ret = null;
			try
			{
				ret = Rows[ (int) in_RowID ];
			}
			catch( KeyNotFoundException e )
			{
				Debug.LogError( in_RowID + " not found: " + e.Message );
			}
			return ret;
		}//GetGenRow

		public QuizLevelsRow GetRow( rowIds in_RowID )
		{
			QuizLevelsRow	ret = null;
			try
			{
				// ID_20 has value 19, the last index of the twenty rows.
				ret = Rows[ (int) in_RowID ];
			}
			catch( KeyNotFoundException e )
			{
				Debug.LogError( in_RowID + " not found: " + e.Message );
			}
			return ret;
		}//GetRow

		public QuizLevelsRow GetRow( string in_RowString )
		{
			QuizLevelsRow	ret = null;
			try
			{
				ret = Rows[ (int)Enum.Parse(typeof(rowIds), in_RowString) ];
			}
			catch( ArgumentException )
			{
				Debug.LogError(in_RowString + " is not a member of the rowIds enumeration.");
			}
			return ret;
		}//GetRow

	}//QuizLevels
}//Google2u
