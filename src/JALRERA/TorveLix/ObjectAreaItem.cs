/*
 * One slot in the home object area, holding either dust or a work balloon and saved under
 * AreaIndex. SetRandom chooses dust or a random work row and passes it to SetObject, which saves
 * the choice, instantiates the prefab and wires its completion callback. That callback empties the
 * slot, clears the saved area and reports through onComplete. ForceComplete finishes whatever the
 * slot holds at once and clears its children 0.1s later.
 */
using System;
using UnityEngine;
using JALRERA.Manager;
using JALRERA.UI;
using JALRERA.Utility;
using Google2u;

namespace JALRERA.TorveLix
{
	public class ObjectAreaItem : ContentChildren
	{
		/// <summary>
		/// Stored in the save data as the work ID of a dust slot.
		/// </summary>
		private const string DustID = "-1";
		[SerializeField] private int _index;
		public string AreaIndex => _index.ToString("D");
		public ObjectType Type;
		public GameObject ObjectItem;

		private void GetTicket(Action<WorksRow> onComplete)
		{
            GameManager.SaveData.AddFriendTickets(1);
            SoundManager.PlaySE("ticket_get");
            onComplete?.Invoke(null);
        }
		public void SetRandom(Action<WorksRow> onComplete)
		{
			var workID = Logic.RandomHit(10) ? DustID : Works.Instance.GetWorksRow()._WorkID.ID();
			SetObject(workID, onComplete);
		}

        public void SetObject(string workID, Action<WorksRow> onComplete)
		{
			GameManager.SaveData.SetObjectArea(AreaIndex, workID);
			if (workID == DustID)
			{
				Type = ObjectType.Dust;
				var dustObj = AssetsManager.LoadingAsset<GameObject>("prefabs", "DustItem");
				var dust = Instantiate(dustObj).GetComponent<DustItem>();
				dust.SetParent(transform);
                dust.DustCompleted = () =>
				{
					Type = ObjectType.Empty;
					SoundManager.PlaySE("object_clear");
					GameManager.SaveData.ResetObjectArea(AreaIndex);
					// Before the game is completed, every cleared dust gives one ticket. After
					// that, a ticket comes only when RandomHit(10) hits, and onComplete is called
					// with null only when a ticket is given.
					if (TutorialManager.IsGameCompleted)
					{
						if (Logic.RandomHit(10))
						{
                            GetTicket(onComplete);
                        }
					}
					else
					{
                        GetTicket(onComplete);
                    }
                    // Dust is destroyed at once, while a work balloon is destroyed after 1s.
                    DestroyObject(ObjectItem);
				};
				ObjectItem = dust.gameObject;
			}
			else
			{
				Type = ObjectType.Works;
				var workObj = AssetsManager.LoadingAsset<GameObject>("prefabs", "WorkBaloonItem");
				var work = Instantiate(workObj).GetComponent<WorkBaloonItem>();
				work.SetParent(transform);
				work.Work = Works.Instance.GetRow(workID);
				work.WorkCompleted = works =>
				{
					Type = ObjectType.Empty;
					SoundManager.PlaySE("object_clear");
					GameManager.SaveData.ResetObjectArea(AreaIndex);
					works.Complete();
					onComplete?.Invoke(works);
                    DestroyObject(ObjectItem, 1.0f);
				};
				ObjectItem = work.gameObject;
			}
		}

        public WorksRow ForceComplete()
		{
			switch (Type)
			{
				case ObjectType.Dust:
					var dust = ObjectItem.GetComponent<DustItem>();
					dust.Complete();
					// Replaces the handler so that a later DustCompleted call only destroys the
					// object, with no sound, save reset or ticket.
					dust.DustCompleted = () =>
					{
						if (ObjectItem != null)
						{
							DestroyObject(ObjectItem);
						}
					};
					Invoke(nameof(Reset), 0.1f);
					return null;
				case ObjectType.Works:
					var work = ObjectItem.GetComponent<WorkBaloonItem>();
					work.Complete();
					// Moves the balloon off this slot so it is no longer a child when Reset runs
					// after 0.1s, and it is then destroyed after 1s.
					ObjectItem.transform.SetParent(transform.parent.parent);
					DestroyObject(ObjectItem, 1.0f);
					Invoke(nameof(Reset), 0.1f);
					return work.Work;
				default:
					return null;
			}
		}

		private void Reset()
		{
			transform.RemoveChildrens();
			Type = ObjectType.Empty;
		}
	}
}
