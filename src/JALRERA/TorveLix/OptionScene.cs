/*
 * Drives the options screen. Start sets the sound button labels and sets up sharing, whose success
 * callback records a retention event. The public OnClick methods are button handlers. The sound
 * toggles flip SoundManager state and relabel their button. The link buttons go through
 * OpenPlatformWebView, which plays the click sound and then opens the URL.
 */
using UnityEngine;
using UnityEngine.UI;

using JALRERA.Manager;
using JALRERA.UI;
using JALRERA.Utility;

namespace JALRERA.TorveLix
{
	/// <summary>
	/// オプションシーン
	/// </summary>
	public class OptionScene : BaseScene
	{
		[SerializeField]
		private	SQApps 					AppsItemPrefab;
		[SerializeField]
		private ShareItems				_shareItems;

		[SerializeField]
		private InputField				_inputNameValue;

		[SerializeField]
		private Text					_txtButtonSE;
		[SerializeField]
		private Text					_txtButtonBGM;

		/// <summary>
		/// Start this instance.
		/// </summary>
		private void Start()
		{
			// Each label names the action a press will take, so "OFF" shows while the sound is on.
			_txtButtonSE.text = SoundManager.IsSoundOn?"OFF":"ON";
			_txtButtonBGM.text= SoundManager.IsBGMOn?"OFF":"ON";

			//! シェア機能
			_shareItems.ShareText = AppData.SHARE_MESSAGE;
			_shareItems.ShareTextureURL = AppData.URL_IMAGE_ICON;
			// ShareItems reports each share result here; only a successful share is recorded.
			_shareItems.ShareCompletion = ShareCompletion;
		}
		
		/// <summary>
		/// シェアの結果によるタスクを処理します。
		/// </summary>
		/// <param name="isSucceeded">Is succeeded.</param>
		/// <param name="type">Type.</param>
		private void ShareCompletion(bool isSucceeded,ShareType type)
		{
			if ( isSucceeded )
			{
				IGAWorksManager.Retention("share","settings");
			}
		}
		
		/// <summary>
		/// SE On/Off ボタン
		/// </summary>
		public void OnClickSEChange()
		{
			SoundManager.PlaySE ("system_ok");
			
			SoundManager.SwitchSound ();
			// Read after SwitchSound so the label matches the new state.
			_txtButtonSE.text = SoundManager.IsSoundOn?"OFF":"ON";
		}
		/// <summary>
		/// BGM On/Off ボタン
		/// </summary>
		public void OnClickBGMChange()
		{
			SoundManager.PlaySE ("system_ok");
			SoundManager.SwitchBGM ();
			_txtButtonBGM.text= SoundManager.IsBGMOn?"OFF":"ON";
			// Playback follows the new BGM state: it restarts when switched on and stops when
			// switched off.
			if ( SoundManager.IsBGMOn )
			{
				SoundManager.ReStartBGM();
			}
			else
			{
				SoundManager.StopBGM();
			}
		}

		/// <summary>
		/// Twitter ボタン
		/// </summary>
		public void OnClickTwitter()
		{
			SoundManager.PlaySE ("system_ok");
			SystemManager.OpenTwitter(AppData.SCHEME_TWITTER);
		}
		
		/// <summary>
		/// お知らせボタン
		/// </summary>
		public void OnClickNotice()
		{
			SoundManager.PlaySE ("system_ok");
			// Passes an empty callback, so nothing runs after the information view.
			SystemManager.ShowInformation (false,()=>{});
		}
		
		/// <summary>
		/// 利用規約ボタン
		/// </summary>
		public void OnClickHowToUse()
		{
			// No PlaySE call here because OpenPlatformWebView plays the click sound itself.
			OpenPlatformWebView(AppData.URL_APP_PAGE);
		}
		
		/// <summary>
		/// お問合せボタン
		/// </summary>
		public void OnClickContuctUs()
		{
			SoundManager.PlaySE ("system_ok");
			SystemManager.SendMail (string.Empty);
		}

		/// <summary>
		/// SQのHPボタン
		/// </summary>
		public void OnClickSQWeb()
		{
			OpenPlatformWebView(AppData.URL_SQ_INC);
		}
		
		/// <summary>
		/// シナリオライターのHPボタン
		/// </summary>
		public void OnClickSinarioWriter()
		{
			OpenPlatformWebView(AppData.URL_SINARIO_WRITER);
		}
		
		/// <summary>
		/// nazoqなぞ統
		/// </summary>
		public void OnClickNazoQ()
		{
			OpenPlatformWebView(AppData.URL_NAZOQ_COM);
		}
		
		/// <summary>
		/// オススメバナー
		/// </summary>
		public void OnClickBannerLineStore()
		{
			OpenPlatformWebView(AppData.URL_LINE_STAMP);
		}
		/// <summary>
		/// オススメバナー
		/// </summary>
		public void OnClickBannerSQLineStore()
		{
			OpenPlatformWebView(AppData.URL_LINE_STAMP_SQ);
		}
		/// <summary>
		/// オススメバナー
		/// </summary>
		public void OnClickBannerSQAppStore()
		{
			// The store URL is looked up by the current Platform.OS.
			OpenPlatformWebView(AppData.URL_SQ_APP_STORES[Platform.OS]);
		}
		
		/// <summary>
		/// Plays the click sound and then opens the URL through Application.OpenURL.
		/// </summary>
		private void OpenPlatformWebView(string url)
		{
			SoundManager.PlaySE ("system_ok");
			Application.OpenURL(url);
		}
	}
}
