// Stand-in for the Adfurikun rewarded movie ad plugin in the game's build (see AdfurikunMovieUtility).
using UnityEngine;

public class AdfurikunMovieRewardUtility : AdfurikunMovieUtility
{
	public void setMovieRewardSrcObject(GameObject src) { SetSrcObject(src); }
	public bool isPreparedMovieReward() { return IsPrepared(); }
	public void playMovieReward() { Play("MovieRewardCallback", "movie-reward"); }
}
