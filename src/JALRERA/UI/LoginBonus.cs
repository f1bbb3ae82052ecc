using System;
using UnityEngine;
using UnityEngine.UI;
using Google2u;
using JALRERA.TorveLix;

namespace JALRERA.UI
{
	/// <summary>
	/// ログインボーナスのデータ
	/// </summary>
	public class LoginBonusData
	{
		/// <summary>
		/// 表示する日付
		/// </summary>
		/// <value>The day.</value>
		public int Day{ get; set;}
		/// <summary>
		/// 受け取っているかどうか
		/// </summary>
		/// <value><c>true</c> if this instance is get; otherwise, <c>false</c>.</value>
		public bool IsGet{ get; set;}
		/// <summary>
		/// 本日分のボーナスかどうか
		/// </summary>
		/// <value><c>true</c> if this instance is current; otherwise, <c>false</c>.</value>
		public bool IsCurrent{ get; set;}

		public LoginBonusType Type{ get; set;}
	}

	/// <summary>
	/// The non-diamond values name rows in Items by their enum name, so renaming a member breaks
	/// the lookup below.
	/// </summary>
	public enum LoginBonusType
	{
		MarisHelp = 100005,
		Diamond = 0,
		WalkingTicket = 100008,
	}

	public class LoginBonusRow : MonoBehaviour
	{
		[SerializeField] Image imgItem;
		[SerializeField] Text txtDay,txtBonusType,txtGet;

		public LoginBonusData Data{
			get{ return data;}
			set{ 
				data = value;
				// Setting Data refreshes every label and starts loading the item sprite; the
				// sprite callback checks the image still exists because loading may finish after
				// the row is destroyed.
				txtDay.text = string.Format("{0} 日目",Data.Day);
				switch (Data.Type) {
					case LoginBonusType.Diamond:
						var d = Dias.Instance.GetRow(Dias.rowIds.ID_1);
						d.LoadSprite(sprite=>{ if (imgItem != null) imgItem.sprite = sprite; });
						txtBonusType.text = "ダイヤ\n×1";
						break;
					default:
						// "G" format gives the member name, e.g. MarisHelp, used as the Items row
						// id.
						ItemsRow row = Items.Instance.GetRow(Data.Type.ToString("G"));
						row.LoadSprite(sprite=>{ if (imgItem != null) imgItem.sprite = sprite; });
						txtBonusType.text = row._Name + "\n×1";
						break;		
				}
					
				txtGet.text = "Get";
				// The Get mark is shown only for past days; the current day shows it through
				// PlayGetAnimation.
				txtGet.gameObject.SetActive(Data.IsGet);
			}
		}

		private LoginBonusData data;

		System.Action OnComplete;

		/// <summary>
		/// Plays the get animation.
		/// </summary>
		/// <param name="onComplete">On complete.</param>
		public void PlayGetAnimation(Action onComplete)
		{
			// Rows that are not today do nothing and never call onComplete.
			if (Data.IsCurrent){
				OnComplete = onComplete;
				txtGet.gameObject.SetActive(true);
				txtGet.transform.localScale = Vector3.zero;
				// After a one-second delay the mark jumps to triple size on start and then shrinks
				// to normal with an elastic ease.
				iTween.ScaleTo(
					txtGet.gameObject,
					iTween.Hash("scale",Vector3.one,"islocal",true,"delay",1f,"time",1f,"onstart","OnStartAnimation","onstarttarget",this.gameObject,"oncomplete","OnCompleteAnimation","oncompletetarget",this.gameObject, "easeType",iTween.EaseType.easeOutElastic)
				);
			}
		}

		#region アニメーションイベント

		/// <summary>
		/// Raises the start animation event.
		/// </summary>
		void OnStartAnimation(){
			txtGet.transform.localScale = Vector3.one*3;
		}

		/// <summary>
		/// Raises the complete animation event.
		/// </summary>
		void OnCompleteAnimation(){
			txtGet.transform.localScale = Vector3.one;
			if (OnComplete != null) OnComplete();
		}

		#endregion
	}
}
