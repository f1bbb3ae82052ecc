/*
 * Defines the item table: ItemsRow turns one row of text cells into typed fields, and Items holds
 * six such rows behind one lazily created instance. Numeric cells are parsed with the invariant
 * culture; when a parse fails, the failure is logged and the field keeps 0. Text cells are
 * trimmed. Lookups map a row name or a rowIds value to a list index, so the enum order and the row
 * order must agree. Each row also gives its six columns as strings, by index or by column name,
 * for generic readers.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Google2u
{
	[Serializable]
	public class ItemsRow : IGoogle2uRow
	{
		// Columns
		public int		_ItemID;
		public string 	_Name;
		public int		_Count;
		public int		_Dia;
		public string 	_Description;
		public string 	_UseAbout;

		// Constructor
		public ItemsRow( string __ID, string __ItemID, string __Name, string __Count, string __Dia, string __Description, string __UseAbout )
		{
			// _ItemID
			int ptry_ItemID;
			// NumberStyles.Any accepts surrounding spaces, group separators and a sign, so "1,000"
			// gives 1000. A value that fails is logged, and _ItemID keeps its default of 0.
			if( int.TryParse( __ItemID, NumberStyles.Any, CultureInfo.InvariantCulture, out ptry_ItemID ) )
			{
				this._ItemID = ptry_ItemID;
			}
			else
			{
				Debug.LogError("Failed To Convert _ItemID string: " + __ItemID + " to int");
			}
			// _Name
			this._Name = __Name.Trim();

			// _Count
			int ptry_Count;
			// The same parse-or-log rule applies here: a count that fails to parse stays 0.
			if( int.TryParse( __Count, NumberStyles.Any, CultureInfo.InvariantCulture, out ptry_Count ) )
			{
				this._Count = ptry_Count;
			}
			else
			{
				Debug.LogError("Failed To Convert _Count string: " + __Count + " to int");
			}
			// _Dia
			int ptry_Dia;
			// The same rule applies again: a dia value that fails to parse stays 0.
			if( int.TryParse( __Dia, NumberStyles.Any, CultureInfo.InvariantCulture, out ptry_Dia ) )
			{
				this._Dia = ptry_Dia;
			}
			else
			{
				Debug.LogError("Failed To Convert _Dia string: " + __Dia + " to int");
			}
			// _Description
			this._Description = __Description.Trim();

			// _UseAbout
			this._UseAbout = __UseAbout.Trim();
		}

		// IGoogle2uRow implementation for grabbing data via generic methods
		public int Length { get { return 6; } }

		/// <summary>
		/// Reads the columns by position, exactly as GetStringDataByIndex does.
		/// </summary>
		public string this[ int i ] { get { return GetStringDataByIndex(i); } }

		public string GetStringDataByIndex(int index)
		{
			string result = string.Empty;
			// Any index outside 0 to 5 falls through the switch and returns the empty string,
			// which matches Length of 6.
			switch(index)
			{
				case 0:
					result = this._ItemID.ToString();
					break;
				case 1:
					result = this._Name.ToString();
					break;
				case 2:
					result = this._Count.ToString();
					break;
				case 3:
					result = this._Dia.ToString();
					break;
				case 4:
					result = this._Description.ToString();
					break;
				case 5:
					result = this._UseAbout.ToString();
					break;
			}
			return result;
		}

		public string GetStringData(string colID)
		{
			string result = string.Empty;
			// Column names drop the field's leading underscore. An unknown or differently cased
			// name returns the empty string.
			switch(colID)
			{
				case "ItemID":
					result = this._ItemID.ToString();
					break;
				case "Name":
					result = this._Name.ToString();
					break;
				case "Count":
					result = this._Count.ToString();
					break;
				case "Dia":
					result = this._Dia.ToString();
					break;
				case "Description":
					result = this._Description.ToString();
					break;
				case "UseAbout":
					result = this._UseAbout.ToString();
					break;
			}
			return result;
		}//GetStringData

		public override string ToString()
		{
			// Joins each column as "{Column : value} " with a trailing space, so the Telephone row
			// includes "{ItemID : 2} " and "{Count : 3} ".
			string result = string.Empty;
			result += "{ItemID : " + _ItemID.ToString() + "} ";
			result += "{Name : " + _Name.ToString() + "} ";
			result += "{Count : " + _Count.ToString() + "} ";
			result += "{Dia : " + _Dia.ToString() + "} ";
			result += "{Description : " + _Description.ToString() + "} ";
			result += "{UseAbout : " + _UseAbout.ToString() + "} ";
			return result;
		}//ToString
	}//ItemsRow

	////Singleton class
	public sealed class Items : IGoogle2uDB
	{
		/// <summary>
		/// These are the row indexes: MarisHelp is 0 and StaminaRecovery is 5. The constructor must
		/// add rows in this order.
		/// </summary>
		public enum rowIds {
			MarisHelp,
			MiyashiroWork,
			WalkingTicket,
			Telephone,
			FiftyFifty,
			StaminaRecovery,
		}

		/// <summary>
		/// Lists the same names in the same order as rowIds.
		/// </summary>
		public string[] rowNames = {"MarisHelp","MiyashiroWork","WalkingTicket","Telephone","FiftyFifty","StaminaRecovery"};

		public List<ItemsRow> Rows = new List<ItemsRow>();

		//Constructor
		private Items()
		{
			// The arguments follow the row constructor's order: row name, item ID, name, count,
			// dia, description and usage text. The row name matches its rowIds entry.
			Rows.Add(new ItemsRow(
				"MarisHelp",
				"100005",
				"マリスのお手伝い",
				"1",
				"3",
				"マリスがお部屋のお仕事とホコリをまとめて片付けてくれるよ",
				"マリスを呼んで、お部屋にあるお仕事とホコリを一気に片付けてもらおう！"
				));
			Rows.Add(new ItemsRow(
				"MiyashiroWork",
				"100006",
				"お仕事の招き猫",
				"1",
				"2",
				"しばらくの間、お仕事がどんどん舞い込んでくるよ",
				"招き猫を飾ると、しばらくの間お仕事がどんどん舞い込んでくるよ！"
				));
			Rows.Add(new ItemsRow(
				"WalkingTicket",
				"100008",
				"お散歩チケット",
				"1",
				"1",
				"マリスがお散歩に出かけて、新しいお友達を連れてきてくれるよ",
				"チケットを使うと、マリスがお散歩から新しいお友達を連れて帰ってくるよ！"
				));
			// The item ID is separate from the row index. Telephone is row 3 but has _ItemID 2, so
			// GetRow("Telephone") returns the row with _ItemID 2, _Count 3 and _Dia 2.
			Rows.Add(new ItemsRow(
				"Telephone",
				"2",
				"電話",
				"3",
				"2",
				"クイズのヒントを電話で教えてもらえるよ",
				"クイズ中に使うと、電話でヒントを教えてもらえるよ！"
				));
			Rows.Add(new ItemsRow(
				"FiftyFifty",
				"1",
				"50:50",
				"3",
				"2",
				"クイズの間違った答えを2つ消してくれるよ",
				"クイズ中に使うと、4つの答えのうち間違いを2つ消してくれるよ！"
				));
			Rows.Add(new ItemsRow(
				"StaminaRecovery",
				"100007",
				"スタミナ回復",
				"1",
				"1",
				"ユイのスタミナを全回復してくれるよ",
				"使うとユイのスタミナが全回復するよ！"
				));
		}//Constructor

		//Nested Class used for thread-safe implementation
		private class NestedItems
		{
			//Explicit Static constructor to inform C# compiler not to mark type as beforefieldinit
			static NestedItems() { }

			/// <summary>
			/// Created once, on the first read of Instance. The empty static constructor keeps that
			/// creation from happening any earlier.
			/// </summary>
			internal static readonly Items instance = new Items();
		}//NestedItems

		public static Items Instance
		{
			get
			{
				return NestedItems.instance;
			}
		}//Property Instance

		/// <summary>
		/// "FiftyFifty" parses to 4 and returns Rows[4]. An unknown name, or a number past the last
		/// row, is logged, and the method returns null.
		/// </summary>
		public IGoogle2uRow GetGenRow( string in_RowString )
		{
			IGoogle2uRow	ret = null;
			try
			{
				ret = Rows[ (int)Enum.Parse(typeof(rowIds), in_RowString) ];
			}
			catch( ArgumentException )
			{
				Debug.LogError(in_RowString + " is not a member of the rowIds enumeration.");
			}
			return ret;
		}//GetGenRow

		/// <summary>
		/// Indexes Rows directly with the enum's integer value.
		/// </summary>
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
		/// The same lookup as the enum overload of GetGenRow, typed as ItemsRow.
		/// </summary>
		public ItemsRow GetRow( rowIds in_RowID )
		{
			ItemsRow			ret = null;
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

		/// <summary>
		/// The same parse and logging as the string overload of GetGenRow, typed as ItemsRow.
		/// </summary>
		public ItemsRow GetRow( string in_RowString )
		{
			ItemsRow			ret = null;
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

	}//Items
}//Google2u
