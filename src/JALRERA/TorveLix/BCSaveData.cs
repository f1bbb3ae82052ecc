using System;
using System.Collections.Generic;
using UnityEngine;
using LitJson;
using JALRERA.Manager;
using JALRERA.Utility;

namespace JALRERA.TorveLix
{
	/// <summary>
	/// Persistent player state for this game; Load copies every field from the stored JSON, so a
	/// new field must also be added to Load or it reverts to its Init value.
	/// </summary>
	public class BCSaveData : SaveData
	{
		/// <summary>
		/// シナリオレベル.
		/// </summary>
		public int ScenarioLevel;

		/// <summary>
		/// シナリオポイント.
		/// </summary>
		public int ScenarioPoint;

		/// <summary>
		/// フレンド散歩チケット.
		/// </summary>
		public int FriendTickets;

		/// <summary>
		/// スタミナ.
		/// </summary>
		public int Stamina;

		/// <summary>
		/// スタミナ回復.
		/// </summary>
		public DateTime StaminaRecovery;

		/// <summary>
		/// 完成作品.
		/// </summary>
		public Dictionary<string, bool> CompleteWorks;

		/// <summary>
		/// 出会った友達.
		/// </summary>
		public Dictionary<string, bool> CompleteFriends;

		/// <summary>
		/// アイテム.
		/// </summary>
		public Dictionary<string, int> Items;

		/// <summary>
		/// オブジェクト配置データ.
		/// </summary>
		public Dictionary<string, string> ObjectAreas;
		
		/// <summary>
		/// クイズ結果データ
		/// </summary>
		public Dictionary<string, QuizResultData> QuizResults;

		/// <summary>
		/// スタミナがマックスかどうか.
		/// </summary>
		public bool IsStaminaMax()
		{
			return GameManager.MaxStamina <= Stamina;
		}

		/// <summary>
		/// スタミナ状態.
		/// </summary>
		public string StaminaState()
		{
			return string.Format("{0} / {1}", Stamina, GameManager.MaxStamina);
		}

		/// <summary>
		/// スタミナを回復させるのにかかる時間.
		/// </summary>
		public string StaminaRecoverTime()
		{
			// Also applies any recovery that is due, so reading the timer can change Stamina; the
			// time left is then counted from the clock as that leaves it.
			CheckRecoveryStamina();
			if(IsStaminaMax())
			{
				return "--:--";
			}

			var timeSpan = DateTime.Now - StaminaRecovery;

			// Shows the time left until the next point. Example with 10 recovery minutes and 3m20s
			// elapsed: 10-(3+1)=6 and 59-20=39, giving "06:39".
			return string.Format("{0}:{1}", (GameManager.StaminaRecoverryMinutes - (timeSpan.Minutes + 1)).ToString("00"), (59 - timeSpan.Seconds).ToString("00"));
		}

		protected override void Init()
		{
			base.Init();

			ScenarioLevel = 1;
			ScenarioPoint = 0;
			FriendTickets = 0;

			CompleteWorks  = new Dictionary<string, bool>();
			CompleteFriends = new Dictionary<string, bool>();

			Stamina = GameManager.MaxStamina;
			// MaxValue marks "not recovering"; UseStamina restarts the clock only when leaving
			// full stamina.
			StaminaRecovery = DateTime.MaxValue;

			// New saves start with 3 each of items ID_1 and ID_2.
			Items = new Dictionary<string, int>()
			{
				{ 1.ID(), 3 },
				{ 2.ID(), 3 },
			};
			
			ObjectAreas       = new Dictionary<string, string>();
			QuizResults       = new Dictionary<string, QuizResultData>();
		}

