// Stand-in for the Unity engine: WWW, doing real requests (http(s) through HttpClient, file://
// from disk). A frame waits (in real time, up to a limit) for requests in flight, so a request
// that the network answers completes on the next frame whatever the simulated time step.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWW : CustomYieldInstruction, IDisposable
	{
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
		static readonly List<WWW> pending = new List<WWW>();
		/// <summary>Real seconds a frame waits for requests in flight.</summary>
		const float FrameWaitSeconds = 10f;

		readonly Task<byte[]> task;
		volatile bool done;
		byte[] data;
		string failure;
		bool disposed;

		public string url { get; private set; }

		public WWW(string url)
		{
			this.url = url;
			pending.Add(this);
			task = Fetch(url);
		}

		async Task<byte[]> Fetch(string url)
		{
			try
			{
				if (url.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
					data = await File.ReadAllBytesAsync(new Uri(url).LocalPath);
				else
				{
					using (var response = await client.GetAsync(url))
					{
						data = await response.Content.ReadAsByteArrayAsync();
						if (!response.IsSuccessStatusCode) failure = (int)response.StatusCode + " " + response.ReasonPhrase;
					}
				}
			}
			catch (Exception e) { failure = e.GetBaseException().Message; data = null; }
			done = true;
			return data;
		}

		public override bool keepWaiting { get { return !isDone; } }
		public bool isDone { get { return done && !disposed; } }
		public string error { get { return isDone ? failure : null; } }
		public byte[] bytes { get { return isDone && failure == null ? data ?? new byte[0] : new byte[0]; } }
		public string text { get { return System.Text.Encoding.UTF8.GetString(bytes); } }
		public Texture2D texture { get { return Texture2D.FromBytes(bytes); } }

		public void Dispose()
		{
			disposed = true;
			pending.Remove(this);
		}

		/// <summary>Percent-escapes a string for a URL (spaces become "+").</summary>
		public static string EscapeURL(string s) { return System.Net.WebUtility.UrlEncode(s); }

		internal static void WaitForPending()
		{
			pending.RemoveAll(w => w.done || w.disposed);
			if (pending.Count == 0) return;
			var tasks = pending.ConvertAll(w => w.task).ToArray();
			Task.WaitAll(tasks, TimeSpan.FromSeconds(FrameWaitSeconds));
		}
		internal static void Clear() { pending.Clear(); }
	}
}
