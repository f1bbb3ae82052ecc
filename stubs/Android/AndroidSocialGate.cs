// Stand-in for the Android native share plugin in the game's build: no share sheet opens; each
// request is written to the log and kept for tests to read.
using System.Collections.Generic;
using UnityEngine;

public static class AndroidSocialGate
{
	public class ShareRequest
	{
		public string Message;
		public Texture2D Texture;
		public string PackageFilter;
	}

	static readonly List<ShareRequest> requests = new List<ShareRequest>();

	/// <summary>The share requests so far, in order.</summary>
	public static IList<ShareRequest> Requests { get { return requests.AsReadOnly(); } }

	public static void StartShareIntent(string caption, string message, Texture2D texture, string packageNamePattern = "")
	{
		requests.Add(new ShareRequest { Message = message, Texture = texture, PackageFilter = packageNamePattern });
		Debug.Log("AndroidSocialGate: share to '" + packageNamePattern + "': " + caption + " / " + message);
	}
}
