// Stand-in for the Adfurikun interstitial movie ad plugin in the game's build (see AdfurikunMovieUtility).
using UnityEngine;

public class AdfurikunMovieInterstitialUtility : AdfurikunMovieUtility
{
	public void setMovieInterstitialSrcObject(GameObject src) { SetSrcObject(src); }
	public bool isPreparedMovieInterstitial() { return IsPrepared(); }
	/// <summary>Test hook: makes one movie ready to play under the given app id.</summary>
	public void PrepareMovieInterstitial(string appId = "movie-interstitial") { Prepare(appId); }
	public void playMovieInterstitial() { Play("MovieInterstitialCallback"); }
}
