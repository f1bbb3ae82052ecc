/*
 * One answer button in a quiz. SetSelection stores its text, ID and whether it is correct.
 * PlayAnimation slides the button in from local x 1500 and enables it when the slide ends;
 * PlayReverseAnimation slides it back out. A click fires SelectedQuizSelection at once and
 * triggers the OK or NG animation with a sound. Half a second later it reports the ID through
 * _selectedQuizSelectionItem.
 */
namespace JALRERA.TorveLix {
	using UnityEngine;
	using UnityEngine.UI;
	using JALRERA.Manager;
	using JALRERA.UI;
	using System;

	public class QuizSelectionItem : ContentChildren {

		//-------------------------------------.

		// Serialize.
		[SerializeField] GameObject _animateContents = null;
		[SerializeField] Text _txtSelectoin = null;
		[SerializeField] Animator _animateAnswer = null;
		/// <summary>
		/// Fetched in Awake. Disabling this component blocks clicks while the contents slide.
		/// </summary>
		Button _btnSelection = null;

		//-------------------------------------.

		int _selectionID = 0;
		/// <summary>
		/// [prop] 回答のID.
		/// </summary>
		public int SelectionID { get { return this._selectionID; } }
		public Action SelectedQuizSelection;

		Action<int> _selectedQuizSelectionItem;
		/// <summary>
		/// [prop] 選択されたボタンのIDをセット.
		/// ※選択後に遅延処理を行うため、外部クラスからの参照が正常にトリガーしません.
		/// </summary>
		public Action<int> SelectedQuizSelectionItem {
			set { this._selectedQuizSelectionItem = value; }
		}

		//-------------------------------------.

		/// <summary>
		/// Awake.
		/// </summary>
		protected override void Awake() {
			base.Awake();

			this._btnSelection = this._animateContents.GetComponent<Button>();
			this._btnSelection.enabled = false;

			// Clears any pending triggers, so a stale OK or NG does not play when the item first
			// appears.
			this._animateAnswer.ResetTrigger("Normal");
			this._animateAnswer.ResetTrigger("OK");
			this._animateAnswer.ResetTrigger("NG");
		}

		//-------------------------------------.

		bool _isTrues = false;

		/// <summary>
		/// 選択肢をセットアップ.
		/// </summary>
		/// <param name="text">表示テキスト.</param>
		/// <param name="selectionID">このボタンの固有ID.</param>
		/// <param name="isTrues">正誤判定.</param>
		public void SetSelection(string text, int selectionID, bool isTrues = false) {
			this._txtSelectoin.text = text;
			this._selectionID = selectionID;
			// Chooses the OK or NG trigger and sound on click. It is false when the argument is
			// omitted.
			this._isTrues = isTrues;
		}

		//-------------------------------------.
		#region UI event.
		/// <summary>
		/// ボタンクリック.
		/// </summary>
		public void OnClickSelection() {
			this._btnSelection.enabled = true;

			if (this.SelectedQuizSelection != null) {
				this.SelectedQuizSelection();
			}

			// アンサーアニメション.
			this._animateAnswer.SetTrigger(this._isTrues ? "OK" : "NG");
			SoundManager.PlaySE(this._isTrues ? "quiz_correct" : "quiz_wrong");

			// 0.5秒後に実行.
			SystemManager.CallWaitForSeconds(0.5f, () => {
				// The 0.5-second delay lets the answer animation and sound play before the chosen
				// ID is reported.
				if (this._selectedQuizSelectionItem != null) {
					this._selectedQuizSelectionItem(this._selectionID);
				}
			});
		}

		//-------------------------------------.
		public void PlayAnimation(float delay = 0.2f) {
			this._btnSelection.enabled = false;

			// MoveFrom starts the contents at local x 1500 and eases them back to their current
			// place after delay seconds. AnimateComplete then re-enables the button.
			iTween.MoveFrom(this._animateContents, iTween.Hash(
				"x", 1500.0f,
				"islocal", true,
				"time", 0.5f,
				"delay", delay,
				"easetype", iTween.EaseType.easeOutBack,
				"oncomplete", "AnimateComplete",
				"oncompletetarget", this.gameObject
			));
		}
		public void PlayReverseAnimation(float delay = 0.2f) {
			this._btnSelection.enabled = false;

			// Slides the contents out to local x 1500 with no completion callback, so the button
			// stays disabled afterwards.
			iTween.MoveTo(this._animateContents, iTween.Hash(
				"x", 1500.0f,
				"islocal", true,
				"time", 0.5f,
				"delay", delay,
				"easetype", iTween.EaseType.easeInBack
			));
		}
		void AnimateComplete() {
			this._btnSelection.enabled = true;
		}
		#endregion
	}
}
