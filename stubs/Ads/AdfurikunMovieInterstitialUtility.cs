// Stand-in for the Adfurikun interstitial movie ad plugin in the game's build. No movie is ever
// fetched: one is ready only after a test calls PrepareMovieInterstitial. Playing a ready movie reports
// on a later frame to the source object's MovieInterstitialCallback with an ArrayList of
// [status, ad network, app id], the status being FinishedPlaying; the movie is then used up.
using System.Collections;
using UnityEngine;

public class AdfurikunMovieInterstitialUtility : MonoBehaviour
{
	public enum ADF_MovieStatus
	{
		NotPrepared,
		PrepareSuccess,
		StartPlaying,
		FinishedPlaying,
		FailedPlaying,
		AdClose,
	}

	GameObject srcObject;
	string preparedAppId;

	/// <summary>How many movies were played to the end.</summary>
	public int PlayedCount { get; private set; }

	public void setMovieInterstitialSrcObject(GameObject src)
	{
		srcObject = src;
	}

	public bool isPreparedMovieInterstitial()
	{
		return preparedAppId != null;
	}

	/// <summary>Test hook: makes one movie ready to play under the given app id.</summary>
	public void PrepareMovieInterstitial(string appId = "movie-interstitial")
	{
		preparedAppId = appId;
	}

	public void playMovieInterstitial()
	{
		if (preparedAppId == null)
		{
			Debug.Log("Adfurikun: no movie interstitial is prepared");
			return;
		}
		string appId = preparedAppId;
		preparedAppId = null;
		Player.Post(() => {
			PlayedCount++;
			if (srcObject != null)
				srcObject.SendMessage("MovieInterstitialCallback", new ArrayList { ADF_MovieStatus.FinishedPlaying, "", appId }, SendMessageOptions.DontRequireReceiver);
		});
	}
}
