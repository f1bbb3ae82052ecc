// Stand-in for the Adfurikun movie ad plugin in the game's build (the part its rewarded and
// interstitial movie utilities share). Once the game has handed a utility its source object, a
// movie is ready whenever the network is reachable and none while it is not; after each play the
// next one is fetched the same way. Playing a ready movie reports on a later frame to the source
// object's callback with an ArrayList of [status, ad network, app id], the status being
// FinishedPlaying.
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

	/// <summary>How many movies were played to the end.</summary>
	public int PlayedCount { get; private set; }

	protected void SetSrcObject(GameObject src)
	{
		srcObject = src;
	}

	protected bool IsPrepared()
	{
		return srcObject != null && Application.internetReachability != NetworkReachability.NotReachable;
	}

	/// <summary>Plays the ready movie and reports to the source object's named callback.</summary>
	protected void Play(string callback, string appId)
	{
		if (!IsPrepared())
		{
			Debug.Log("Adfurikun: no movie is ready for " + callback);
			return;
		}
		Player.Post(() => {
			PlayedCount++;
			if (srcObject != null)
				srcObject.SendMessage(callback, new ArrayList { ADF_MovieStatus.FinishedPlaying, "", appId }, SendMessageOptions.DontRequireReceiver);
		});
	}
}
