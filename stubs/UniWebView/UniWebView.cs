// Stand-in for the UniWebView plugin in the game's build. No page is drawn: the view keeps the
// URLs it was asked to load, whether it is shown and its insets, and raises OnLoadBegin when a
// load starts and OnLoadComplete on a later frame unless Stop() was called meanwhile.
using System.Collections.Generic;
using UnityEngine;

public struct UniWebViewEdgeInsets
{
	public int top;
	public int left;
	public int bottom;
	public int right;

	public UniWebViewEdgeInsets(int top, int left, int bottom, int right)
	{
		this.top = top;
		this.left = left;
		this.bottom = bottom;
		this.right = right;
	}
}

public class UniWebView : MonoBehaviour
{
	public delegate void LoadBeginDelegate(UniWebView webView, string loadingUrl);
	public delegate void LoadCompleteDelegate(UniWebView webView, bool success, string errorMessage);

	public event LoadBeginDelegate OnLoadBegin;
	public event LoadCompleteDelegate OnLoadComplete;

	public UniWebViewEdgeInsets insets { get; set; }

	readonly List<string> loadedUrls = new List<string>();
	int loadNumber;

	/// <summary>The URL of the last load, or null.</summary>
	public string LoadedUrl { get { return loadedUrls.Count > 0 ? loadedUrls[loadedUrls.Count - 1] : null; } }
	public bool IsShown { get; private set; }
	/// <summary>True while a load has begun and has neither completed nor been stopped.</summary>
	bool IsLoading { get; set; }

	public void Load(string url)
	{
		loadedUrls.Add(url);
		IsLoading = true;
		int number = ++loadNumber;
		Debug.Log("UniWebView: load " + url);

		var begin = OnLoadBegin;
		if (begin != null) begin(this, url);

		Player.Post(() => {
			// Skipped when the view is gone, stopped, or a newer load took over.
			if (this == null || number != loadNumber || !IsLoading) return;
			IsLoading = false;
			var complete = OnLoadComplete;
			if (complete != null) complete(this, true, null);
		});
	}

	public void Show()
	{
		IsShown = true;
	}

	public void Hide()
	{
		IsShown = false;
	}

	public void Stop()
	{
		IsLoading = false;
	}
}
