/*
 * Drives the home-screen header, showing the maid title and level, friend ticket and dia counts,
 * and a meter of scenario points toward the next scenario level. Added points collect in
 * GameManager.SurplusScenarioPoint, and AnimationMeter animates the meter for about a second
 * before a callback saves them. When the gap to the next level is closed, the level is raised, UI
 * input is switched off and the level-up effect plays. iTween then calls FinishLevelUpAnimation,
 * which feeds any leftover surplus back into the meter and loads the scenario scene one second
 * later. Awake must run before any meter update, because it builds the list those updates search.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Google2u;
using JALRERA.Manager;
using JALRERA.Utility;

namespace JALRERA.TorveLix
{
	public class HomeHeader : MonoBehaviour
	{
		[SerializeField] private UnityEngine.UI.Text _txtMaidTitle;
		[SerializeField] private UnityEngine.UI.Text _txtMaidLevel;
		[SerializeField] private UnityEngine.UI.Image _materScenarioPoint;
		[SerializeField] private UnityEngine.UI.Text _txtScenarioLevel;
		[SerializeField] private UnityEngine.UI.Text _txtTicketCount;
		[SerializeField] private UnityEngine.UI.Text _txtDiaCount;
		[Header("レベルアップ")]
		[SerializeField] private GameObject _levelUpAnimationParent;
		[SerializeField] private UnityEngine.UI.Text _txtLevelUpMessage;
		[SerializeField] private Spine.Unity.SkeletonAnimation _kiraAnimation;
		public Action ScenarioLevelUp;
		private ScenarioLevelsRow _currentLevelRow;
		private ScenarioLevelsRow _nextLevelRow;
		private List<ScenarioLevelsRow> _enableScenarios;
		private void Awake()
		{
			// Rows whose _ScenariolID is 22 are dropped, so the meter never uses that ID as a
			// current or next level.
			_enableScenarios = ScenarioLevels.Instance.Rows.FindAll(row => row._ScenariolID != 22);
		}
		public void StatusUpdate()
		{
			ScenarioPointMaterUpdate();
			MaidLevelMaterUpdate();
			_txtTicketCount.text = $"{GameManager.SaveData.FriendTickets.Numbers()} 枚";
			_txtDiaCount.text = $"{GameManager.SaveData.Dia.Numbers()} 個";
		}
		/// <summary>
		/// A scenarioPoint of 0 only redraws the meter. Any other value is added to the surplus and
		/// animated, and may trigger a level-up.
		/// </summary>
		public void ScenarioPointMaterUpdate(int scenarioPoint = 0)
		{
			// The saved ScenarioLevel must match a row in _enableScenarios, because the next line
			// reads _currentLevelRow without a null check.
			_currentLevelRow = _enableScenarios.Find(row => row._ScenariolID == GameManager.SaveData.ScenarioLevel);
			_nextLevelRow = _enableScenarios.Find(row => row._ScenariolID == _currentLevelRow._ScenariolID + 1);
			if (_nextLevelRow != null)
			{
				// Both values are measured from the current level's threshold. With thresholds of
				// 100 and 250 and 160 saved points, currentPoint is 60 and nextPoint is 150, so
				// the fill is 0.4 and the text shows 90pt.
				var currentPoint = GameManager.SaveData.ScenarioPoint - _currentLevelRow._Point;
				var nextPoint = _nextLevelRow._Point - _currentLevelRow._Point;
				if (scenarioPoint == 0)
				{
					_materScenarioPoint.fillAmount = (float) currentPoint / nextPoint;
					_txtScenarioLevel.text = $"{((float) nextPoint - currentPoint).Numbers()}pt";
                }
				else
				{
					// The surplus builds up across calls, including calls made while an earlier
					// meter animation is still running.
					GameManager.SurplusScenarioPoint += scenarioPoint;
					// With currentPoint 60, nextPoint 150 and a surplus of 120, 150 <= 180 holds,
					// so addPoint is 90 and 30 stays in the surplus for FinishLevelUpAnimation.
					if (nextPoint <= currentPoint + GameManager.SurplusScenarioPoint)
					{
						UIManager.EventSystemEnable = false;
						var addPoint = nextPoint - currentPoint;
						GameManager.SurplusScenarioPoint -= addPoint;
						StartCoroutine(AnimationMeter(currentPoint, nextPoint, addPoint, ()=>
						{
							// Points are saved before the level is raised, and the meter is then
							// redrawn against the new level before the effect plays.
							GameManager.SaveData.AddScenarioPoint(addPoint);
							GameManager.SaveData.ScenarioLevelUp(ScenarioLevels.Instance.CurrentScenarioLevelsRow()._ScenariolID);
							JALRERA.Utility.IGAWorksManager.Retention($"scenario-levelup-{ScenarioLevels.Instance.CurrentScenarioLevelsRow()._ScenariolID}");
							ScenarioPointMaterUpdate();
							PlayLevelUpAnimation();
						}));
					}
					else
					{
						// The whole surplus fits below the threshold, so all of it is animated,
						// then saved and cleared.
						StartCoroutine(AnimationMeter(currentPoint, nextPoint, GameManager.SurplusScenarioPoint, () =>
						{
							GameManager.SaveData.AddScenarioPoint(GameManager.SurplusScenarioPoint);
							GameManager.SurplusScenarioPoint = 0;
						}));
					}
				}
			}
			else
			{
				_materScenarioPoint.fillAmount = 1.0f;
				_txtScenarioLevel.text = "MAX!!";
				GameManager.SurplusScenarioPoint = 0;
			}
		}
		/// <summary>
		/// timeCount rises by frame time until it reaches 1, so the animation lasts about one
		/// second. Over that time the fill moves from currentPoint/nextPoint toward
		/// (currentPoint+addPoint)/nextPoint while the text counts down. With 60, 150 and 90, at
		/// timeCount 0.5 the text shows 45pt and the fill is 0.7.
		/// </summary>
		private IEnumerator AnimationMeter(int currentPoint, int nextPoint, int addPoint, Action onCompletion = null)
		{
			float finishPoint = currentPoint + addPoint;
			var timeCount = 0.0f;
			while (timeCount < 1.0f)
			{
				timeCount +=  Time.deltaTime;
				var updatePoint = nextPoint -currentPoint - addPoint * timeCount;
				_txtScenarioLevel.text = $"{updatePoint.Numbers()}pt";
				var percent = (currentPoint + (addPoint * timeCount))/ nextPoint;
				_materScenarioPoint.fillAmount =  percent;
				yield return null;
			}
			// timeCount can pass 1 on the last frame, so the final text is reset from the exact
			// finishPoint.
			_txtScenarioLevel.text = $"{(nextPoint - finishPoint).Numbers()}pt";
			yield return new WaitForEndOfFrame();
			onCompletion?.Invoke();
		}
		private void MaidLevelMaterUpdate()
		{
			var current = Levels.Instance.CurrentLevelsRow();
			_txtMaidTitle.text = current._Title;
			_txtMaidLevel.text = current._LevelID.ToString("D");
		}
		/// <summary>
		/// Raises ScenarioLevelUp and shows the sparkle loop. The message then scales from zero to
		/// full size after a 1s delay over 2s. iTween finds FinishLevelUpAnimation by its string
		/// name on this gameObject, so renaming that method stops the sequence.
		/// </summary>
		private void PlayLevelUpAnimation()
		{
			SoundManager.PlaySE("charm_up");
			ScenarioLevelUp?.Invoke();
			_levelUpAnimationParent.SetActive(true);
			_kiraAnimation.gameObject.SetActive(true);
			_kiraAnimation.state.SetAnimation(0, "kira", true);
			_txtLevelUpMessage.gameObject.SetActive(true);
			_txtLevelUpMessage.transform.localScale = Vector3.zero;
			iTween.ScaleTo(_txtLevelUpMessage.gameObject, iTween.Hash("scale", Vector3.one, "delay", 1.0f, "time", 2.0f, "easetype", iTween.EaseType.easeOutElastic, "oncomplete", "FinishLevelUpAnimation", "oncompletetarget", gameObject));
		}
		private void FinishLevelUpAnimation()
		{
			_txtLevelUpMessage.gameObject.SetActive(false);
			_levelUpAnimationParent.SetActive(false);
			_kiraAnimation.gameObject.SetActive(false);
			// IsOverNextLevel also reloads _currentLevelRow for the scene load below. Leftover
			// surplus is replayed through the meter only when it cannot close the next gap.
			if (!IsOverNextLevel())
			{
				var surplus = GameManager.SurplusScenarioPoint;
				GameManager.SurplusScenarioPoint = 0;
				ScenarioPointMaterUpdate(surplus);
			}
			SystemManager.CallWaitForSeconds(1.0f,()=> 
			{
				if (TutorialManager.CurrentScene == TutorialScene.Home)
				{
					TutorialManager.Next();
				}
				GameManager.LoadScenarioScene(_currentLevelRow);
			});
		}
		/// <summary>
		/// Looks up the rows in the full Rows list and overwrites both cached rows. Returns true
		/// when the saved points plus the surplus reach the next threshold.
		/// </summary>
		private bool IsOverNextLevel()
		{
			_currentLevelRow = ScenarioLevels.Instance.Rows.Find(row => row._ScenariolID == GameManager.SaveData.ScenarioLevel);
			_nextLevelRow = ScenarioLevels.Instance.Rows.Find(row => row._ScenariolID == _currentLevelRow._ScenariolID + 1);
			if (_nextLevelRow != null)
			{
				var currentPoint = GameManager.SaveData.ScenarioPoint - _currentLevelRow._Point;
				var nextPoint = _nextLevelRow._Point - _currentLevelRow._Point;
				if (nextPoint <= currentPoint + GameManager.SurplusScenarioPoint)
				{
					return true;
				}
			}
			return false;
		}
	}
}
