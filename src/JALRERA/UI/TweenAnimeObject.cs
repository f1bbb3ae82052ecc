using System;
using UnityEngine;

namespace JALRERA.UI
{
	/// <summary>
	/// 拡大して開き、縮小して閉じるパネル.
	/// Show activates the object and scales it in, then calls _onShowComplete; Close scales it out,
	/// then CloseComplete deactivates it and calls the callback given to Close, or else
	/// _onCloseComplete. A null argument to Show keeps the stored callback.
	/// </summary>
	public class TweenAnimeObject : ContentChildren
	{
		protected Action _onShowComplete;
		protected Action _onCloseComplete;

		Action _onClose;

		/// <summary>
		/// 開いているか (from Show until Close).
		/// </summary>
		public bool IsShown { get; private set; }

		public void Show(Action onShowComplete = null, Action onCloseComplete = null)
		{
			if (onShowComplete != null) _onShowComplete = onShowComplete;
			if (onCloseComplete != null) _onCloseComplete = onCloseComplete;

			IsShown = true;
			gameObject.SetActive(true);
			StopTween();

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

			IsShown = false;
			StopTween();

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
		/// 開き終わった (the tween's oncomplete).
		/// </summary>
		protected void ShowTweenComplete()
		{
			if (_onShowComplete != null) _onShowComplete();
		}

		/// <summary>
		/// 閉じ終わった (the tween's oncomplete).
		/// </summary>
		protected virtual void CloseComplete()
		{
			gameObject.SetActive(false);

			Action onClose = _onClose != null ? _onClose : _onCloseComplete;
			_onClose = null;
			if (onClose != null) onClose();
		}

		/// <summary>
		/// Stops a tween still running, so an open and a close never run together.
		/// </summary>
		void StopTween()
		{
			foreach (iTween tween in GetComponents<iTween>())
			{
				tween.enabled = false;
			}
		}
	}
}
