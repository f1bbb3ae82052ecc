/*
 * Holds a fixed table of seven purchasable rows, built in code and reached through one shared
 * instance that is created lazily. Each DiasRow parses its cell strings into typed fields when
 * constructed, and logs an error instead of throwing when a number or flag can't be read. The
 * table's constructor adds the rows in enum order, so a rowIds value or its name maps straight to
 * a list position. The lookup methods return the row, or log and return null.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Google2u
{
	[Serializable]
	public class DiasRow : IGoogle2uRow
	{
		static Dictionary<string, int>								ColumnLookup;

		// Columns
		public int		_DiaID;
		public int		_Count;
		public int		_FreeCount;
		public int		_Price;
		public string 	_Identifier;
		public bool		_Special;
		public string 	_Description;

		// Constructor
		public DiasRow( string __ID, string __DiaID, string __Count, string __FreeCount, string __Price, string __Identifier, string __Special, string __Description )
		{
			// _DiaID
			int ptry_DiaID;
			// NumberStyles.Any with the invariant culture accepts surrounding spaces, a thousands
			// separator, a sign or parentheses, so "1,200" gives 1200 and "(5)" gives -5. On
			// failure the field keeps its default 0 and construction continues after the log.
			if( int.TryParse( __DiaID, NumberStyles.Any, CultureInfo.InvariantCulture, out ptry_DiaID ) )
			{
				this._DiaID = ptry_DiaID;	
			}
			else
			{
				Debug.LogError("Failed To Convert _DiaID string: " + __DiaID + " to int");
			}
			// _Count
			int ptry_Count;
			if( int.TryParse( __Count, NumberStyles.Any, CultureInfo.InvariantCulture, out ptry_Count ) )
			{
				this._Count = ptry_Count;	
			}
			else
			{
				Debug.LogError("Failed To Convert _Count string: " + __Count + " to int");
			}
			// _FreeCount
			int ptry_FreeCount;
			if( int.TryParse( __FreeCount, NumberStyles.Any, CultureInfo.InvariantCulture, out ptry_FreeCount ) )
			{
				this._FreeCount = ptry_FreeCount;	
			}
			else
			{
				Debug.LogError("Failed To Convert _FreeCount string: " + __FreeCount + " to int");
			}
			// _Price
			int ptry_Price;
			if( int.TryParse( __Price, NumberStyles.Any, CultureInfo.InvariantCulture, out ptry_Price ) )
			{
				this._Price = ptry_Price;	
			}
			else
			{
				Debug.LogError("Failed To Convert _Price string: " + __Price + " to int");
			}
			// _Identifier
			this._Identifier = __Identifier.Trim();

			// _Special
			bool ptry_Special;
			// bool.TryParse ignores case and surrounding whitespace, so "FALSE" and "TRUE" both
			// parse; text such as "1" or "yes" is logged and leaves _Special false.
			if( bool.TryParse( __Special, out ptry_Special ) )
			{
				this._Special = ptry_Special;
			}
			else
			{
				Debug.LogError("Failed To Convert _Special string: " + __Special + " to bool" );
			}
			// _Description
			this._Description = __Description.Trim();
		}

		// IGoogle2uRow implementation for grabbing data via generic methods
		public int Length { get { return 7; } }

		/// <summary>
		/// Positions 0 to 6 follow the order of the column fields, which is why Length is 7.
		/// </summary>
		public string this[ int i ] { get { return GetStringDataByIndex(i); } }

		public string GetStringDataByIndex(int index)
		{
			string result = string.Empty;
			// An index outside 0 to 6 matches no case and yields an empty string, not an
			// exception.
			switch(index)
			{
				case 0:
					result = this._DiaID.ToString();
					break;
				case 1:
					result = this._Count.ToString();
					break;
				case 2:
					result = this._FreeCount.ToString();
					break;
				case 3:
					result = this._Price.ToString();
					break;
				case 4:
					result = this._Identifier.ToString();
					break;
				case 5:
					result = this._Special.ToString();
					break;
				case 6:
					result = this._Description.ToString();
					break;
			}
			return result;
		}

		public string GetStringData(string colID)
		{
			string result = string.Empty;
			// Names are matched exactly and case-sensitively, without the field's leading
			// underscore; an unknown name, a differently cased name or null returns an empty
			// string.
			switch(colID)
			{
				case "DiaID":
					result = this._DiaID.ToString();
					break;
				case "Count":
					result = this._Count.ToString();
					break;
				case "FreeCount":
					result = this._FreeCount.ToString();
					break;
				case "Price":
					result = this._Price.ToString();
					break;
				case "Identifier":
					result = this._Identifier.ToString();
					break;
				case "Special":
					result = this._Special.ToString();
					break;
				case "Description":
					result = this._Description.ToString();
					break;
			}
			return result;
		}//GetStringData

		public override string ToString()
		{
			string result = string.Empty;
			// Each pair is wrapped in braces and followed by a space, so the first row's text
			// starts "{DiaID : 1} {Count : 1} {FreeCount : 0} ".
			result += "{DiaID : " + _DiaID.ToString() + "} ";
			result += "{Count : " + _Count.ToString() + "} ";
			result += "{FreeCount : " + _FreeCount.ToString() + "} ";
			result += "{Price : " + _Price.ToString() + "} ";
			result += "{Identifier : " + _Identifier.ToString() + "} ";
			result += "{Special : " + _Special.ToString() + "} ";
			result += "{Description : " + _Description.ToString() + "} ";
			return result;
		}//ToString
	}//DiasRow

	////Singleton class
	public sealed class Dias : IGoogle2uDB
	{
		/// <summary>
		/// Declaration order must match the order the constructor adds rows, because lookups use a
		/// member's integer value as the list index: ID_3 is 2 and selects the third row added.
		/// </summary>
		public enum rowIds {
			ID_1,
			ID_2,
			ID_3,
			ID_4,
			ID_5,
			ID_6,
			ID_7,
		}

		public string[] rowNames = {"ID_1","ID_2","ID_3","ID_4","ID_5","ID_6","ID_7"};

		/// <summary>
		/// Only the private constructor fills this list, but it is public and mutable. Removing or
		/// reordering entries changes which row each rowIds value selects.
		/// </summary>
		public List<DiasRow> Rows = new List<DiasRow>();

		//Constructor
		private Dias()
		{
			// Arguments follow the DiasRow parameter order: row name, DiaID, Count, FreeCount,
			// Price, Identifier, Special, Description. For ID_2 this gives Count 6, FreeCount 2
			// and Price 480.
			Rows.Add(new DiasRow(
                "ID_1",
                "1",
                "1",
                "0",
                "120",
                "jp.calnotor.game.torvelix_1.product.001",
                "FALSE",
                ""
				));
			Rows.Add(new DiasRow(
				"ID_2",
				"2",
				"6",
				"2",
				"480",
				"jp.calnotor.game.torvelix_1.product.002",
				"FALSE",
				"通常より\u30002個お得"
				));
			Rows.Add(new DiasRow(
				"ID_3",
				"3",
				"12",
				"5",
				"840",
				"jp.calnotor.game.torvelix_1.product.003",
				"FALSE",
				"通常より\u30005個お得"
				));
			Rows.Add(new DiasRow(
				"ID_4",
				"4",
				"30",
				"13",
				"2000",
				"jp.calnotor.game.torvelix_1.product.004",
				"FALSE",
				"通常より\u300014個お得"
				));
			Rows.Add(new DiasRow(
				"ID_5",
				"5",
				"60",
				"28",
				"3000",
				"jp.calnotor.game.torvelix_1.product.005",
				"FALSE",
				"通常より\u300035個お得"
				));
			Rows.Add(new DiasRow(
				"ID_6",
				"6",
				"125",
				"40",
				"6000",
				"jp.calnotor.game.torvelix_1.product.006",
				"FALSE",
				"通常より\u300075個お得"
				));
			Rows.Add(new DiasRow(
				"ID_7",
				"7",
				"8",
				"5",
				"360",
				"jp.calnotor.game.torvelix_1.product.000",
				"TRUE",
				"１回限りの特別価格"
				));
		}//Constructor

		//Nested Class used for thread-safe implementation
		private class NestedDias
		{
			//Explicit Static constructor to inform C# compiler not to mark type as beforefieldinit
			static NestedDias() { }

			/// <summary>
			/// The empty static constructor makes the runtime build this instance on the first
			/// access to NestedDias, which happens through Instance. The runtime's type
			/// initialization runs it only once.
			/// </summary>
			internal static readonly Dias instance = new Dias();
		}//NestedDias

		public static Dias Instance
		{
			get
			{
				return NestedDias.instance;
			}
		}//Property Instance

		public IGoogle2uRow GetGenRow( string in_RowString )
		{
			IGoogle2uRow	ret = null;
			try
			{
				// Enum.Parse is case-sensitive here and also accepts a numeric string, so "ID_4"
				// and "3" both select the fourth row. An unknown name, null, or a number past the
				// last row raises ArgumentException or a subclass of it. The catch logs that and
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

		/// <summary>
		/// Returns the concrete row type, so callers can read fields such as _Price without a cast.
		/// </summary>
		public DiasRow GetRow( rowIds in_RowID )
		{
			DiasRow			ret = null;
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

		public DiasRow GetRow( string in_RowString )
		{
			DiasRow			ret = null;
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

	}//Dias
}//Google2u
