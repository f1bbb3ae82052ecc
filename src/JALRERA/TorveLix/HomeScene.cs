/*
 * Runs the home screen as a singleton that other code reaches through static helpers to refresh
 * the header, the reward buttons and the badges. Start picks one of three paths: first launch, an
 * unfinished tutorial, or normal play. Normal play restores saved object areas, fills areas for
 * the time spent away and chains the startup dialogs. Once work has started, Update spawns a
 * balloon object on a random empty area at an interval that is shorter during a boost, and every
 * completion reports back through ObjectComplete. Tutorial steps advance through NextGameTutorial
 * and CheckGameTutorial. The Maris cut-in registers MarisHelpAnimationComplete on its Spine state,
 * and the handler is removed when track 1 finishes.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using System.Linq;
using Spine;
using Spine.Unity;
using Google2u;
using JALRERA.Manager;
using JALRERA.UI;
using JALRERA.Utility;
using UnityEngine;
using UnityEngine.UI;

using MiniJSON;

namespace JALRERA.TorveLix
{
	public class HomeScene : BaseScene
	{
		#region Instance

		/// <summary>
		/// Set in Awake; the static helpers below check it for null, so they do nothing while no
		/// HomeScene has woken.
		/// </summary>
		private static HomeScene _instance; //!< シングルトン
		public static HomeScene Instance {
			get { return _instance; }
		}

		#endregion
		#region Member

		[Header ("Home UI")]
		[SerializeField] GameObject _cameras;
		[SerializeField] HomeHeader _homeHeader;
		[SerializeField] Button _btnMovieAD;
		[SerializeField] Button _btnShare;
		[SerializeField] Text _txtWork;
		[SerializeField] Badge _badgeWorks;
		[SerializeField] Badge _badgeFriends;

		[Header ("AD SQApp")]
		[SerializeField] SQApps _sqAppPrefab;
		[SerializeField] RectTransform _rtSQAppParent;

		[Header ("Spine")]
		[SerializeField] Camera _spineCamera;
		[SerializeField] Camera _spineCameraOver;
		[SerializeField] GameObject _marisAnimationParent;
		[SerializeField] AnimationSDYUI _animationYUI;
		[SerializeField] SkeletonAnimation _marisHelpAnimation;
		[SerializeField] SkeletonAnimation _workingsAnimation;

		[Header ("HelpItem")]
		[SerializeField] HelpItemContentsPanel _helpItemContents;

		/// <summary>
		/// Set when the MiyashiroWork item is used; it switches the spawn interval to the boost
		/// time and drives the countdown text until _limitWorkingBoost.
		/// </summary>
		bool _isWorkingBoost = false;				//!< 仕事ブースト
		/// <summary>
		/// Only set in Start's normal-play path, so no balloons spawn during the tutorial.
		/// </summary>
		bool _isWorkingsStart = false;				//!< 招き猫仕事
		/// <summary>
		/// Seconds since the last spawn; reset to 0 on each spawn, so any overshoot past the
		/// interval is dropped.
		/// </summary>
		float _workingsTimeStamp = 0;				//!< 招き猫
		DateTime _limitWorkingBoost = DateTime.MinValue;	//!< 仕事のブース時間
		/// <summary>
		/// Collected once in Awake from every ObjectAreaItem in the scene; all area lookups by Type
		/// or AreaIndex search this list.
		/// </summary>
		List<ObjectAreaItem> _objectAreaItems;			//!< 物体

		#endregion
		#region Properties

		public bool IsTapWait {
			get {
				// While this is true, Update ignores taps, so YUI does not move under a cut-in,
				// dialog, web view or tutorial illustration.
				return _marisAnimationParent.activeSelf || UIManager.IsDialogShown || UIManager.IsWebViewShown || UIManager.IsShowTutorialIllust;
			}
		}

		#endregion
		#region Public Functions

		public static void HomeCameraEnabel (bool enable)
		{
		}

		/// <summary>
		/// Refreshes header status, reward button visibility and badge counts on the live instance.
		/// </summary>
		public static void HomeStatusUpdate ()
		{
			if (_instance != null) {
				_instance._homeHeader.StatusUpdate ();
				_instance.RewardStateUpdate ();
				_instance.BadgeStateUpdate ();
			}
		}

		public static void HomeBadgeStateUpdate ()
		{
			if (_instance != null) {
				_instance.BadgeStateUpdate ();
			}
		}

		public static void HomeTutorialUpdate ()
		{
			if (_instance != null) {
				_instance.CheckGameTutorial ();
			}
		}

		#endregion
		#region MonoBehaviour

		protected override void Awake () 
		{	
			base.Awake ();

			// Assigned before Start runs, so the HomeStatusUpdate call in Start reaches this
			// instance.
			_instance = this;

			_objectAreaItems = GameObject.FindObjectsOfType <ObjectAreaItem> ().ToList ();
			// Replaces OnClickMenu on every HomeMenu in the scene so that all menu clicks route to
			// OnClickMenus.
			GameObject.FindObjectsOfType <HomeMenu> ().ToList ().ForEach (menu => {
				menu.OnClickMenu = OnClickMenus;
			});
		}

		#region Unity Callback

		void Update ()
		{
			if (GameManager.IsHomeScene && !IsTapWait && Input.GetMouseButtonDown (0)) {
	            // Offsets the screen point along the camera's forward vector so that its z gives a
	            // depth in front of the camera; with an unrotated camera that depth is 10.
	            Vector3 worldPoint = _spineCamera.ScreenToWorldPoint (Input.mousePosition + _spineCamera.transform.forward * 10);
	            Collider2D col = Physics2D.OverlapPoint (worldPoint);
	            if (col) {
					// YUI moves only when a 2D collider lies under the tap.
					_animationYUI.SetPotision (worldPoint);
	            }
			}

			if (_isWorkingsStart) {
				_workingsTimeStamp += Time.deltaTime;
				// The comparison is strict, so a spawn happens on the first frame whose
				// accumulated time exceeds the interval for the current boost state.
				if ((_isWorkingBoost ? GameManager.WorkingBaloonBoostTime : GameManager.WorkingBaloonTime) < _workingsTimeStamp) {
					_workingsTimeStamp = 0;

					// With no empty area the timer still resets and nothing spawns.
					var emptyAreaItems = _objectAreaItems.FindAll (obj => obj.Type == ObjectType.Empty);
					if (emptyAreaItems.Count > 0) {
						var objectItem = emptyAreaItems.RandomGet ();
						if (GameManager.IsHomeScene) {
							SoundManager.PlaySE ("baloon");
						}
						objectItem.SetRandom (ObjectComplete);
					}
				}
				if (_isWorkingBoost) {
					_workingsAnimation.gameObject.SetActive (true);
					if (DateTime.Now < _limitWorkingBoost) {
						TimeSpan ts = _limitWorkingBoost - DateTime.Now;
						// Shows the seconds and milliseconds components of the remaining span; for
						// example, 3 s 250 ms left shows "3.250".
						_txtWork.text = string.Format ("{0}.{1}", ts.Seconds, ts.Milliseconds);
					} else {
						// On expiry the boost fields are reset and the label and work animation
						// return to their normal state.
						_isWorkingBoost = false;
						_limitWorkingBoost = DateTime.MinValue;
						_txtWork.text = "お仕事";
						_workingsAnimation.gameObject.SetActive (false);
					}
				}
			}
		}

		void Start ()
		{
			HomeStatusUpdate ();

			Debug.LogFormat ("{0}", GameManager.SaveData.LastLogin);

			_homeHeader.ScenarioLevelUp = _animationYUI.Pleasure;
			// First launch sets the default name and starts the Home tutorial step. The tutorial
			// check is delayed one frame in both tutorial branches.
			if (!GameManager.IsSaveDataRegister) { // 初回起動時
				GameManager.SaveData.ChangeName ("TorveLix");
				TutorialManager.CurrentScene = TutorialScene.Home;
				SystemManager.CallWaitForOneFrame (CheckGameTutorial);
			} else if (!TutorialManager.IsGameCompleted) {
				SystemManager.CallWaitForOneFrame (CheckGameTutorial);
			} else {
				SystemManager.ShowFooterAD (true);
				SQPRAppUpdate ();
			
				_isWorkingsStart = true;

				// Restores each saved object into the area whose AreaIndex equals the saved key,
				// with ObjectComplete as its completion callback.
				foreach (var kvp in GameManager.SaveData.ObjectAreas) {					
					var area = _objectAreaItems.Find (obj => obj.AreaIndex == kvp.Key);
					area.SetObject (kvp.Value, ObjectComplete);
				}

				// Offline fill: the seconds since LastLogin become placed objects. It is skipped
				// while the login bonus special tutorial can still run.
				if (TutorialManager.CanSpecalTutorial (TutorialScene.LoginBonus) == false) {
					AppForwardBackground ((DateTime.Now - GameManager.SaveData.LastLogin).TotalSeconds);
				}
				RewardStateUpdate ();

				if (GameManager.SurplusScenarioPoint > 0) {
					// Cleared first, as the call adds its argument back to the surplus.
					var surplus = GameManager.SurplusScenarioPoint;
					GameManager.SurplusScenarioPoint = 0;
					_homeHeader.ScenarioPointMaterUpdate (surplus);
				} else {
					// Without a level row the startup chain runs; otherwise the review reward
					// offer and the epilogue check run instead.
					if (GameManager.ScenarioLevelsRow == null) {
						ShowStartUp ();
					} else {
						System.Action ShowEndRoll = () => {
							// The epilogue notice appears only from scenario level 21 and only
							// when SystemManager allows it.
							if (GameManager.SaveData.ScenarioLevel >= 21) {
								if (SystemManager.CanProvideEndRoll ()) {
									DefaultDialog.Create (DialogStyle.OK, "「エピローグ」が解放されました。\n物語から確認してみましょう。").Show ();
								}
							}
						};
						if (SystemManager.CanProvideAppReviewReward (GameManager.SaveData.ScenarioLevel)) {
							// The first callback grants one diamond and refreshes the header; the
							// second leads on to the epilogue check.
							SystemManager.ShowProvideAppReviewDialog (() => {
								DefaultDialog.Create (DialogStyle.OK, "レビューしていただき\nありがとうございました！\nダイヤを１つプレゼントしました！").Show ();
								GameManager.SaveData.Dia++;
								_homeHeader.StatusUpdate ();
							}, () => {
								ShowEndRoll ();
							});
						} else {
							ShowEndRoll ();
						}
					}
				}
			}
		}

		void OnEnable ()
		{
			// Paired with OnDisable so that background returns are handled only while this
			// component is enabled, without double subscription.
			GameManager.AppForwardBackgroundEvent += AppForwardBackground;
		}

		void OnDisable ()
		{
			GameManager.AppForwardBackgroundEvent -= AppForwardBackground;
		}

		void OnApplicationPause (bool pauseStatus)
		{
			// On resume after the tutorial: rewards refresh and the login bonus is offered. Then
			// an interstitial plays unless a ShopScene exists, and its completion hook is cleared
			// once the ad finishes, fails or closes.
			if (!pauseStatus) {
				if (TutorialManager.IsCompleted) {
					RewardStateUpdate ();
					ProvideLoginBonus (() => {
						if (FindObjectOfType <ShopScene> () == null) {
							SystemManager.AdfurikunMovieInterstitialAdStart (status => {
								switch (status) {
									case AdfurikunMovieInterstitialUtility.ADF_MovieStatus.FinishedPlaying:
									case AdfurikunMovieInterstitialUtility.ADF_MovieStatus.FailedPlaying:
									case AdfurikunMovieInterstitialUtility.ADF_MovieStatus.AdClose:
										SystemManager.ADFMovieInterstitalCompletion = null;
										break;
								}
							});
						}
					});
				}
			}
		}

		#endregion
		#endregion

		void AppForwardBackground (double backgroundTotalSeconds)
		{
			float workTime = GameManager.WorkingBaloonTime;
			// Uses the normal interval even during a boost; the cast truncates. For example, 95 s
			// away with a 30 s interval gives 3, and ObjectsPlacement then caps this at the
			// empty-area count.
			int CreateCount = (int)(backgroundTotalSeconds / workTime);

			ObjectsPlacement (CreateCount);
		}

		#region AD

		void SQPRAppUpdate ()
		{
			// Clears earlier PR icons before fetching, so repeated calls don't stack them.
			_rtSQAppParent.RemoveChildrens ();
			SystemManager.NetworkConnection (AppData.URL_JSON_PR_APP, (WWW www) => {
				var jsonDictionary = Json.Deserialize (www.text) as IDictionary;
				int isShow;
				// is_show must parse as the integer 1 from a string value. MiniJSON yields numbers
				// as numeric types, which the as-cast turns into null, so TryParse then fails.
				if (jsonDictionary != null && int.TryParse (jsonDictionary ["is_show"] as string, out isShow) && isShow == 1) {

					var jsonArray_ios_android = jsonDictionary [Platform.OS] as IList;
					if (jsonArray_ios_android == null || jsonArray_ios_android.Count == 0) {
						return;
					}
					// Range with int bounds excludes the maximum, so the index runs from 0 to
					// Count-1. The chosen entry's own is_show decides whether anything is shown;
					// no other entry is tried.
					var jsonObject_ios_android = jsonArray_ios_android [UnityEngine.Random.Range (0, jsonArray_ios_android.Count)] as IDictionary;
					if (int.TryParse (jsonObject_ios_android ["is_show"] as string, out isShow) && isShow == 1) {
						var sqApp = Instantiate (_sqAppPrefab);
						sqApp.appData = jsonObject_ios_android;
						sqApp.SetParent (_rtSQAppParent);
						sqApp.GetComponent<RectTransform> ().sizeDelta = Vector2.one * 150;
					}
				}
			});
		}
		#endregion

		#region Tutorial

		void NextGameTutorial ()
		{
			// Order matters: clear the highlight, advance the step, then run the new step's setup.
			UIManager.ResetPickupUI ();
			TutorialManager.Next ();
			CheckGameTutorial ();
		}

		void CheckGameTutorial ()
		{
			switch (TutorialManager.CurrentScene) {
				case TutorialScene.Home:
					IGAWorksManager.FirstTimeExp ("tutorial-start");
					UIManager.ShowTutorialIllust (UIManager.TutorialIllust.Home_1, () => {
						UIManager.ShowTutorialIllust (UIManager.TutorialIllust.Home_2, () => {
							// After both illustrations, every button except work balloons is
							// disabled, so the player can only tap the three work objects placed
							// next.
							GameObject.FindObjectsOfType<UnityEngine.UI.Button>().ToList().ForEach (button => {
								if (button.GetComponent<WorkBaloonItem> () == null) {
									button.enabled = false;
								}
							});
							ObjectsPlacement (3, true);
						});
					});
					break;
				case TutorialScene.Quiz:
					UIManager.PickupUI (HomeMenu.FindHomeMemu (HomeMenu.Type.Quiz).gameObject, false, true, Position.Top);
					var tutorialDialog = DefaultDialog.Create (DialogStyle.OK, "マリスとお勉強しよう！\n<size=44>マリスとお勉強して\nユイのメイドレベルをあげよう！</size>");
					tutorialDialog.SetButtonYes ("閉じる");
					tutorialDialog.Show ();
					break;
				case TutorialScene.Work:
					UIManager.PickupUI (HomeMenu.FindHomeMemu (HomeMenu.Type.Work).gameObject, false, true, Position.Top);
					break;
				case TutorialScene.Maris:
					UIManager.PickupUI (_homeHeader.gameObject, false, false, Position.Top);
					// A count of -1 fills every empty area with work objects before the same
					// cut-in that the MarisHelp item plays starts.
					ObjectsPlacement (-1, true);
					SystemManager.CallWaitForSeconds (1, () => {
						UIManager.ShowTutorialIllust (UIManager.TutorialIllust.Maris_1, () => {
							UIManager.ResetPickupUI ();
							UIManager.PickupUI (_homeHeader.gameObject, false, false, Position.Top);
							SystemManager.CallWaitForSeconds (0.5f, () => {
								_marisAnimationParent.SetActive (true);
								_spineCameraOver.gameObject.SetActive (true);
								_marisHelpAnimation.gameObject.SetActive (true);
								_marisHelpAnimation.state.SetAnimation (0, "Cutin", false);
								_marisHelpAnimation.state.Complete += MarisHelpAnimationComplete;
							});
						});
					});
					break;
				case TutorialScene.Shop:
					UIManager.PickupUI (HomeMenu.FindHomeMemu (HomeMenu.Type.Shop).gameObject, true, false, Position.Bottom);
					var tutorialShopDialog = DefaultDialog.Create (DialogStyle.OK, "アイテムはショップでも購入できます。");
					tutorialShopDialog.SetButtonYes ("閉じる", NextGameTutorial);
					tutorialShopDialog.Show ();
					break;
				case TutorialScene.Ticket:
					GameManager.SaveData.FriendTickets = 0;
					_homeHeader.StatusUpdate ();

					var emptyAreaItems = _objectAreaItems.FindAll (obj => obj.Type == ObjectType.Empty);
					var eaItem = emptyAreaItems.RandomGet ();
					// "-1" places dust, which in the tutorial always gives a ticket; its completion
					// calls ObjectComplete with null to play the ticket effect.
					eaItem.SetObject ("-1", (workRow) => {
						ObjectComplete (null);
						SystemManager.CallWaitForSeconds (1, () => {
							UIManager.ResetPickupUI ();
							UIManager.PickupUI (HomeMenu.FindHomeMemu (HomeMenu.Type.Gacha).gameObject, false, true, Position.Top);
							var tutorialTicketDialog = DefaultDialog.Create (DialogStyle.OK, "ガチャのチケットをゲットしました！\n<size=44>マリスがお散歩に出かけて、\n新しいお友達と一緒に帰ってきます！</size>");
							tutorialTicketDialog.SetButtonYes ("閉じる");
							tutorialTicketDialog.Show ();
						});
					});
					// The highlight is applied after SetObject so that it targets the object just
					// placed in eaItem.
					UIManager.ResetPickupUI ();
					UIManager.PickupUI (eaItem.ObjectItem, false, true, Position.Top);
					break;
				case TutorialScene.GameCompleted:
					IGAWorksManager.FirstTimeExp ("tutorial-complete");
					// The step is set to LoginBonus before the home scene reloads; ShowStartUp
					// later turns it into Completed after the login bonus.
					TutorialManager.CurrentScene = TutorialScene.LoginBonus;
					GameManager.LoadHomeScene ();
					GameManager.SaveData.Save ();
					GameManager.SaveData.LoginReset ();
					break;
			}
		}

		#endregion
		#region Game Manage

		void ShowStartUp ()
		{
			// Chain: information, then a tips or text ad, then the login bonus, then tutorial
			// completion if pending, and finally an interstitial.
			SystemManager.ShowInformation (true, () => {
				UIManager.ShowTipsOrTextAD (() => {
					ProvideLoginBonus (() => {
						if (TutorialManager.CurrentScene == TutorialScene.LoginBonus) {
							TutorialManager.CurrentScene = TutorialScene.Completed;
							SystemManager.ShowFooterAD (true);
						}
						SystemManager.ChartBoost_InterstitialAD ();
					});
				});
			});
		}
			
		void ProvideLoginBonus (System.Action onComplete = null)
		{
			GameManager.SaveData.ProvideLoginBonus (currentLoginDay => {
				// A day index of -1 or below means no bonus today, so onComplete runs at once.
				if (currentLoginDay > -1) {
					UIManager.ShowLoginBonus (currentLoginDay, (type) => {
						switch (type) {
							case LoginBonusType.Diamond:
								GameManager.SaveData.Dia++;
								break;
							default:
								// Non-diamond bonus types are cast to int and matched against the
								// item ID to grant that item.
								Google2u.Items.Instance.Rows.Find (row => row._ItemID == (int)type).Get ();
								break;
						}
						_homeHeader.StatusUpdate ();
					}, onComplete);
				} else {
					if (onComplete != null) {
						onComplete ();
					}
				}
			});
		}
		#endregion

		void BadgeStateUpdate ()
		{
			// Each badge shows how many rows are currently flagged as new.
			_badgeWorks.SetBadgeCount (Google2u.Works.Instance.Rows.FindAll (row => row.IsNew () == true).Count);
			_badgeFriends.SetBadgeCount (Google2u.Friends.Instance.Rows.FindAll (row => row.IsNew () == true).Count);
		}

		void RewardStateUpdate ()
		{
			// Each reward button is shown only while save data still allows that reward.
			_btnMovieAD.gameObject.SetActive (GameManager.SaveData.CanMovieReward ());
			_btnShare.gameObject.SetActive (GameManager.SaveData.CanShareReward ());
		}

		void ObjectComplete (Google2u.WorksRow row)
		{
			// A null row means a ticket result, as with dust; otherwise the row's scenario points
			// feed the header meter.
			if (row == null) {
				_animationYUI.GetTicket ();
				_homeHeader.StatusUpdate ();
			} else {
				BadgeStateUpdate ();
				_homeHeader.ScenarioPointMaterUpdate (row.ScenarioPoint ());
			}
		}

		void ObjectsPlacement (int count = -1, bool isWorkOnly = false)
		{
			var emptyAreaItems = _objectAreaItems.FindAll (obj => obj.Type == ObjectType.Empty);
			// A negative count means fill all empty areas, and larger counts are clamped. For
			// example, with 5 empty areas and a count of 8, 5 objects are placed.
			if (count < 0) {
				count = emptyAreaItems.Count;
			} else if (count > emptyAreaItems.Count) {
				count = emptyAreaItems.Count;
			}
			Logic.Loop (count, () => {
				var objectItem = emptyAreaItems.RandomGet ();
				if (isWorkOnly) {
					objectItem.SetObject (Google2u.Works.Instance.GetWorksRow ()._WorkID.ID (), ObjectComplete);
				} else {
					objectItem.SetRandom (ObjectComplete);
				}
				// Removing the chosen area keeps each iteration from picking the same area twice.
				emptyAreaItems.Remove (objectItem);
			});
		}

		void UseHelpItem (Google2u.ItemsRow itemsRow)
		{
			// Acts only when an item is held; Use consumes one.
			if (itemsRow != null && itemsRow.HoldCount () > 0) {
				itemsRow.Use ();
				if (itemsRow._ItemID == Google2u.Items.Instance.GetRow (Google2u.Items.rowIds.MarisHelp)._ItemID) {
					_marisAnimationParent.SetActive (true);
					_spineCameraOver.gameObject.SetActive (true);
					_marisHelpAnimation.gameObject.SetActive (true);
					_marisHelpAnimation.state.SetAnimation (0, "Cutin", false);
					// Added on each use; removed again when track 1 completes.
					_marisHelpAnimation.state.Complete += MarisHelpAnimationComplete;
				} else if (itemsRow._ItemID == Google2u.Items.Instance.GetRow (Google2u.Items.rowIds.MiyashiroWork)._ItemID) {
					_isWorkingBoost = true;
					// Using the item again restarts the boost from now rather than extending it.
					_limitWorkingBoost = DateTime.Now.AddSeconds (GameManager.WorkingBoostLimit);
				}
			}
		}

		#region History

		void OnClickMenus (HomeMenu.Type type)
		{
			switch (type) {
				case HomeMenu.Type.Item:
					// Item and Miyashiro open the same panel for different items, and both finish
					// through UseHelpItem.
					_helpItemContents.Show (Google2u.Items.rowIds.MarisHelp);
					_helpItemContents.SetUseComplete (UseHelpItem);
					break;
				case HomeMenu.Type.Miyashiro:
					_helpItemContents.Show (Google2u.Items.rowIds.MiyashiroWork);
					_helpItemContents.SetUseComplete (UseHelpItem);
					break;
				case HomeMenu.Type.ShareSNS:
					string shareMessage = string.Format ("シェアしてアイテムをゲット！\n<size=42>館で起こる不思議な物語を紹介しよう！\nシェアするとアイテムの\n「{0}」を１つプレゼント！</size>", Google2u.Items.Instance.GetRow (Google2u.Items.rowIds.WalkingTicket)._Name);
					var shareDialog = DefaultDialog.Create (DialogStyle.Share, shareMessage);
					shareDialog.ShareCompletion = (result, arg2) => {
						if (result) {
							IGAWorksManager.Retention ("share", "home");
							// The reward is granted only if the share succeeded and save data
							// accepts the share reward.
							GameManager.SaveData.ProvideShareReward (() => {
								Google2u.Items.Instance.GetRow (Google2u.Items.rowIds.WalkingTicket).Get ();
								DefaultDialog.Create (DialogStyle.OK, string.Format ("「{0}」を\nプレゼントしました！", Google2u.Items.Instance.GetRow (Google2u.Items.rowIds.WalkingTicket)._Name)).Show ();
								HomeStatusUpdate ();
							});
						}
					};
					shareDialog.Show ();
					break;
				case HomeMenu.Type.MovieAD:
					string movieMessage = string.Format ("短い動画を見て\n「{0}」を１つプレゼント！", Google2u.Items.Instance.GetRow (Google2u.Items.rowIds.MarisHelp)._Name);
					var movieDialog = DefaultDialog.Create (DialogStyle.YesNo, movieMessage);
					movieDialog.SetButtonYes (string.Empty, () => {
						SystemManager.AdfurikunMovieAdStart (status => {
							// The reward is given only when the movie reports FinishedPlaying.
							if (status == AdfurikunMovieRewardUtility.ADF_MovieStatus.FinishedPlaying) {
								GameManager.SaveData.ProvideMovieReward (() => {
									IGAWorksManager.Retention ("movie_ad", "home");
									RewardStateUpdate ();
									Google2u.Items.Instance.GetRow (Google2u.Items.rowIds.MarisHelp).Get ();
									DefaultDialog.Create (DialogStyle.OK, string.Format ("「{0}」を\nプレゼントしました！", Google2u.Items.Instance.GetRow (Google2u.Items.rowIds.MarisHelp)._Name)).Show ();
								});
							}
						});
					});
					movieDialog.Show ();
					break;
			}
		}

		void MarisHelpAnimationComplete (Spine.AnimationState state, int trackIndex, int loopCount)
		{
			switch (trackIndex) {
				// Track 0 is the cut-in: it starts the End animation on track 1 and
				// force-completes every occupied area.
				case 0:
				bool isTicketGet = false;
					SoundManager.PlaySE ("maris_help");
					state.SetAnimation (1, "End", false);
					_marisAnimationParent.SetActive (false);

					var incompleteAreaItems = _objectAreaItems.FindAll (obj => obj.Type != ObjectType.Empty);
                    int addPoints = 0;
					incompleteAreaItems.ForEach (item => {
                        var row = item.ForceComplete();
                        // Completed work adds its scenario points. Otherwise a ticket may be
                        // awarded when Logic.RandomHit(10) hits, and every area is reset in save
                        // data.
                        if (row != null) {
                            addPoints += row.ScenarioPoint();
                            row.Complete();
                        } else if (Logic.RandomHit (10)) {
                            GameManager.SaveData.AddFriendTickets(1);
							isTicketGet = true;
						}
						GameManager.SaveData.ResetObjectArea (item.AreaIndex);
					});
					BadgeStateUpdate ();
					if (isTicketGet) {
						SoundManager.PlaySE ("ticket_get");
						_animationYUI.GetTicket ();
						_homeHeader.StatusUpdate ();
					}

                    // Assumes the current level has a row; the next row is absent at the top
                    // level, which skips the cap.
                    var currentLevelRow = Google2u.ScenarioLevels.Instance.Rows.Find(row => {
                        return row._ScenariolID == GameManager.SaveData.ScenarioLevel;
                    });
                    var nextLevelRow = Google2u.ScenarioLevels.Instance.Rows.Find(row => {
                        return row._ScenariolID == currentLevelRow._ScenariolID + 1;
                    });
                    if (nextLevelRow != null)
                    {
                        int pointDifference = GameManager.SaveData.ScenarioPoint - currentLevelRow._Point;
                        int levelUpNeedDifference = nextLevelRow._Point - currentLevelRow._Point;
                        // During the Maris tutorial the gain is capped to stay 10 points short of
                        // leveling. For example, with a current level at 100, the next at 150 and
                        // a saved total of 120, the difference is 20 and 50 are needed; a gain of
                        // 40 becomes 50-20-10=20.
                        if (levelUpNeedDifference <= pointDifference + addPoints && TutorialManager.CurrentScene == TutorialScene.Maris)
                        {
                            addPoints = levelUpNeedDifference - pointDifference - 10;
                        }
                    }
                    _homeHeader.ScenarioPointMaterUpdate (addPoints);
					break;
				case 1:
					// Track 1 is the End animation. In the Maris tutorial it highlights the Item
					// menu and advances the tutorial once the dialog finishes showing.
					if (TutorialManager.CurrentScene == TutorialScene.Maris) {
						UIManager.ResetPickupUI ();
						UIManager.PickupUI (HomeMenu.FindHomeMemu (HomeMenu.Type.Item).gameObject, true, false, Position.Bottom);
						var tutorialMarisDialog = DefaultDialog.Create (DialogStyle.OK, "マリスのお手伝い\n<size=44>マリスにお手伝いして欲しい時は\n今度からここをタップしてみよう！\n（アイテムが必要です）</size>");
						tutorialMarisDialog.OnShowFinishComplete = NextGameTutorial;
						tutorialMarisDialog.SetButtonYes ("閉じる");
						tutorialMarisDialog.Show ();
					}
					_spineCameraOver.gameObject.SetActive (false);
					_marisHelpAnimation.gameObject.SetActive (false);
					// The handler is unregistered and the tracks are cleared, so the next cut-in
					// starts clean with a single registration.
					state.Complete -= MarisHelpAnimationComplete;
					state.ClearTracks ();
					break;
			}
		}

		#endregion
	}
}