		public override string Load()
		{
			string json = base.Load();

			if (!string.IsNullOrEmpty(json))
			{
				// A fresh instance is parsed and its fields copied in, so this object stays the
				// same reference for callers.
				BCSaveData save = JsonMapper.ToObject<BCSaveData>(json);
				
				this.Name                = save.Name;
				this.Money               = save.Money;
				this.Dia                 = save.Dia;
				this.Exp                 = save.Exp;
				this.Level               = save.Level;
				this.LastLogin           = save.LastLogin;
				this.CurrentLoginDay     = save.CurrentLoginDay;
				this.SerialLoginDays     = save.SerialLoginDays;
				this.LastShareReward     = save.LastShareReward;
				this.LastMovieReward     = save.LastMovieReward;
				this.LastSpecialReward   = save.LastSpecialReward;
				this.ScenarioLevel       = save.ScenarioLevel;
				this.ScenarioPoint       = save.ScenarioPoint;
				this.FriendTickets       = save.FriendTickets;
				this.Stamina             = save.Stamina;
				this.StaminaRecovery     = save.StaminaRecovery;
				this.CompleteWorks       = save.CompleteWorks;
				this.CompleteFriends     = save.CompleteFriends;
				this.Items               = save.Items;
				this.ObjectAreas         = save.ObjectAreas;
				this.QuizResults         = save.QuizResults;
			}

			return json;
		}

		/// <summary>
		/// シナリオレベルを上げる.
		/// </summary>
		/// <param name="level">Level.</param>
		public void ScenarioLevelUp(int level)
		{
			ScenarioLevel = level;
		}

		/// <summary>
		/// シナリオポイントを追加する.
		/// </summary>
		/// <param name="addPoint">Add point.</param>
		public void AddScenarioPoint(int addPoint)
		{
			ScenarioPoint += addPoint;
		}

		/// <summary>
		/// フレンドチケットを足す.
		/// </summary>
		/// <param name="ticket">Ticket.</param>
		public void AddFriendTickets(int ticket)
		{
			FriendTickets += ticket;
		}

		/// <summary>
		/// フレンドチケットを使う.
		/// </summary>
		public bool UseFriendTickets()
		{
			if(0 < FriendTickets)
			{
				FriendTickets--;
				return true;
			}

			return false;
		}

		/// <summary>
		/// スタミナを使用する.
		/// </summary>
		public bool UseStamina()
		{
			// The recovery clock starts only on the first use from full; later uses keep the
			// running timer.
			if(IsStaminaMax())
			{
				StaminaRecovery = DateTime.Now;
			}

			// Decrements before checking, so at zero the call fails and Stamina is clamped back to
			// 0.
			Stamina--;

			if(Stamina < 0)
			{
				Stamina = 0;
				return false;
			}

			return true;
		}

		/// <summary>
		/// スタミナの回復時間をマックスにする.
		/// </summary>
		public void MaxRecoveryStamina()
		{
			Stamina = GameManager.MaxStamina;
			StaminaRecovery = DateTime.MaxValue;
		}

		/// <summary>
		/// スタミナ回復処理.
		/// </summary>
		public TimeSpan CheckRecoveryStamina(Action onRecover = null)
		{
			// While StaminaRecovery is MaxValue this span is negative, so no recovery happens.
			var timespan = DateTime.Now - StaminaRecovery;

			if(GameManager.StaminaRecoverryMinutes <= timespan.TotalMinutes)
			{
				// Whole periods elapsed are added at once. Example with 10-minute periods: 25
				// minutes adds 2.
				Stamina += (int)(timespan.TotalMinutes / GameManager.StaminaRecoverryMinutes);

				// Any gain reaching the cap resets to exactly MaxStamina and stops the clock.
				if(IsStaminaMax())
				{
					MaxRecoveryStamina();
				}
				else
				{
					// The timer restarts from now, so the partial period left over is dropped.
					StaminaRecovery = DateTime.Now;
				}

				if(onRecover != null)
				{
					onRecover();
				}
			}

			return timespan;
		}

		/// <summary>
		/// 作品を追加する.
		/// </summary>
		/// <param name="workID">Work I.</param>
		public void AddWork(string workID)
		{
			// Added once only; true means "new, not yet viewed". ShowWork later sets it to false.
			if(!CompleteWorks.ContainsKey(workID))
			{
				CompleteWorks.Add(workID, true);
			}
		}

