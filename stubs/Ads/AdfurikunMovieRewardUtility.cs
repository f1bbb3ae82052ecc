// Stand-in for the Adfurikun rewarded movie ad plugin in the game's build (see AdfurikunMovieUtility).
using UnityEngine;

public class AdfurikunMovieRewardUtility : AdfurikunMovieUtility
{
	public void setMovieRewardSrcObject(GameObject src) { SetSrcObject(src); }
	public bool isPreparedMovieReward() { return IsPrepared(); }
	/// <summary>Test hook: makes one movie ready to play under the given app id.</summary>
	public void PrepareMovieReward(string appId = "movie-reward") { Prepare(appId); }
	public void playMovieReward() { Play("MovieRewardCallback"); }
}
