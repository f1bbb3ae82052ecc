using System;
using UnityEngine;
using UnityEngine.UI;
using JALRERA.Manager;

namespace JALRERA.UI
{
	/// <summary>
	/// WebViewパネル.
	/// </summary>
	public class WebViewPanel : ContentChildren
	{
		[SerializeField] Button _btnClose;
		[SerializeField] GameObject _loading;

		Action _onClose;

		/// <summary>
		/// パネルを作成して表示中のWebViewに加える.
		/// </summary>
		public static WebViewPanel Create()
		{
			GameObject obj = Instantiate(UIManager.WebViewPanelPrefab);
			WebViewPanel panel = obj.GetComponent<WebViewPanel>();
			UIManager.ShowWebView(panel);
			return panel;
		}

		public UniWebView WebView
		{
			get { return GetComponent<UniWebView>(); }
		}

		/// <summary>
		/// ページを開く.
		/// </summary>
		/// <param name="url">ページ.</param>
		/// <param name="canClose">閉じるボタンを出すか.</param>
		/// <param name="isSplash">起動時のお知らせか. A splash is not shown again today.</param>
		/// <param name="showLoading">読み込み中の表示を出すか (until the page has loaded).</param>
		/// <param name="onClose">閉じた時.</param>
		public void ShowWeb(string url, bool canClose, bool isSplash, bool showLoading, Action onClose)
		{
			_onClose = onClose;
			_btnClose.gameObject.SetActive(canClose);
			_loading.SetActive(showLoading);

			if (isSplash)
			{
				SystemManager.SetInformation(true);
			}

			WebView.OnLoadComplete += LoadComplete;
			WebView.Load(url);
			WebView.Show();
		}

		void LoadComplete(UniWebView webView, bool success, string errorMessage)
		{
			_loading.SetActive(false);
		}

		/// <summary>
		/// 閉じるボタン.
		/// </summary>
		public void OnClickWebClose()
		{
			WebView.Hide();
			UIManager.DismissWebView(this);
			if (_onClose != null) _onClose();
		}
	}
}
