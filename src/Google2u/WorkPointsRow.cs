/*
 * Converts one row of string cells into four integers: a work id, a level id, a point value and a
 * tap count. It hands them back as strings by position or by column name. Each field is parsed on
 * its own with NumberStyles.Any under InvariantCulture; a cell that fails is logged and leaves
 * that field at 0 while the other fields still parse.
 */
using UnityEngine;
using System;
using System.Globalization;
namespace Google2u
{
/// <summary>
/// All four columns are integers, so this row needs no Trim calls, and a null cell only fails its
/// parse instead of throwing.
/// </summary>
[System.Serializable]
public class WorkPointsRow : IGoogle2uRow
{
	public int _WorkID;
	public int _LevelID;
	public int _Point;
	public int _TapCount;
	public WorkPointsRow(	System.String __ID	, 
					System.String __WorkID	, 
					System.String __LevelID	, 
					System.String __Point	, 
					System.String __TapCount	)
	{
		
		int _WorkIDParseResult;
		// For example, a cell "1,200" parses to 1200 regardless of device locale. "abc" logs and
		// leaves _WorkID at 0.
		if( Int32.TryParse(__WorkID, NumberStyles.Any, CultureInfo.InvariantCulture, out _WorkIDParseResult ) == true )
		{
			_WorkID = _WorkIDParseResult;
		}
		else
		{
			UnityEngine.Debug.LogError("Failed To Convert _WorkID string: " + __WorkID + " to int");
		}
		
		int _LevelIDParseResult;
		if( Int32.TryParse(__LevelID, NumberStyles.Any, CultureInfo.InvariantCulture, out _LevelIDParseResult ) == true )
		{
			_LevelID = _LevelIDParseResult;
		}
		else
		{
			UnityEngine.Debug.LogError("Failed To Convert _LevelID string: " + __LevelID + " to int");
		}
		
		int _PointParseResult;
		if( Int32.TryParse(__Point, NumberStyles.Any, CultureInfo.InvariantCulture, out _PointParseResult ) == true )
		{
			_Point = _PointParseResult;
		}
		else
		{
			UnityEngine.Debug.LogError("Failed To Convert _Point string: " + __Point + " to int");
		}
		
		int _TapCountParseResult;
		// Parsed last but independently; a failure here does not undo the three fields already
		// set.
		if( Int32.TryParse(__TapCount, NumberStyles.Any, CultureInfo.InvariantCulture, out _TapCountParseResult ) == true )
		{
			_TapCount = _TapCountParseResult;
		}
		else
		{
			UnityEngine.Debug.LogError("Failed To Convert _TapCount string: " + __TapCount + " to int");
		}
	}
	// indexer
	public int Length { get { return 4; } }
	public string this[int i] { get { return GetStringDataByIndex(i); } }
	/// <summary>
	/// Positions 0–3 follow constructor order (work, level, point, tap count). Other indexes return
	/// string.Empty.
	/// </summary>
	public string GetStringDataByIndex( int index )
	{
		string val = string.Empty;
		switch( index )
		{
			case 0:
				val = _WorkID.ToString();
				break;
			case 1:
				val = _LevelID.ToString();
				break;
			case 2:
				val = _Point.ToString();
				break;
			case 3:
				val = _TapCount.ToString();
				break;
		}
		
		return val;
	}
	/// <summary>
	/// Exact column names without the underscore; an unknown name returns string.Empty.
	/// </summary>
	public string GetStringData( string colID )
	{
		string val = string.Empty;
		switch( colID )
		{
			case "WorkID":
				val = _WorkID.ToString();
				break;
			case "LevelID":
				val = _LevelID.ToString();
				break;
			case "Point":
				val = _Point.ToString();
				break;
			case "TapCount":
				val = _TapCount.ToString();
				break;
		}
		
		return val;
	}
	
	/// <summary>
	/// Emits four "{Name : value} " pairs, e.g. "{WorkID : 1} {LevelID : 2} ...", each followed by
	/// a space.
	/// </summary>
	override public string ToString()
	{
		string outStr = string.Empty;
		outStr += "{WorkID : " + _WorkID.ToString() + "} ";
		outStr += "{LevelID : " + _LevelID.ToString() + "} ";
		outStr += "{Point : " + _Point.ToString() + "} ";
		outStr += "{TapCount : " + _TapCount.ToString() + "} ";
		return outStr;
	}
}
}
