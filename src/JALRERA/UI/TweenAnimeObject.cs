/*
 * A panel that opens by scaling up from zero and closes by scaling down to zero. iTween calls
 * ShowTweenComplete and CloseComplete by name on this object when each tween ends. Show activates
 * the object before its tween, and CloseComplete deactivates it after the close tween.
 */
using System;
using UnityEngine;

namespace JALRERA.UI
{
	/// <summary>
	/// 拡大して開き、縮小して閉じるパネル.
	/// </summary>
	public class TweenAnimeObject : ContentChildren
	{
		protected Action _onShowComplete;
		protected Action _onCloseComplete;

		Action _onClose;

		/// <summary>
		/// 開いているか.
		/// </summary>
		public bool IsShown { get; private set; }

		public void Show(Action onShowComplete = null, Action onCloseComplete = null)
		{
			// A null argument keeps the callback from an earlier Show, so callbacks carry over
			// from one opening to the next.
			if (onShowComplete != null) _onShowComplete = onShowComplete;
			if (onCloseComplete != null) _onCloseComplete = onCloseComplete;

			IsShown = true;
			gameObject.SetActive(true);

			transform.localScale = Vector3.zero;
			iTween.ScaleTo(gameObject, iTween.Hash(
				"scale", Vector3.one,
				"time", .5f,
				"easetype", iTween.EaseType.easeOutBack,
				"oncomplete", "ShowTweenComplete",
				"oncompletetarget", gameObject
			));
		}

		public void Close(Action onComplete = null)
		{
			_onClose = onComplete;

			// Set before the tween starts, so IsShown is already false while the panel is still
			// shrinking.
			IsShown = false;

			iTween.ScaleTo(gameObject, iTween.Hash(
				"scale", Vector3.zero,
				"time", .4f,
				"easetype", iTween.EaseType.easeInQuint,
				"oncomplete", "CloseComplete",
				"oncompletetarget", gameObject
			));
		}

		/// <summary>
		/// 閉じるボタン.
		/// </summary>
		public void OnClickClose()
		{
			Close();
		}

		/// <summary>
		/// 開き終わった.
		/// </summary>
		protected void ShowTweenComplete()
		{
			if (_onShowComplete != null) _onShowComplete();
		}

		/// <summary>
		/// 閉じ終わった.
		/// </summary>
		protected virtual void CloseComplete()
		{
			gameObject.SetActive(false);

			// A callback passed to Close takes priority over the one kept from Show. It is cleared
			// so that it runs only once; if neither is set, nothing is called.
			Action onClose = _onClose != null ? _onClose : _onCloseComplete;
			_onClose = null;
			if (onClose != null) onClose();
		}
	}
}
