/*
 * Shows one text ad from the TextADs table, stepping through the rows for the current OS with the
 * stored TextAD.Index so that each Show picks the next ad. Tapping the ad opens its URL, the
 * checkbox toggles TextAD.CanShow, and the panel destroys itself once its close tween finishes.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Google2u;
using JALRERA.Utility;

namespace JALRERA.UI
{
	/// <summary>
	/// Text ad panel.
	/// </summary>
	public class TextADPanel : TweenAnimeObject
	{
		[SerializeField] Text _txtValue;
		[SerializeField] Image _imgCheckbox;
		[SerializeField] Text _txtCheckbox;
		bool _isOnCheck;

		readonly Color ColorOn = Color.black;
		readonly Color ColorOff = Color.gray;
		string url;

		public void Show(Transform parent, Action onShowComplete = null , Action onCloseComplete = null){
			Show(onShowComplete,onCloseComplete);
			SetParent(parent);

			rectTransform.sizeDelta = Vector2.zero;

			// Only ads for the current OS count; an index stored from a longer list starts again
			// at the first.
			var rows = TextADs.Instance.Rows.FindAll((TextADsRow row)=>{ return row._OS == Platform.OS; });
			if (TextAD.Index >= rows.Count) TextAD.Index = 0;
			TextADsRow current = rows[TextAD.Index];
			_txtValue.text  = current._Value;
			url = current._URL;

			// Wraps around: with 3 rows and Index 2, the third ad is shown and 0 is stored for the
			// next time.
			TextAD.Index = TextAD.Index < rows.Count-1 ? TextAD.Index + 1 : 0;
		}

		void ShowComplete () {
		}

		public void OnClickCheckBox()
		{
			_isOnCheck = !_isOnCheck;

			JALRERA.Manager.SoundManager.PlaySE(_isOnCheck ? "system_ok" : "system_cancel");

			_txtCheckbox.color = _isOnCheck ? ColorOn : ColorOff;
			_imgCheckbox.color = _isOnCheck ? ColorOn : ColorOff;

			// Checking the box stores today's date so CanShow stays false for the rest of the day;
			// unchecking it deletes the key.
			TextAD.CanShow = _isOnCheck;
		}

		public void OnClickShowAD()
		{
			JALRERA.Manager.SoundManager.PlaySE("system_ok");
			Application.OpenURL(url);
		}

		protected override void CloseComplete()
		{
			base.CloseComplete();

			Destroy(gameObject);
		}
	}
}
