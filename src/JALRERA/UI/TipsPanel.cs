using System;
using UnityEngine;
using UnityEngine.UI;
using Google2u;

namespace JALRERA.UI
{
	/// <summary>
	/// Tips panel.
	/// </summary>
	public class TipsPanel : TweenAnimeObject
	{
		[SerializeField] Text _txtValue;
		[SerializeField] Image _imgCheckbox;
		[SerializeField] Text _txtCheckbox;
		bool _isOnCheck;

		readonly Color ColorOn = Color.black;
		readonly Color ColorOff = Color.gray;

		public void Show(Transform parent, Action onShowComplete = null, Action onComplete = null)
		{
			Show(onShowComplete, onComplete);
			SetParent(parent);

			rectTransform.sizeDelta = Vector2.zero;

			var rows = Tips.Instance.Rows;
			_txtValue.text = rows[Tip.Index]._Value;

			// Steps to the next tip, wrapping to 0 after the last.
			Tip.Index = Tip.Index < rows.Count - 1 ? Tip.Index + 1 : 0;
		}

		public void OnClickCheckBox()
		{
			_isOnCheck = !_isOnCheck;

			JALRERA.Manager.SoundManager.PlaySE(_isOnCheck ? "system_ok" : "system_cancel");

			_txtCheckbox.color = _isOnCheck ? ColorOn : ColorOff;
			_imgCheckbox.color = _isOnCheck ? ColorOn : ColorOff;

			// Ticking the box hides tips for the rest of today; unticking clears it.
			Tip.CanShow = _isOnCheck;
		}

		protected override void CloseComplete()
		{
			base.CloseComplete();

			// A new panel is made for each showing.
			Destroy(gameObject);
		}
	}
}
