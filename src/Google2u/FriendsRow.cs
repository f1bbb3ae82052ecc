/*
 * Converts one row of string cells into a typed record with three integer columns and four text
 * columns. The values come back as strings by position, by column name, or as one combined text. A
 * numeric cell that fails to parse is logged and left at zero. Text cells are stored trimmed, so a
 * null text cell makes Trim throw a NullReferenceException.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Google2u
{
	[Serializable]
	public class FriendsRow : IGoogle2uRow
	{
		static Dictionary<string, int>								ColumnLookup;

		// Columns
		public int		_FriendID;
		public string 	_Name;
		public int		_Sex;
		public string 	_Breed;
		public string 	_Type;
		public string 	_Week;
		public int		_Rank;

		// Constructor
		public FriendsRow( string __ID, string __FriendID, string __Name, string __Sex, string __Breed, string __Type, string __Week, string __Rank )
		{
			// _FriendID
			int ptry_FriendID;
			// NumberStyles.Any with the invariant culture lets " 12 " give 12 and "(3)" give -3.
			// On failure the log is written and _FriendID stays 0.
			if( int.TryParse( __FriendID, NumberStyles.Any, CultureInfo.InvariantCulture, out ptry_FriendID ) )
			{
				this._FriendID = ptry_FriendID;	
			}
			else
			{
				Debug.LogError("Failed To Convert _FriendID string: " + __FriendID + " to int");
			}
			// _Name
			this._Name = __Name.Trim();

			// _Sex
			int ptry_Sex;
			if( int.TryParse( __Sex, NumberStyles.Any, CultureInfo.InvariantCulture, out ptry_Sex ) )
			{
				this._Sex = ptry_Sex;	
			}
			else
			{
				Debug.LogError("Failed To Convert _Sex string: " + __Sex + " to int");
			}
			// _Breed
			this._Breed = __Breed.Trim();

			// _Type
			this._Type = __Type.Trim();

			// _Week
			this._Week = __Week.Trim();

			// _Rank
			int ptry_Rank;
			if( int.TryParse( __Rank, NumberStyles.Any, CultureInfo.InvariantCulture, out ptry_Rank ) )
			{
				this._Rank = ptry_Rank;	
			}
			else
			{
				Debug.LogError("Failed To Convert _Rank string: " + __Rank + " to int");
			}
		}

		// IGoogle2uRow implementation for grabbing data via generic methods
		public int Length { get { return 7; } }

		/// <summary>
		/// Positions 0 to 6 run FriendID, Name, Sex, Breed, Type, Week, Rank; GetStringDataByIndex
		/// returns an empty string for any other index.
		/// </summary>
		public string this[ int i ] { get { return GetStringDataByIndex(i); } }

		public string GetStringDataByIndex(int index)
		{
			string result = string.Empty;
			switch(index)
			{
				case 0:
					result = this._FriendID.ToString();
					break;
				case 1:
					result = this._Name.ToString();
					break;
				case 2:
					result = this._Sex.ToString();
					break;
				case 3:
					result = this._Breed.ToString();
					break;
				case 4:
					result = this._Type.ToString();
					break;
				case 5:
					result = this._Week.ToString();
					break;
				case 6:
					result = this._Rank.ToString();
					break;
			}
			return result;
		}

		public string GetStringData(string colID)
		{
			string result = string.Empty;
			// Matching is exact and case-sensitive on names without the underscore, so "rank" or
			// null returns an empty string.
			switch(colID)
			{
				case "FriendID":
					result = this._FriendID.ToString();
					break;
				case "Name":
					result = this._Name.ToString();
					break;
				case "Sex":
					result = this._Sex.ToString();
					break;
				case "Breed":
					result = this._Breed.ToString();
					break;
				case "Type":
					result = this._Type.ToString();
					break;
				case "Week":
					result = this._Week.ToString();
					break;
				case "Rank":
					result = this._Rank.ToString();
					break;
			}
			return result;
		}//GetStringData

		public override string ToString()
		{
			string result = string.Empty;
			// For a FriendID of 3 the text starts "{FriendID : 3} {Name : ", and a space follows
			// every pair, including the last.
			result += "{FriendID : " + _FriendID.ToString() + "} ";
			result += "{Name : " + _Name.ToString() + "} ";
			result += "{Sex : " + _Sex.ToString() + "} ";
			result += "{Breed : " + _Breed.ToString() + "} ";
			result += "{Type : " + _Type.ToString() + "} ";
			result += "{Week : " + _Week.ToString() + "} ";
			result += "{Rank : " + _Rank.ToString() + "} ";
			return result;
		}//ToString
	}//FriendsRow
}//Google2u
