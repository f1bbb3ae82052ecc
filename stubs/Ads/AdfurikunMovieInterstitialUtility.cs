// Stand-in for the Adfurikun interstitial movie ad plugin in the game's build (see AdfurikunMovieUtility).
using UnityEngine;

public class AdfurikunMovieInterstitialUtility : AdfurikunMovieUtility
{
	public void setMovieInterstitialSrcObject(GameObject src) { SetSrcObject(src); }
	public bool isPreparedMovieInterstitial() { return IsPrepared(); }
	public void playMovieInterstitial() { Play("MovieInterstitialCallback", "movie-interstitial"); }
}
