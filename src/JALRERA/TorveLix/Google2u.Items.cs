using System;
using Google2u;
using UnityEngine;
using JALRERA.Manager;

namespace JALRERA.TorveLix
{
	public static partial class Google2uExtends
	{
		/// <summary>
		/// アイテム画像を取得する.
		/// </summary>
		/// <returns>The sprite.</returns>
		/// <param name="row">Row.</param>
		public static Sprite LoadSprite(this ItemsRow row)
		{
			return AssetsManager.LoadingAsset<Sprite>("sprites/shop", row._ItemID.ID());
		}

		/// <summary>
		/// アイテム画像を取得する.
		/// </summary>
		/// <param name="row">Row.</param>
		public static void LoadSprite(this ItemsRow row, Action<Sprite> onCompletion)
		{
			AssetsManager.LoadingAsset<Sprite>("sprites/shop", row._ItemID.ID(), onCompletion);
		}

		/// <summary>
		/// 散歩チケットかどうか.
		/// </summary>
		/// <returns><c>true</c>, if ticket was ised, <c>false</c> otherwise.</returns>
		/// <param name="row">Row.</param>
		public static bool IsTicket(this ItemsRow row)
		{
			// Compared by row reference against the walking ticket row.
			return row == Items.Instance.GetRow(Items.rowIds.WalkingTicket);
		}

		/// <summary>
		/// アイテムを入手する.
		/// </summary>
		/// <param name="row">Row.</param>
		public static void Get(this ItemsRow row)
		{
			if(row.IsTicket())
			{
				// A ticket grants exactly 1, ignoring _Count.
				GameManager.SaveData.AddFriendTickets(1);
			}
			else
			{
				GameManager.SaveData.AddItem(row._ItemID.ID(), row._Count);
			}
		}

		/// <summary>
		/// アイテムを使用する.
		/// </summary>
		/// <param name="row">Row.</param>
		public static bool Use(this ItemsRow row)
		{
			if(row.IsTicket())
			{
				return GameManager.SaveData.UseFriendTickets();
			}
			else
			{
				return GameManager.SaveData.UseItem(row._ItemID.ID());
			}
		}

		/// <summary>
		/// 現在の所持数を確認する.
		/// </summary>
		/// <returns>The hold count.</returns>
		/// <param name="row">Row.</param>
		public static int HoldCount(this ItemsRow row)
		{
			if(row.IsTicket())
			{
				return GameManager.SaveData.FriendTickets;
			}
			else
			{
				return GameManager.SaveData.CountItem(row._ItemID.ID());
			}
		}

		/// <summary>
		/// 指定のアイテムを購入する.
		/// </summary>
		/// <returns><c>true</c>, if purchase was ised, <c>false</c> otherwise.</returns>
		/// <param name="row">Row.</param>
		public static bool Purchase(this ItemsRow row)
		{
			var result = false;
			
			// Dia is checked before spending, so a failed purchase changes nothing.
			if(GameManager.SaveData.Dia >= row._Dia)
			{
				GameManager.SaveData.UseDia(row._Dia);
				
				row.Get();
				
				result = true;
			}
			
			return result;
		}
	}
}
