using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace JALRERA.UI
{
	/// <summary>
	/// Default dialog.
	/// </summary>
	public class DefaultDialog : ContentChildren
	{

		#region Exported
		[HeaderAttribute("Commons")]
		/// <summary>
		/// The dialog style.
		/// </summary>
		[SerializeField] private DialogStyle dialogStyle;
		/// <summary>
		/// The image background.
		/// </summary>
		[SerializeField] private UnityEngine.UI.Image imgBackground;
		/// <summary>
		/// The dialog frame.
		/// </summary>
		[SerializeField] private GameObject dialogFrame;
		/// <summary>
		/// The title.
		/// </summary>
		[SerializeField] private Text txtTitle;

		[HeaderAttribute("Contents")]
		/// <summary>
		/// The rt key values parent.
		/// </summary>
		[SerializeField] private RectTransform rtKeyValuesParent;
		/// <summary>
		/// The progress bar.
		/// </summary>
		[SerializeField] private ProgressBar progressBar;
		/// <summary>
		/// The character contents.
		/// </summary>
		[SerializeField] private GameObject characterContents;

		/// <summary>
		/// The share items.
		/// </summary>
		[SerializeField] private ShareItems shareItems;
		
		[HeaderAttribute("Type: Buttons")]
		/// <summary>
		/// The yes no button.
		/// </summary>
		[SerializeField] private GameObject YesNoButton;
		/// <summary>
		/// The button yes.
		/// </summary>
		[SerializeField] private Button btnYes;
		/// <summary>
		/// The text yes.
		/// </summary>
		[SerializeField] private Text txtYes;
		/// <summary>
		/// The button no.
		/// </summary>
		[SerializeField] private Button btnNo;
		/// <summary>
		/// The text no.
		/// </summary>
		[SerializeField] private Text txtNo;

		[HeaderAttribute("Type: Event")]
		/// <summary>
		/// The button event.
		/// </summary>
		[SerializeField] private Button btnEvents;
		#endregion
		/// <summary>
		/// The share completion.
		/// </summary>
		/// <value>The share completion.</value>
		public System.Action<bool,ShareType> ShareCompletion {
			// Assigning wraps the given callback so the dialog dismisses itself after it runs;
			// reading returns the wrapper, not the callback that was assigned.
			get { return shareItems.ShareCompletion; }
			set { 
				shareItems.ShareCompletion = (isSucceeded,type)=>{ 
					value(isSucceeded,type);
					Dismiss();
				};
			}
		}

		/// <summary>
		/// Create the specified style and title.
		/// </summary>
		/// <param name="style">Style.</param>
		/// <param name="title">Title.</param>
		public static DefaultDialog Create(DialogStyle style = DialogStyle.YesNo,string title = ""){
			// Title and style are applied right after instantiation, so the prefab's own text and
			// button states are overwritten before the caller can customise them.
			GameObject dialog = GameObject.Instantiate(JALRERA.Manager.UIManager.DialogPrefab);
			DefaultDialog d = dialog.GetComponent<DefaultDialog>();
			d.SetTitle(title);
			d.SetStyle(style);
			return d;		
		}

		/// <summary>
		/// Sets the title.
		/// </summary>
		/// <param name="title">Title.</param>
		public void SetTitle(string title){
			txtTitle.text = title;
		}

		/// <summary>
		/// Sets the style.
		/// </summary>
		/// <param name="style">Style.</param>
		public void SetStyle(DialogStyle style){
			// Every style first shows the yes/no row and adds the sound listeners; the switch then
			// hides parts. Calling this twice stacks a second set of sound listeners.
			dialogStyle = style;
			YesNoButton.SetActive(true);
			txtYes.text = "はい";
			btnYes.onClick.AddListener(()=>{
				Manager.SoundManager.PlaySE("system_ok");
			});
			txtNo.text = "いいえ";
			btnNo.onClick.AddListener(()=>{
				Manager.SoundManager.PlaySE("system_cancel");
			});
			
			switch (dialogStyle) {
				case DialogStyle.YesNo:
					break;
				case DialogStyle.OK:
					btnNo.gameObject.SetActive(false);
					break;
				// Progress hides the whole button row, so a progress dialog can only be closed by
				// code calling Dismiss.
				case DialogStyle.Progress:
					progressBar.gameObject.SetActive(true);
					YesNoButton.SetActive(false);
					break;
				case DialogStyle.Share:
					btnNo.gameObject.SetActive(false);
					shareItems.gameObject.SetActive(true);
					// Starts the share image download here, so the texture may still be null if a
					// share button is pressed before it arrives.
					shareItems.ShareText = Utility.AppData.SHARE_MESSAGE;
					shareItems.ShareTextureURL = Utility.AppData.URL_IMAGE_ICON;
					txtYes.text = "閉じる";
					break;
				case DialogStyle.Events:
					btnEvents.gameObject.SetActive(true);
					btnEvents.onClick.AddListener(()=>{
						Manager.SoundManager.PlaySE("system_ok");
					});
					break;
				case DialogStyle.MessageOnly:
					YesNoButton.SetActive(false);
					break;
				default:
					break;
			}
		}

		/// <summary>
		/// 表示キャラ画像
		/// </summary>
		/// <param name="isShown">If set to <c>true</c> is shown.</param>
		public void ShowCharacter(bool isShown = true){
			characterContents.SetActive(isShown);
		}

		/// <summary>
		/// Sets the progress.
		/// </summary>
		/// <param name="progress">Progress.</param>
		public void SetProgress(float progress){
			// Values sent while the bar is inactive (any style but Progress) are dropped, not
			// stored.
			if (progressBar.isActiveAndEnabled) {
				progressBar.Progress = progress;
			}
		}

		/// <summary>
		/// Sets the key values.
		/// </summary>
		/// <param name="keyValues">Key values.</param>
		/// <param name="keyStar">If set to <c>true</c> is star key.</param>
		public void SetKeyValues(Dictionary<string,string> keyValues, int width = 800, bool keyStar = false){

			// 項目が登録されているときのみ、表示
			if (rtKeyValuesParent.childCount == 0) rtKeyValuesParent.gameObject.SetActive(true);

			// Rows are appended, never cleared, so calling this twice shows both sets.
			foreach (var keyValue in keyValues) {
				DialogKeyValueText d = DialogKeyValueText.Create(
					keyValue.Key,keyValue.Value, width,keyStar);	

				d.SetParent(rtKeyValuesParent.transform);
			}
		}
		/// <summary>
		/// Sets the button yes.
		/// </summary>
		/// <param name="text">Text.</param>
		/// <param name="click">Click.</param>
		public void SetButtonYes(string text = "",Action click = null){
			// An empty string keeps the current label; listeners are added alongside the sound
			// listener, not in its place.
			if (text != string.Empty) txtYes.text = text;

			if (click != null)
				btnYes.onClick.AddListener(()=>{ if (click != null) click(); });
		}
			
		/// <summary>
		/// Sets the button no.
		/// </summary>
		/// <param name="text">Text.</param>
		/// <param name="click">Click.</param>
		public void SetButtonNo(string text = "",Action click = null){
			if (text != string.Empty) txtNo.text = text;

			if (click != null)
				btnNo.onClick.AddListener(()=>{ if (click != null) click(); });
		}

		/// <summary>
		/// Sets the button event.
		/// </summary>
		/// <param name="text">Text.</param>
		/// <param name="click">Click.</param>
		public void SetButtonEvent(string text = "",Action click = null){
			if (text != string.Empty)
				btnEvents.GetComponentInChildren<Text>().text = text;

			if (click != null)
				btnEvents.onClick.AddListener(()=>{ if (click != null) click(); });
		}

		/// <summary>
		/// Show this dialog.
		/// </summary>
		public void Show(){
			// Set before the scale-in so Dismiss works even while the opening tween is still
			// running.
			isFinishShown = true;

			JALRERA.Manager.UIManager.ShowDialog(this);
			// Starts from zero scale so the easeOutBack tween grows the frame in over half a
			// second.
			dialogFrame.transform.localScale = Vector3.zero;

			iTween.ScaleTo(dialogFrame, iTween.Hash(
				"scale", Vector3.one,
				"time",.5f,
				"easetype",iTween.EaseType.easeOutBack
			));
		}

		bool isFinishShown = false;
		/// <summary>
		/// Dismiss this dialog.
		/// </summary>
		public void Dismiss(){
			// The flag makes repeated Dismiss calls no-ops once the close has started.
			if (isFinishShown){
				btnYes.enabled = false;
				btnNo.enabled = false;
				isFinishShown = false;

				// Stops any running open tween so it does not fight the shrink tween.
				if (dialogFrame.GetComponent<iTween>()) dialogFrame.GetComponent<iTween>().enabled = false;

				// ShowFinished is reached through iTween's oncomplete message, so its name must
				// stay in step with this string.
				iTween.ScaleTo(dialogFrame, iTween.Hash(
					"scale", Vector3.zero,
					"time",.4f,
					"easetype",iTween.EaseType.easeInQuint,
					"oncomplete", "ShowFinished",
					"oncompletetarget", gameObject
				));
			}
		}
		
		public Action OnShowFinishComplete;

		/// <summary>
		/// Shows the finished.
		/// </summary>
		public void ShowFinished(){
			if (OnShowFinishComplete != null) OnShowFinishComplete();
			
			// Only removes the dialog when it is closing; the callback above runs either way.
			if (!isFinishShown) JALRERA.Manager.UIManager.DismissDialog(this);
		}

	}
}
