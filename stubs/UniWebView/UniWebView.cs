// Stand-in for the UniWebView plugin in the game's build. No page is drawn: the view keeps the
// URL it was asked to load, whether it is shown, whether loading was stopped and its insets, and
// raises OnLoadBegin when a load starts and OnLoadComplete on a later frame unless it was stopped.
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

	public override string ToString()
	{
		return string.Format("[top={0}, left={1}, bottom={2}, right={3}]", top, left, bottom, right);
	}
}

public class UniWebView : MonoBehaviour
{
	public delegate void LoadBeginDelegate(UniWebView webView, string loadingUrl);
	public delegate void LoadCompleteDelegate(UniWebView webView, bool success, string errorMessage);

	public event LoadBeginDelegate OnLoadBegin;
	public event LoadCompleteDelegate OnLoadComplete;

	/// <summary>The URL that Load() loads.</summary>
	public string url;

	public UniWebViewEdgeInsets insets { get; set; }

	readonly List<string> loadedUrls = new List<string>();
	int loadNumber;

	/// <summary>The URL of the last load, or null.</summary>
	public string LoadedUrl { get { return loadedUrls.Count > 0 ? loadedUrls[loadedUrls.Count - 1] : null; } }
	public bool IsShown { get; private set; }
	/// <summary>True once Stop() was called during the current load.</summary>
	public bool IsStopped { get; private set; }
	/// <summary>True while a load has begun and has neither completed nor been stopped.</summary>
	public bool IsLoading { get; private set; }

	public void Load()
	{
		Load(url);
	}

	public void Load(string url)
	{
		this.url = url;
		loadedUrls.Add(url);
		IsStopped = false;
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
		IsStopped = true;
		IsLoading = false;
	}
}
