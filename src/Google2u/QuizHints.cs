/*
 * Defines three fixed hint rows, each holding a trimmed name and a trimmed usage text, built once
 * and shared through QuizHints.Instance. QuizHintsRow keeps both strings and returns them by
 * column index or by column name for generic IGoogle2uRow readers. Lookups use a rowIds value's
 * integer as the Rows index, so FiftyFifty reaches the first row added.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Google2u
{
	/// <summary>
	/// The constructor trims both text arguments, so a null name or description throws
	/// NullReferenceException.
	/// </summary>
	[Serializable]
	public class QuizHintsRow : IGoogle2uRow
	{
		// Columns
		public string 	_Name;
		public string 	_UseDescription;

		// Constructor
		public QuizHintsRow( string __ID, string __Name, string __UseDescription )
		{
			// _Name
			this._Name = __Name.Trim();

			// _UseDescription
			this._UseDescription = __UseDescription.Trim();
		}

		// IGoogle2uRow implementation for grabbing data via generic methods
		public int Length { get { return 2; } }

		public string this[ int i ] { get { return GetStringDataByIndex(i); } }

		public string GetStringDataByIndex(int index)
		{
			string result = string.Empty;
			// 0 gives the name and 1 the usage text; any other index returns an empty string.
			switch(index)
			{
				case 0:
					result = this._Name.ToString();
					break;
				case 1:
					result = this._UseDescription.ToString();
					break;
			}
			return result;
		}

		public string GetStringData(string colID)
		{
			string result = string.Empty;
			// Matching is exact and case-sensitive: "UseDescription" works, but "useDescription"
			// returns an empty string.
			switch(colID)
			{
				case "Name":
					result = this._Name.ToString();
					break;
				case "UseDescription":
					result = this._UseDescription.ToString();
					break;
			}
			return result;
		}//GetStringData

		public override string ToString()
		{
			string result = string.Empty;
			// For the first row this builds "{Name : 50:50} {UseDescription : ...} ", with a
			// trailing space after each column.
			result += "{Name : " + _Name.ToString() + "} ";
			result += "{UseDescription : " + _UseDescription.ToString() + "} ";
			return result;
		}//ToString
	}//QuizHintsRow

	////Singleton class
	public sealed class QuizHints : IGoogle2uDB
	{
		public enum rowIds {
			FiftyFifty,
			Telephone,
			Audience,
		}

		/// <summary>
		/// Lists the enum names in the same order, so rowNames[i] names Rows[i].
		/// </summary>
		public string[] rowNames = {"FiftyFifty","Telephone","Audience"};

		public List<QuizHintsRow> Rows = new List<QuizHintsRow>();

		//Constructor
		private QuizHints()
		{
			// The three Add calls must keep the rowIds order: FiftyFifty is 0, Telephone is 1 and
			// Audience is 2.
			Rows.Add(new QuizHintsRow(
				"FiftyFifty",
				"50:50",
				"4つの答えのうち、間違いを2つ消してくれるよ。"
				));
			Rows.Add(new QuizHintsRow(
				"Telephone",
				"電話",
				"マリスに電話して、ヒントを教えてもらおう。"
				));
			Rows.Add(new QuizHintsRow(
				"Audience",
				"オーディエンス",
				"問題をSNSでシェアして、みんなに答えを聞いてみよう！"
				));
		}//Constructor

		//Nested Class used for thread-safe implementation
		private class NestedQuizHints
		{
			//Explicit Static constructor to inform C# compiler not to mark type as beforefieldinit
			static NestedQuizHints() { }

			/// <summary>
			/// The nested initializer runs once, on first access to Instance, and builds the three
			/// rows lazily.
			/// </summary>
			internal static readonly QuizHints instance = new QuizHints();
		}//NestedQuizHints

		public static QuizHints Instance
		{
			get
			{
				return NestedQuizHints.instance;
			}
		}//Property Instance

		public IGoogle2uRow GetGenRow( string in_RowString )
		{
			IGoogle2uRow	ret = null;
			try
			{
				// Parsing is case-sensitive, so "telephone" fails, while "1" parses to Telephone.
				// An unknown name, null or an out-of-range number logs an error and returns null.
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

		public QuizHintsRow GetRow( rowIds in_RowID )
		{
			QuizHintsRow	ret = null;
			try
			{
				// Audience has value 2, so it returns the third row.
				ret = Rows[ (int) in_RowID ];
			}
			catch( KeyNotFoundException e )
			{
				Debug.LogError( in_RowID + " not found: " + e.Message );
			}
			return ret;
		}//GetRow

		public QuizHintsRow GetRow( string in_RowString )
		{
			QuizHintsRow	ret = null;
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

	}//QuizHints
}//Google2u
