/*
 * Holds a fixed table of 28 friend rows, built once in a private constructor and served through
 * one lazily created instance. The constructor adds rows in the same order as the rowIds
 * enumeration, so every lookup turns a row ID into its enum value and uses that number as the
 * index into Rows. String lookups go through Enum.Parse; they log the bad input and return null
 * when the parse or the index fails. Enum lookups index the list directly.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Google2u
{
	////Singleton class
	public sealed class Friends : IGoogle2uDB
	{
		/// <summary>
		/// The order of these values must match the order in which the constructor adds rows: ID_1
		/// is 0 and picks Rows[0], and ID_28 is 27 and picks the last row.
		/// </summary>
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
			ID_21,
			ID_22,
			ID_23,
			ID_24,
			ID_25,
			ID_26,
			ID_27,
			ID_28,
		}

		/// <summary>
		/// Lists the same names in the same order as rowIds.
		/// </summary>
		public string[] rowNames = {"ID_1","ID_2","ID_3","ID_4","ID_5","ID_6","ID_7","ID_8","ID_9","ID_10","ID_11","ID_12","ID_13","ID_14","ID_15","ID_16","ID_17","ID_18","ID_19","ID_20","ID_21","ID_22","ID_23","ID_24","ID_25","ID_26","ID_27","ID_28"};

		/// <summary>
		/// Filled once by the private constructor, and read by every lookup below through the enum
		/// value used as an index.
		/// </summary>
		public List<FriendsRow> Rows = new List<FriendsRow>();

		//Constructor
		private Friends()
		{
			// Each row's first argument is its name in rowIds, and each row is added at the
			// position that name's enum value points to.
			Rows.Add(new FriendsRow("ID_1","1","ミケ","2","三毛猫","Cats","Sunday","1"));
			Rows.Add(new FriendsRow("ID_2","2","チョコ","2","チワワ","Dogs","Sunday","2"));
			Rows.Add(new FriendsRow("ID_3","3","もなか","2","モルモット","Smalls","Sunday","3"));
			Rows.Add(new FriendsRow("ID_4","4","レオ","1","メインクーン","Cats","Sunday","4"));
			Rows.Add(new FriendsRow("ID_5","5","コタロウ","1","柴犬","Dogs","Monday","1"));
			Rows.Add(new FriendsRow("ID_6","6","ミミ","2","うさぎ","Smalls","Monday","2"));
			Rows.Add(new FriendsRow("ID_7","7","ムギ","1","スコティッシュフォールド","Cats","Monday","3"));
			Rows.Add(new FriendsRow("ID_8","8","ハル","1","ゴールデンレトリバー","Dogs","Monday","4"));
			Rows.Add(new FriendsRow("ID_9","9","だいふく","1","ハムスター","Smalls","Tuesday","1"));
			Rows.Add(new FriendsRow("ID_10","10","クロ","1","黒猫","Cats","Tuesday","2"));
			Rows.Add(new FriendsRow("ID_11","11","モモ","2","コーギー","Dogs","Tuesday","3"));
			Rows.Add(new FriendsRow("ID_12","12","ハリー","1","ハリネズミ","Smalls","Tuesday","4"));
			Rows.Add(new FriendsRow("ID_13","13","トラ","1","茶トラ","Cats","Wednesday","1"));
			Rows.Add(new FriendsRow("ID_14","14","マロン","2","ミニチュアダックスフンド","Dogs","Wednesday","2"));
			Rows.Add(new FriendsRow("ID_15","15","ルル","2","フェレット","Smalls","Wednesday","3"));
			Rows.Add(new FriendsRow("ID_16","16","ソラ","2","ラグドール","Cats","Wednesday","4"));
			Rows.Add(new FriendsRow("ID_17","17","ココ","2","トイプードル","Dogs","Thursday","1"));
			Rows.Add(new FriendsRow("ID_18","18","ピーちゃん","1","セキセイインコ","Smalls","Thursday","2"));
			Rows.Add(new FriendsRow("ID_19","19","ルナ","2","ロシアンブルー","Cats","Thursday","3"));
			Rows.Add(new FriendsRow("ID_20","20","ゲン","1","秋田犬","Dogs","Thursday","4"));
			Rows.Add(new FriendsRow("ID_21","21","さくら","2","文鳥","Smalls","Friday","1"));
			Rows.Add(new FriendsRow("ID_22","22","ギン","1","アメリカンショートヘア","Cats","Friday","2"));
			Rows.Add(new FriendsRow("ID_23","23","ブン","1","パグ","Dogs","Friday","3"));
			Rows.Add(new FriendsRow("ID_24","24","ユキ","2","チンチラ","Smalls","Friday","4"));
			Rows.Add(new FriendsRow("ID_25","25","きなこ","2","キジトラ","Cats","Saturday","1"));
			Rows.Add(new FriendsRow("ID_26","26","ポン太","1","ポメラニアン","Dogs","Saturday","2"));
			Rows.Add(new FriendsRow("ID_27","27","くるみ","2","リス","Smalls","Saturday","3"));
			Rows.Add(new FriendsRow("ID_28","28","オーロラ","2","ノルウェージャンフォレストキャット","Cats","Saturday","4"));
		}//Constructor

		//Nested Class used for thread-safe implementation
		private class NestedFriends
		{
			//Explicit Static constructor to inform C# compiler not to mark type as beforefieldinit
			static NestedFriends() { }

			/// <summary>
			/// Created when NestedFriends is first touched, which is the first read of Instance.
			/// The empty static constructor keeps that creation from running earlier, and the
			/// runtime runs the type's initialization once, even across threads.
			/// </summary>
			internal static readonly Friends instance = new Friends();
		}//NestedFriends

		public static Friends Instance
		{
			get
			{
				return NestedFriends.instance;
			}
		}//Property Instance

		/// <summary>
		/// Parses the name into a rowIds value and uses it as the index, so "ID_3" gives Rows[2].
		/// Enum.Parse also takes numbers, so "2" gives Rows[2] too. An unknown name, a null string
		/// or a number past the last row raises ArgumentException or an exception derived from it;
		/// that is logged, and the method returns null.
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
		/// The same lookup as the enum overload of GetGenRow, typed as FriendsRow.
		/// </summary>
		public FriendsRow GetRow( rowIds in_RowID )
		{
			FriendsRow			ret = null;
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
		/// The same parse and logging as the string overload of GetGenRow, typed as FriendsRow.
		/// </summary>
		public FriendsRow GetRow( string in_RowString )
		{
			FriendsRow			ret = null;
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

	}//Friends
}//Google2u
