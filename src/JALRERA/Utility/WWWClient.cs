/*
 * Runs a WWW request as a coroutine on the given MonoBehaviour. If Timeout seconds pass before the
 * request is done, it disposes the request and calls OnDisposed; otherwise it calls OnDone when
 * there is no error and OnFail when there is one. Set the callbacks and Timeout before calling
 * Request.
 */
using System;
using System.Collections;
using UnityEngine;

namespace JALRERA.Utility
{
	/// <summary>
	/// タイムアウト付きの通信.
	/// </summary>
	public class WWWClient
	{
		MonoBehaviour _runner;
		string _url;

		/// <summary>
		/// タイムアウト秒数.
		/// </summary>
		public float Timeout = 30f;

		public Action<WWW> OnDone;
		public Action<WWW> OnFail;
		public Action OnDisposed;

		public WWWClient(MonoBehaviour runner, string url)
		{
			_runner = runner;
			_url = url;
		}

		public void Request()
		{
			_runner.StartCoroutine(_Request());
		}

		IEnumerator _Request()
		{
			WWW www = new WWW(_url);
			float elapsed = 0f;
			while (!www.isDone)
			{
				if (Timeout <= elapsed)
				{
					www.Dispose();
					if (OnDisposed != null) OnDisposed();
					yield break;
				}
				yield return null;
				// Adds Time.deltaTime after each frame, so the timeout is counted in scaled game
				// time.
				elapsed += Time.deltaTime;
			}

			if (string.IsNullOrEmpty(www.error))
			{
				if (OnDone != null) OnDone(www);
			}
			else
			{
				if (OnFail != null) OnFail(www);
			}
		}
	}
}
