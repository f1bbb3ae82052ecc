/*
 * Defines ten fixed level rows, each holding a whole-number level ID and a trimmed title, built
 * once and shared through Levels.Instance. LevelsRow parses its text arguments in the constructor,
 * then returns them as strings by column index or by column name for generic IGoogle2uRow readers.
 * Lookups turn a rowIds value into its integer and use that as the Rows index, so the enum order
 * and the Add order must stay in step.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Google2u
{
	[Serializable]
	public class LevelsRow : IGoogle2uRow
	{
		// Columns
		public int		_LevelID;
		public string 	_Title;

		// Constructor
		public LevelsRow( string __ID, string __LevelID, string __Title )
		{
			// _LevelID
			int ptry_LevelID;
			// NumberStyles.Any with the invariant culture turns " 1,000 " into 1000. Text that is
			// not a whole number leaves _LevelID at 0 and only logs an error, so construction goes
			// on. The title is trimmed next, so a null title throws NullReferenceException.
			if( int.TryParse( __LevelID, NumberStyles.Any, CultureInfo.InvariantCulture, out ptry_LevelID ) )
			{
				this._LevelID = ptry_LevelID;
			}
			else
			{
				Debug.LogError("Failed To Convert _LevelID string: " + __LevelID + " to int");
			}
			// _Title
			this._Title = __Title.Trim();
		}

		// IGoogle2uRow implementation for grabbing data via generic methods
		public int Length { get { return 2; } }

		public string this[ int i ] { get { return GetStringDataByIndex(i); } }

		public string GetStringDataByIndex(int index)
		{
			string result = string.Empty;
			// Index 0 is the level ID and 1 is the title; any other index, negative ones included,
			// returns an empty string.
			switch(index)
			{
				case 0:
					result = this._LevelID.ToString();
					break;
				case 1:
					result = this._Title.ToString();
					break;
			}
			return result;
		}

		public string GetStringData(string colID)
		{
			string result = string.Empty;
			// Names match case-sensitively and without the leading underscore, so "Title" works
			// but "title" returns an empty string.
			switch(colID)
			{
				case "LevelID":
					result = this._LevelID.ToString();
					break;
				case "Title":
					result = this._Title.ToString();
					break;
			}
			return result;
		}//GetStringData

		public override string ToString()
		{
			string result = string.Empty;
			result += "{LevelID : " + _LevelID.ToString() + "} ";
			result += "{Title : " + _Title.ToString() + "} ";
			return result;
		}//ToString
	}//LevelsRow

	////Singleton class
	public sealed class Levels : IGoogle2uDB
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
		}

		public string[] rowNames = {"ID_1","ID_2","ID_3","ID_4","ID_5","ID_6","ID_7","ID_8","ID_9","ID_10"};

		public List<LevelsRow> Rows = new List<LevelsRow>();

		//Constructor
		private Levels()
		{
			// The Add order sets each row's index: ID_1 has enum value 0 and so reaches this first
			// row.
			Rows.Add(new LevelsRow("ID_1","1","見習いメイド"));
			Rows.Add(new LevelsRow("ID_2","2","新人メイド"));
			Rows.Add(new LevelsRow("ID_3","3","駆け出しメイド"));
			Rows.Add(new LevelsRow("ID_4","4","一人前メイド"));
			Rows.Add(new LevelsRow("ID_5","5","しっかりメイド"));
			Rows.Add(new LevelsRow("ID_6","6","頼れるメイド"));
			Rows.Add(new LevelsRow("ID_7","7","ベテランメイド"));
			Rows.Add(new LevelsRow("ID_8","8","メイドリーダー"));
			Rows.Add(new LevelsRow("ID_9","9","メイド長"));
			Rows.Add(new LevelsRow("ID_10","10","スーパーメイド"));
		}//Constructor

		//Nested Class used for thread-safe implementation
		private class NestedLevels
		{
			//Explicit Static constructor to inform C# compiler not to mark type as beforefieldinit
			static NestedLevels() { }

			/// <summary>
			/// This nested type's initializer runs once, on first use of Instance, so the table is
			/// built lazily and only once.
			/// </summary>
			internal static readonly Levels instance = new Levels();
		}//NestedLevels

		public static Levels Instance
		{
			get
			{
				return NestedLevels.instance;
			}
		}//Property Instance

		public IGoogle2uRow GetGenRow( string in_RowString )
		{
			IGoogle2uRow	ret = null;
			try
			{
				// Enum.Parse is case-sensitive and accepts numeric text, so "ID_3" and "2" both
				// give index 2. Unknown names, null and numbers past the last row all raise
				// ArgumentException subtypes, so each one is logged and the method returns null.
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
				// The enum value is the index, so ID_10 (value 9) returns the tenth row.
				ret = Rows[ (int) in_RowID ];
			}
			catch( KeyNotFoundException e )
			{
				Debug.LogError( in_RowID + " not found: " + e.Message );
			}
			return ret;
		}//GetGenRow

		public LevelsRow GetRow( rowIds in_RowID )
		{
			LevelsRow			ret = null;
			try
			{
				ret = Rows[ (int) in_RowID ];
			}
			catch( KeyNotFoundException e )
			{
				Debug.LogError( in_RowID + " not found: " + e.Message );
			}
			return ret;
		}//GetRow

		public LevelsRow GetRow( string in_RowString )
		{
			LevelsRow			ret = null;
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

	}//Levels
}//Google2u
