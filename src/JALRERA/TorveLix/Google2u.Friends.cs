using System;
using System.Collections.Generic;
using Google2u;
using UnityEngine;
using JALRERA.Manager;
using JALRERA.Utility;

namespace JALRERA.TorveLix
{
	public static partial class Google2uExtends
	{
		/// <summary>
		/// フレンドスプライトを読み込む.
		/// </summary>
		/// <returns>The sprite.</returns>
		/// <param name="row">Row.</param>
		public static Sprite LoadSprite(this FriendsRow row)
		{
			return AssetsManager.LoadingAsset<Sprite>("sprites/friends", row._FriendID.ID());
		}

		/// <summary>
		/// フレンドスプライトをコールバック付きで読み込む.
		/// </summary>
		/// <param name="row">Row.</param>
		/// <param name="onCompletion">On completion.</param>
		public static void LoadSprite(this FriendsRow row, Action<Sprite> onCompletion)
		{
			AssetsManager.LoadingAsset<Sprite>("sprites/friends", row._FriendID.ID(), onCompletion);
		}

		/// <summary>
		/// フレンドと出会えたかどうか.
		/// </summary>
		/// <returns><c>true</c>, if was complete, <c>false</c> otherwise.</returns>
		/// <param name="row">Row.</param>
		public static bool IsComplete(this FriendsRow row)
		{
			return GameManager.SaveData.CompleteFriends.ContainsKey(row._FriendID.ID());
		}

		/// <summary>
		/// フレンドと出会ったと登録する.
		/// </summary>
		/// <param name="row">Row.</param>
		public static void Complete(this FriendsRow row)
		{
			if(!row.IsComplete())
			{
				GameManager.SaveData.AddFriend(row._FriendID.ID());
			}
		}

		/// <summary>
		/// 未読かどうか.
		/// </summary>
		/// <returns><c>true</c>, if new was ised, <c>false</c> otherwise.</returns>
		/// <param name="row">Row.</param>
		public static bool IsNew(this FriendsRow row)
		{
			return GameManager.SaveData.IsNewFriend(row._FriendID.ID());
		}

		/// <summary>
		/// 読んだと登録する.
		/// </summary>
		/// <param name="row">Row.</param>
		public static void Show(this FriendsRow row)
		{
			GameManager.SaveData.ShowFriend(row._FriendID.ID());
		}

		/// <summary>
		/// 種別.
		/// </summary>
		/// <returns>The type.</returns>
		/// <param name="row">Row.</param>
		public static string AnimalTypes(this FriendsRow row)
		{
			// Every branch returns the same text.
			return row._Type == AnimalType.Cats.ToString("G") ? "種類" : (row._Type == AnimalType.Dogs.ToString("G") ? "種類" : "種類");
		}

		/// <summary>
		/// 曜日取得.
		/// </summary>
		/// <returns>The of weeks.</returns>
		/// <param name="row">Row.</param>
		public static DayOfWeek DayOfWeeks(this FriendsRow row)
		{
			// Enum.Parse throws when _Week is not a DayOfWeek name such as "Monday".
			return (DayOfWeek) Enum.Parse(typeof(DayOfWeek), row._Week);
		}

		/// <summary>
		/// 日付の日本語表記に変換する.
		/// </summary>
		/// <returns>The of weeks to jpn.</returns>
		/// <param name="row">Row.</param>
		public static string DayOfWeeksToJanpanese(this FriendsRow row)
		{
			switch(DayOfWeeks(row))
			{
				case DayOfWeek.Sunday: return "日曜日";
				case DayOfWeek.Monday: return "月曜日";
				case DayOfWeek.Tuesday: return "火曜日";
				case DayOfWeek.Wednesday: return "水曜日";
				case DayOfWeek.Thursday: return "木曜日";
				case DayOfWeek.Friday: return "金曜日";
				case DayOfWeek.Saturday: return "土曜日";
			}

			return string.Empty;
		}

		/// <summary>
		/// 雄かどうか.
		/// </summary>
		/// <returns><c>true</c>, if male was ised, <c>false</c> otherwise.</returns>
		/// <param name="row">Row.</param>
		public static bool IsMale(this FriendsRow row)
		{
			return row._Sex == 1;
		}

		/// <summary>
		/// ガチャ.
		/// </summary>
		/// <returns>The lottery.</returns>
		/// <param name="friends">Friends.</param>
		public static FriendsRow Lottery(this Friends friends)
		{
			List<FriendsRow> todayRows;

			// Range(1, 6) gives 1 to 5, so 3 in 5 draws use only today's friends and 2 in 5 use
			// all friends.
			if(UnityEngine.Random.Range(1, 6) > 2)
			{
				todayRows = friends.Rows.FindAll(row => { return row.DayOfWeeks() == DateTime.Now.DayOfWeek; });
			}
			else
			{
				todayRows = friends.Rows;
			}
			
			// Rank odds from 1 to 100: 1 35%, 2 30%, 3 25%, 4 10%.
			int lotteryCount = UnityEngine.Random.Range(1, 101);
			int rank = 1;
			
			if(lotteryCount <= 35)
			{
				rank = 1;
			}
			else if(lotteryCount <= 65)
			{
				rank = 2;
			}
			else if(lotteryCount <= 90)
			{
				rank = 3;
			}
			else if(lotteryCount <= 100)
			{
				rank = 4;
			}
			
			// If today has no friend of the drawn rank, RandomGet gets an empty list.
			return todayRows.FindAll(row => { return row._Rank == rank; }).RandomGet();
		}
	}
}
