using System;
using System.Linq;
using Google2u;
using JALRERA.Manager;
using JALRERA.Utility;

namespace JALRERA.TorveLix
{
	public static partial class Google2uExtends
	{
		/// <summary>
		/// 報酬をもらう.
		/// </summary>
		/// <returns><c>true</c>, if reward was gotten, <c>false</c> otherwise.</returns>
		/// <param name="row">Row.</param>
		public static bool GetReward(this QuizSectionsRow row)
		{
			// Unknown reward IDs give nothing and return false.
			var item = Items.Instance.GetRow(row._Reward_ID);
			
			if(item != null)
			{
				// Tickets go to the FriendTickets counter, not the Items dictionary.
				if(item.IsTicket())
				{
					GameManager.SaveData.AddFriendTickets(row._Reward_Count);
				}
				else
				{
					GameManager.SaveData.AddItem(item._ItemID.ID(), row._Reward_Count);
				}
				
				return true;
			}
			
			return false;
		}

		/// <summary>
		/// 一つ前のクイズセクション行.
		/// </summary>
		/// <returns>The previous.</returns>
		/// <param name="row">Row.</param>
		public static QuizSectionsRow Prev(this QuizSectionsRow row)
		{
			return QuizSections.Instance.Rows.Find(qs => { return qs._QuizSectionID == row._QuizSectionID - 1; });
		}

		/// <summary>
		/// 次のクイズセクション行.
		/// </summary>
		/// <returns>The next.</returns>
		/// <param name="row">Row.</param>
		public static QuizSectionsRow Next(this QuizSectionsRow row)
		{
			return QuizSections.Instance.Rows.Find(qs => { return qs._QuizSectionID == row._QuizSectionID + 1; });
		}

		/// <summary>
		/// クリア済み問題数(回答済み問題数)を数える.
		/// </summary>
		/// <returns>The answer.</returns>
		/// <param name="quiz">Quiz.</param>
		public static int CountCleared(this Quiz quiz)
		{
			// Counts questions whose correct choice has been picked at some point, even after
			// wrong picks.
			return quiz.Rows.Count(row => row.IsCleared());
		}
	}
}
