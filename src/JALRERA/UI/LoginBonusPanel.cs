/*
 * Slides in a login bonus calendar. Show fills each row with its day, its bonus type from a fixed
 * weekly list, and whether that day was already received or is today. It then animates today's
 * row, reports today's bonus through onProvide, and enables the close button after one second.
 * Tapping close plays a sound and slides the contents back out, and the callback given to Show
 * runs when that tween ends.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Google2u;

namespace JALRERA.UI
{
	/// <summary>
	/// ログインボーナス
	/// </summary>
	public class LoginBonusPanel : ContentChildren
	{
		[SerializeField] RectTransform contentsArea;

		[SerializeField] Button btnClose;
		[SerializeField] List<LoginBonusRow> listBonusRows;

		/// <summary>
		/// Bonus per day, with index 0 as day 1: helpers and walking tickets alternate, and day 7
		/// gives a diamond.
		/// </summary>
		private List<LoginBonusType> loginBonusTypes = new List<LoginBonusType>()
		{
			LoginBonusType.MarisHelp,
			LoginBonusType.WalkingTicket,
			LoginBonusType.MarisHelp,
			LoginBonusType.WalkingTicket,
			LoginBonusType.MarisHelp,
			LoginBonusType.WalkingTicket,
			LoginBonusType.Diamond,
		};

		System.Action OnCompletion;

		/// <summary>
		/// Show the specified parent and currentLoginDay.
		/// </summary>
		/// <param name="parent">Parent.</param>
		/// <param name="currentLoginDay">Current login day.</param>
		/// <param name="onCompletion">On completion.</param>
		public void Show(Transform parent,int currentLoginDay,Action<LoginBonusType> onProvide,Action onCompletion)
		{
			OnCompletion = onCompletion;
			SetParent(parent);

			rectTransform.sizeDelta = Vector2.zero;

			contentsArea.localPosition = new Vector2(0,2000);
			iTween.MoveTo(contentsArea.gameObject,iTween.Hash("y",100f,"islocal",true,"time",1f, "easeType",iTween.EaseType.easeOutCubic));

			listBonusRows.ForEach((LoginBonusRow row)=>{
				int index = listBonusRows.IndexOf(row);
				int day = index+1;
				// For currentLoginDay 3, days 1 and 2 are marked as received, day 3 is current,
				// and days 4 onward are neither.
				listBonusRows[index].Data = new LoginBonusData(){
					Day = day, 
					IsGet = currentLoginDay > day, 
					IsCurrent = currentLoginDay == day,
					Type = loginBonusTypes[index]
				};
			});

			LoginBonusRow current = listBonusRows.Find((row)=>{ return row.Data.IsCurrent; });
			current.PlayGetAnimation(()=>{ });
			// currentLoginDay has to match one row's day; for day 3, onProvide receives
			// loginBonusTypes[2], which is MarisHelp.
			if (onProvide != null) onProvide(loginBonusTypes[currentLoginDay-1]);

			JALRERA.Manager.SystemManager.CallWaitForSeconds(1f,CloseStandBy);
		}

		/// <summary>
		/// Raises the click close event.
		/// </summary>
		public void OnClickClose()
		{
			// Disabling the button stops further taps while the contents slide out.
			btnClose.enabled = false;
			btnClose.onClick = null;
			CloseAnimation();
			JALRERA.Manager.SoundManager.PlaySE("system_cancel");
		}

		/// <summary>
		/// Closes the stand by.
		/// </summary>
		private void CloseStandBy()
		{
			btnClose.enabled = true;
		}

		/// <summary>
		/// Closes the animation.
		/// </summary>
		private void CloseAnimation()
		{
			iTween.MoveTo(contentsArea.gameObject,iTween.Hash("y",2000f,"islocal",true,"time",1f,"oncomplete", "OnCompleteCloseAnimation", "oncompletetarget",this.gameObject, "easeType",iTween.EaseType.easeOutCubic));
		}

		/// <summary>
		/// Raises the complete close animation event.
		/// </summary>
		private void OnCompleteCloseAnimation()
		{
			if (OnCompletion != null) OnCompletion();
		}
	}	


}
