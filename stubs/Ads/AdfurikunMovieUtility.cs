// Stand-in for the Adfurikun movie ad plugin in the game's build (the part its rewarded and
// interstitial movie utilities share). No movie is ever fetched: one is ready only after a test
// prepares it. Playing a ready movie reports on a later frame to the source object's callback
// with an ArrayList of [status, ad network, app id], the status being FinishedPlaying; the movie
// is then used up.
using System.Collections;
using UnityEngine;

public abstract class AdfurikunMovieUtility : MonoBehaviour
{
	public enum ADF_MovieStatus
	{
		NotPrepared,
		FinishedPlaying,
		FailedPlaying,
		AdClose,
	}

	GameObject srcObject;
	string preparedAppId;

	/// <summary>How many movies were played to the end.</summary>
	public int PlayedCount { get; private set; }

	protected void SetSrcObject(GameObject src)
	{
		srcObject = src;
	}

	protected bool IsPrepared()
	{
		return preparedAppId != null;
	}

	protected void Prepare(string appId)
	{
		preparedAppId = appId;
	}

	/// <summary>Plays the prepared movie and reports to the source object's named callback.</summary>
	protected void Play(string callback)
	{
		if (preparedAppId == null)
		{
			Debug.Log("Adfurikun: no movie is prepared for " + callback);
			return;
		}
		string appId = preparedAppId;
		preparedAppId = null;
		Player.Post(() => {
			PlayedCount++;
			if (srcObject != null)
				srcObject.SendMessage(callback, new ArrayList { ADF_MovieStatus.FinishedPlaying, "", appId }, SendMessageOptions.DontRequireReceiver);
		});
	}
}
