/*
 * Holds a fixed table of six text ads as objects built from string literals and reached through
 * one shared TextADs.Instance. Each ad has an integer id, a display text, a link string and a
 * platform label. TextADsRow turns the raw strings of one row into typed fields. TextADs appends
 * rows in rowIds order, so an enum value cast to int is the list index. Lookups go by rowIds value
 * or by member-name string; a name that is not a member is logged through Debug.LogError and gives
 * null.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Globalization;
namespace Google2u
{
/// <summary>
/// One ad row: an integer id plus three trimmed strings. Columns can be read by position 0–3 or by
/// column name.
/// </summary>
[System.Serializable]
public class TextADsRow : IGoogle2uRow
{
	public int _TextAD_ID;
	public string _Value;
	public string _URL;
	public string _OS;
	public TextADsRow(	System.String __ID	, 
					System.String __TextAD_ID	, 
					System.String __Value	, 
					System.String __URL	, 
					System.String __OS	)
	{
		
		// NumberStyles.Any with InvariantCulture accepts surrounding spaces, a sign and group
		// separators whatever the device locale, so "1,000" becomes 1000. On failure the error is
		// only logged and _TextAD_ID keeps its default 0, so the row is still built.
		int _TextAD_IDParseResult;
		if( Int32.TryParse(__TextAD_ID, NumberStyles.Any, CultureInfo.InvariantCulture, out _TextAD_IDParseResult ) == true )
		{
			_TextAD_ID = _TextAD_IDParseResult;
		}
		else
		{
			UnityEngine.Debug.LogError("Failed To Convert _TextAD_ID string: " + __TextAD_ID + " to int");
		}
		
		// Trim needs non-null input: a null text, link or platform argument throws
		// NullReferenceException and the row is never created.
		_Value = __Value.Trim();
		
		_URL = __URL.Trim();
		
		_OS = __OS.Trim();
	}
	// indexer
	public int Length { get { return 4; } }
	public string this[int i] { get { return GetStringDataByIndex(i); } }
	/// <summary>
	/// Index 0 is the id and 1–3 are the strings in constructor order. Any other index returns
	/// string.Empty rather than throwing, so Length (4) is the bound to loop to.
	/// </summary>
	public string GetStringDataByIndex( int index )
	{
		string val = string.Empty;
		switch( index )
		{
			case 0:
				val = _TextAD_ID.ToString();
				break;
			case 1:
				val = _Value.ToString();
				break;
			case 2:
				val = _URL.ToString();
				break;
			case 3:
				val = _OS.ToString();
				break;
		}
		
		return val;
	}
	/// <summary>
	/// Column names match case-sensitively and without the leading underscore. An unknown name such
	/// as "url" yields string.Empty.
	/// </summary>
	public string GetStringData( string colID )
	{
		string val = string.Empty;
		switch( colID )
		{
			case "TextAD_ID":
				val = _TextAD_ID.ToString();
				break;
			case "Value":
				val = _Value.ToString();
				break;
			case "URL":
				val = _URL.ToString();
				break;
			case "OS":
				val = _OS.ToString();
				break;
		}
		
		return val;
	}
	
	/// <summary>
	/// Each column becomes "{Name : value} " with a trailing space, e.g. "{TextAD_ID : 1} {Value :
	/// ...} ...".
	/// </summary>
	override public string ToString()
	{
		string outStr = string.Empty;
		outStr += "{TextAD_ID : " + _TextAD_ID.ToString() + "} ";
		outStr += "{Value : " + _Value.ToString() + "} ";
		outStr += "{URL : " + _URL.ToString() + "} ";
		outStr += "{OS : " + _OS.ToString() + "} ";
		return outStr;
	}
}


public sealed class TextADs : IGoogle2uDB
{
	/// <summary>
	/// Member order must match the Add order in the constructor. ID_1 is 0 and selects Rows[0], the
	/// row whose _TextAD_ID is 1.
	/// </summary>
	public enum rowIds
	{
		ID_1,		ID_2,		ID_3,		ID_4,		ID_5,		ID_6		}
	/// <summary>
	/// Parallel to rowIds: the same names in the same order.
	/// </summary>
	public string[] rowNames = new string[] {"ID_1", "ID_2", "ID_3", "ID_4", "ID_5", "ID_6"};
	public List<TextADsRow>  Rows = new List<TextADsRow>();
	/// <summary>
	/// Private, so NestedTextADs holds the only instance. Rows 1–3 are labelled iOS and rows 4–6
	/// Android, and rows n and n+3 carry the same _Value text.
	/// </summary>
	private TextADs() 
	{
		Rows.Add( new TextADsRow(	"ID_1"	,
								"1"	,
								"課金しなくても楽しめる！死ぬほどハマるゲーム10選"	,
								"https://articles-a.example/articles/IOS_AD_ID-dotfree01-text"	,
								"iOS"	 ) );
		Rows.Add( new TextADsRow(	"ID_2"	,
								"2"	,
								"夜にやりたいスマホゲーム10選！"	,
								"https://articles-a.example/articles/IOS_AD_ID-live-no-material-text"	,
								"iOS"	 ) );
		Rows.Add( new TextADsRow(	"ID_3"	,
								"3"	,
								"オシャレ女子がみんな使っているアプリ10選"	,
								"https://articles-b.example/articles/IOS_AD_ID-dressgirl-text"	,
								"iOS"	 ) );
		Rows.Add( new TextADsRow(	"ID_4"	,
								"4"	,
								"課金しなくても楽しめる！死ぬほどハマるゲーム10選"	,
								"https://articles-a.example/articles/ANDROID_AD_ID-dotfree01-text"	,
								"Android"	 ) );
		Rows.Add( new TextADsRow(	"ID_5"	,
								"5"	,
								"夜にやりたいスマホゲーム10選！"	,
								"https://articles-a.example/articles/ANDROID_AD_ID-live-no-material01-text"	,
								"Android"	 ) );
		Rows.Add( new TextADsRow(	"ID_6"	,
								"6"	,
								"オシャレ女子がみんな使っているアプリ10選"	,
								"https://articles-b.example/articles/ANDROID_AD_ID-dressgirl-text"	,
								"Android"	 ) );
	}
	private class NestedTextADs
	{
		/// <summary>
		/// The explicit static constructor keeps the type from being marked beforefieldinit, so the
		/// table is built on first access to Instance. The runtime runs that initialization once
		/// even under concurrent access.
		/// </summary>
		static NestedTextADs() { }
		internal static readonly TextADs instance = new TextADs();
	}
	public static TextADs Instance { get { return NestedTextADs.instance; } }
	
	/// <summary>
	/// Enum.Parse is case-sensitive, so "id_3" is logged and gives null. "ID_3" parses to 2 and
	/// returns Rows[2], whose _TextAD_ID is 3. A null string raises ArgumentNullException, which
	/// derives from ArgumentException and is caught here too.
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
	/// Same index lookup as GetGenRow(rowIds), but typed as TextADsRow so callers reach the fields
	/// without a cast.
	/// </summary>
	public TextADsRow GetRow( rowIds in_RowID )
	{
		TextADsRow retRow = null;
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
	/// Typed counterpart of GetGenRow(string), with the same parsing and logging.
	/// </summary>
	public TextADsRow GetRow( string in_RowString )
	{
		TextADsRow retRow = null;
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
