/*
 * Defines ten quiz sections, each holding a section ID, a star count, a list of quiz level
 * numbers, a reward ID string and a reward count, built once and shared through
 * QuizSections.Instance. QuizSectionsRow parses the numeric arguments and the comma-separated
 * level list in its constructor. It returns every column as a string by index or by name for
 * IGoogle2uRow readers. Lookups use a rowIds value's integer as the Rows index, so the enum order
 * and the Add order must match.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Google2u
{
	[Serializable]
	public class QuizSectionsRow : IGoogle2uRow
	{
		// Columns
		public int		_QuizSectionID;
		public int		_ReleaseStars;
		/// <summary>
		/// Starts empty, so the constructor appends one entry for each non-empty comma-separated
		/// piece.
		/// </summary>
		public List<int>	_QuizLevels = new List<int>();
		public string 	_Reward_ID;
		public int		_Reward_Count;

		// Constructor
		public QuizSectionsRow( string __ID, string __QuizSectionID, string __ReleaseStars, string __QuizLevels, string __Reward_ID, string __Reward_Count )
		{
			// _QuizSectionID
			int ptry_QuizSectionID;
			// Each int argument uses any number style and the invariant culture. A failed parse
			// leaves that field at 0 and only logs an error, so the later arguments are still
			// read.
			if( int.TryParse( __QuizSectionID, NumberStyles.Any, CultureInfo.InvariantCulture, out ptry_QuizSectionID ) )
			{
				this._QuizSectionID = ptry_QuizSectionID;
			}
			else
			{
				Debug.LogError("Failed To Convert _QuizSectionID string: " + __QuizSectionID + " to int");
			}
			// _ReleaseStars
			int ptry_ReleaseStars;
			if( int.TryParse( __ReleaseStars, NumberStyles.Any, CultureInfo.InvariantCulture, out ptry_ReleaseStars ) )
			{
				this._ReleaseStars = ptry_ReleaseStars;
			}
			else
			{
				Debug.LogError("Failed To Convert _ReleaseStars string: " + __ReleaseStars + " to int");
			}
			// _QuizLevels
			foreach( string cell_QuizLevels in __QuizLevels.Split( new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries ) )
			{
				int ptry_QuizLevels = 0;
				// A piece that fails to parse still goes in as 0, since TryParse sets its output
				// to 0. Empty pieces, as in "1,,2", are dropped by the split. The reward ID that
				// follows is trimmed, so it must not be null.
				if( !int.TryParse( cell_QuizLevels, NumberStyles.Any, CultureInfo.InvariantCulture, out ptry_QuizLevels ) )
				{
					Debug.LogError("Failed To Convert _QuizLevels string: " + cell_QuizLevels + " to int");
				}
				this._QuizLevels.Add( ptry_QuizLevels );
			}
			// _Reward_ID
			this._Reward_ID = __Reward_ID.Trim();

			// _Reward_Count
			int ptry_Reward_Count;
			if( int.TryParse( __Reward_Count, NumberStyles.Any, CultureInfo.InvariantCulture, out ptry_Reward_Count ) )
			{
				this._Reward_Count = ptry_Reward_Count;
			}
			else
			{
				Debug.LogError("Failed To Convert _Reward_Count string: " + __Reward_Count + " to int");
			}
		}

		// IGoogle2uRow implementation for grabbing data via generic methods
		public int Length { get { return 5; } }

		public string this[ int i ] { get { return GetStringDataByIndex(i); } }

		public string GetStringDataByIndex(int index)
		{
			string result = string.Empty;
			// Indexes 0 to 4 follow the field order: ID, stars, joined level list, reward ID and
			// reward count. Any other index returns an empty string.
			switch(index)
			{
				case 0:
					result = this._QuizSectionID.ToString();
					break;
				case 1:
					result = this._ReleaseStars.ToString();
					break;
				case 2:
					result = string.Join(",", this._QuizLevels);
					break;
				case 3:
					result = this._Reward_ID.ToString();
					break;
				case 4:
					result = this._Reward_Count.ToString();
					break;
			}
			return result;
		}

		public string GetStringData(string colID)
		{
			string result = string.Empty;
			// Names match the field names without the leading underscore, case-sensitively;
			// Reward_ID keeps its inner underscore.
			switch(colID)
			{
				case "QuizSectionID":
					result = this._QuizSectionID.ToString();
					break;
				case "ReleaseStars":
					result = this._ReleaseStars.ToString();
					break;
				case "QuizLevels":
					result = string.Join(",", this._QuizLevels);
					break;
				case "Reward_ID":
					result = this._Reward_ID.ToString();
					break;
				case "Reward_Count":
					result = this._Reward_Count.ToString();
					break;
			}
			return result;
		}//GetStringData

		public override string ToString()
		{
			string result = string.Empty;
			result += "{QuizSectionID : " + _QuizSectionID.ToString() + "} ";
			result += "{ReleaseStars : " + _ReleaseStars.ToString() + "} ";
			// For section 1 the whole string reads "{QuizSectionID : 1} {ReleaseStars : 0}
			// {QuizLevels : 1,2} {Reward_ID : FiftyFifty} {Reward_Count : 1} ".
			result += "{QuizLevels : " + string.Join(",", _QuizLevels) + "} ";
			result += "{Reward_ID : " + _Reward_ID.ToString() + "} ";
			result += "{Reward_Count : " + _Reward_Count.ToString() + "} ";
			return result;
		}//ToString
	}//QuizSectionsRow

	////Singleton class
	public sealed class QuizSections : IGoogle2uDB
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

		public List<QuizSectionsRow> Rows = new List<QuizSectionsRow>();

		//Constructor
		private QuizSections()
		{
			// Section n has 6(n-1) in its star column and lists levels 2n-1 and 2n. Section 1 has
			// 0 with levels 1,2, and section 10 has 54 with levels 19,20, so each of the twenty
			// quiz levels appears once.
			Rows.Add(new QuizSectionsRow("ID_1","1","0","1,2","FiftyFifty","1"));
			// The reward IDs FiftyFifty and Telephone match QuizHints.rowIds member names. The
			// other reward IDs do not, so passing them to a QuizHints string lookup would log an
			// error and return null.
			Rows.Add(new QuizSectionsRow("ID_2","2","6","3,4","MarisHelp","1"));
			Rows.Add(new QuizSectionsRow("ID_3","3","12","5,6","WalkingTicket","2"));
			Rows.Add(new QuizSectionsRow("ID_4","4","18","7,8","Telephone","2"));
			Rows.Add(new QuizSectionsRow("ID_5","5","24","9,10","MiyashiroWork","1"));
			Rows.Add(new QuizSectionsRow("ID_6","6","30","11,12","StaminaRecovery","2"));
			Rows.Add(new QuizSectionsRow("ID_7","7","36","13,14","MarisHelp","2"));
			Rows.Add(new QuizSectionsRow("ID_8","8","42","15,16","WalkingTicket","3"));
			Rows.Add(new QuizSectionsRow("ID_9","9","48","17,18","FiftyFifty","3"));
			Rows.Add(new QuizSectionsRow("ID_10","10","54","19,20","MarisHelp","3"));
		}//Constructor

		//Nested Class used for thread-safe implementation
		private class NestedQuizSections
		{
			//Explicit Static constructor to inform C# compiler not to mark type as beforefieldinit
			static NestedQuizSections() { }

			/// <summary>
			/// Built once, on first access to Instance.
			/// </summary>
			internal static readonly QuizSections instance = new QuizSections();
		}//NestedQuizSections

		public static QuizSections Instance
		{
			get
			{
				return NestedQuizSections.instance;
			}
		}//Property Instance

		public IGoogle2uRow GetGenRow( string in_RowString )
		{
			IGoogle2uRow	ret = null;
			try
			{
				// Parsing is case-sensitive and also accepts numeric text such as "9" for ID_10.
				// Failures log an error and return null.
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

		public QuizSectionsRow GetRow( rowIds in_RowID )
		{
			QuizSectionsRow	ret = null;
			try
			{
				// The enum value is the index: ID_5 is 4, the fifth section.
				ret = Rows[ (int) in_RowID ];
			}
			catch( KeyNotFoundException e )
			{
				Debug.LogError( in_RowID + " not found: " + e.Message );
			}
			return ret;
		}//GetRow

		public QuizSectionsRow GetRow( string in_RowString )
		{
			QuizSectionsRow	ret = null;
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

	}//QuizSections
}//Google2u