		/// <summary>
		/// 作品を見たと登録する.
		/// </summary>
		/// <param name="workID">Work I.</param>
		public void ShowWork(string workID)
		{
			if(CompleteWorks.ContainsKey(workID))
			{
				CompleteWorks[workID] = false;
			}
		}

		/// <summary>
		/// 未読の作品かどうか.
		/// </summary>
		/// <returns><c>true</c>, if work was ised, <c>false</c> otherwise.</returns>
		/// <param name="workID">Work I.</param>
		public bool IsNewWork(string workID)
		{
			// Unknown IDs count as not new.
			if(CompleteWorks.ContainsKey(workID))
			{
				return CompleteWorks[workID];
			}

			return false;
		}

		/// <summary>
		/// 友達を追加する.
		/// </summary>
		/// <param name="friendID">Friend I.</param>
		public void AddFriend(string friendID)
		{
			// Same rule as works: true is unviewed, absence is not met.
			if(!CompleteFriends.ContainsKey(friendID))
			{
				CompleteFriends.Add(friendID, true);
			}
		}

		/// <summary>
		/// 友達と会ったと登録する.
		/// </summary>
		/// <param name="friendID">Friend I.</param>
		public void ShowFriend(string friendID)
		{
			if(CompleteFriends.ContainsKey(friendID))
			{
				CompleteFriends[friendID] = false;
			}
		}

		/// <summary>
		/// 未読の友達かどうか.
		/// </summary>
		/// <returns><c>true</c>, if friend was ised, <c>false</c> otherwise.</returns>
		/// <param name="friendID">Friend I.</param>
		public bool IsNewFriend(string friendID)
		{
			if(CompleteFriends.ContainsKey(friendID))
			{
				return CompleteFriends[friendID];
			}

			return false;
		}

		/// <summary>
		/// アイテム所有数を確認.
		/// </summary>
		/// <param name="itemID">Item I.</param>
		public int CountItem(string itemID)
		{
			if(Items.ContainsKey(itemID))
			{
				return Items[itemID];
			}

			return 0;
		}

		/// <summary>
		/// アイテムを追加する.
		/// </summary>
		/// <param name="itemID">Item I.</param>
		/// <param name="count">Count.</param>
		public void AddItem(string itemID, int count = 1)
		{
			if(Items.ContainsKey(itemID))
			{
				Items[itemID] += count;
			}
			else
			{
				// An absent item is created with the given count, which may be zero or negative.
				Items[itemID] = count;
			}
		}

		/// <summary>
		/// アイテムを使う.
		/// </summary>
		/// <param name="itemID">Item I.</param>
		public bool UseItem(string itemID)
		{
			// Fails without change when the item is missing or at zero.
			if(Items.ContainsKey(itemID) && 1 <= Items[itemID])
			{
				Items[itemID]--;
				return true;
			}

			return false;
		}

		/// <summary>
		/// 指定座標にオブジェクトが無いかどうか.
		/// </summary>
		/// <returns><c>true</c>, if area empty was objected, <c>false</c> otherwise.</returns>
		/// <param name="areaIndexID">Area index I.</param>
		public bool ObjectAreaEmpty(string areaIndexID)
		{
			return !ObjectAreas.ContainsKey(areaIndexID);
		}

		/// <summary>
		/// 指定の部位にオブジェクトを配置する.
		/// </summary>
		/// <param name="areaIndexID">Area index I.</param>
		/// <param name="objectID">Object I.</param>
		public void SetObjectArea(string areaIndexID, string objectID = "-1")
		{
			// An occupied area is never overwritten; ResetObjectArea must be called first.
			if(ObjectAreaEmpty(areaIndexID))
			{
				ObjectAreas.Add(areaIndexID, objectID);
			}
		}

		/// <summary>
		/// オブジェクト配置データをリセットする.
		/// </summary>
		public void ResetObjectArea(string areaIndexID)
		{
			if(!ObjectAreaEmpty(areaIndexID))
			{
				ObjectAreas.Remove(areaIndexID);
			}
		}
	}
}
