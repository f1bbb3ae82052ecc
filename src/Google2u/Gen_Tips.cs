/*
 * Holds eleven tip strings, each paired with an integer id, in a table built once from literals
 * and reached through Tips.Instance. TipsRow parses the id and trims the text. Tips adds rows in
 * rowIds order, so (int)rowId is the Rows index, with ID_1 at 0. Lookups by enum value or by
 * member name return the row; an unknown name is logged and null is returned.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Globalization;
namespace Google2u
{
/// <summary>
/// Two-column row: position 0 is the integer id and position 1 is the trimmed text.
/// </summary>
[System.Serializable]
public class TipsRow : IGoogle2uRow
{
	public int _TipsID;
	public string _Value;
	public TipsRow(	System.String __ID	, 
					System.String __TipsID	, 
					System.String __Value	)
	{
		
		int _TipsIDParseResult;
		// A cell that does not parse is logged and leaves _TipsID at 0, which no row here uses, so
		// 0 marks a bad cell.
		if( Int32.TryParse(__TipsID, NumberStyles.Any, CultureInfo.InvariantCulture, out _TipsIDParseResult ) == true )
		{
			_TipsID = _TipsIDParseResult;
		}
		else
		{
			UnityEngine.Debug.LogError("Failed To Convert _TipsID string: " + __TipsID + " to int");
		}
		
		// A null text argument throws NullReferenceException on Trim before the row exists.
		_Value = __Value.Trim();
	}
	// indexer
	public int Length { get { return 2; } }
	public string this[int i] { get { return GetStringDataByIndex(i); } }
	/// <summary>
	/// Indexes outside 0–1 return string.Empty instead of throwing; Length gives the bound of 2.
	/// </summary>
	public string GetStringDataByIndex( int index )
	{
		string val = string.Empty;
		switch( index )
		{
			case 0:
				val = _TipsID.ToString();
				break;
			case 1:
				val = _Value.ToString();
				break;
		}
		
		return val;
	}
	/// <summary>
	/// Only the exact names "TipsID" and "Value" match; anything else yields string.Empty.
	/// </summary>
	public string GetStringData( string colID )
	{
		string val = string.Empty;
		switch( colID )
		{
			case "TipsID":
				val = _TipsID.ToString();
				break;
			case "Value":
				val = _Value.ToString();
				break;
		}
		
		return val;
	}
	
	/// <summary>
	/// Gives, for example, "{TipsID : 4} {Value : ...} " with a trailing space after each pair.
	/// </summary>
	override public string ToString()
	{
		string outStr = string.Empty;
		outStr += "{TipsID : " + _TipsID.ToString() + "} ";
		outStr += "{Value : " + _Value.ToString() + "} ";
		return outStr;
	}
}


public sealed class Tips : IGoogle2uDB
{
	/// <summary>
	/// ID_1 maps to 0 and ID_11 to 10, the last valid index of the eleven Rows.
	/// </summary>
	public enum rowIds
	{
		ID_1,		ID_2,		ID_3,		ID_4,		ID_5,		ID_6,		ID_7,		ID_8,		ID_9,		ID_10,		ID_11		}
	public string[] rowNames = new string[] {"ID_1", "ID_2", "ID_3", "ID_4", "ID_5", "ID_6", "ID_7", "ID_8", "ID_9", "ID_10", "ID_11"};
	public List<TipsRow>  Rows = new List<TipsRow>();
	/// <summary>
	/// Rows are added in rowIds order, and each _TipsID equals its list position plus one.
	/// </summary>
	private Tips() 
	{
		Rows.Add( new TipsRow(	"ID_1"	,
								"1"	,
								"クイズでメイドレベルをアップしていこう！"	 ) );
		Rows.Add( new TipsRow(	"ID_2"	,
								"2"	,
								"マリスに手伝ってもらうと一気にお仕事が片付くよ"	 ) );
		Rows.Add( new TipsRow(	"ID_3"	,
								"3"	,
								"お友達は曜日によって見つかりやすい友達がいるよ"	 ) );
		Rows.Add( new TipsRow(	"ID_4"	,
								"4"	,
								"スタミナは動画をみると回復するぞ"	 ) );
		Rows.Add( new TipsRow(	"ID_5"	,
								"5"	,
								"SNSで宣伝するとアイテムがもらえるぞ"	 ) );
		Rows.Add( new TipsRow(	"ID_6"	,
								"6"	,
								"毎日ログインすると、アイテムがもらえるよ"	 ) );
		Rows.Add( new TipsRow(	"ID_7"	,
								"7"	,
								"お仕事は時間が経つと貯まるからコマメに片付けよう"	 ) );
		Rows.Add( new TipsRow(	"ID_8"	,
								"8"	,
								"クイズはヒントを使うと簡単にわかるよ"	 ) );
		Rows.Add( new TipsRow(	"ID_9"	,
								"9"	,
								"クイズのオーディエンスをつかって答えを友達にきいてみよう"	 ) );
		Rows.Add( new TipsRow(	"ID_10"	,
								"10"	,
								"お仕事はメイドレベルがあがるといろんなことができるようになるよ"	 ) );
		Rows.Add( new TipsRow(	"ID_11"	,
								"11"	,
								"メイドレベルが上がると、楽にお仕事を片付けることができるようになるよ"	 ) );
	}
	private class NestedTips
	{
		/// <summary>
		/// The explicit static constructor delays creation of the table until Instance is first
		/// read. The runtime builds it once even if threads race.
		/// </summary>
		static NestedTips() { }
		internal static readonly Tips instance = new Tips();
	}
	public static Tips Instance { get { return NestedTips.instance; } }
	
	/// <summary>
	/// For example, "ID_11" parses to 10 and returns Rows[10]. A name outside rowIds, or in a
	/// different case, is logged and null is returned.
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
	/// Typed variant so callers get TipsRow fields without casting from IGoogle2uRow.
	/// </summary>
	public TipsRow GetRow( rowIds in_RowID )
	{
		TipsRow retRow = null;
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
	/// Typed variant of the string lookup, with the same case-sensitive parse and the same null
	/// result on an unknown name.
	/// </summary>
	public TipsRow GetRow( string in_RowString )
	{
		TipsRow retRow = null;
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
