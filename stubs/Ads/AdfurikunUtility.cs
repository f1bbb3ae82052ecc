// Stand-in for the Adfurikun banner ad plugin in the game's build: no ads are fetched; it keeps
// which banner slots the game asked to show.
using System.Collections.Generic;
using UnityEngine;

public class AdfurikunUtility : MonoBehaviour
{
	readonly HashSet<int> shown = new HashSet<int>();

	public void showBannerAd(int index)
	{
		shown.Add(index);
		Debug.Log("Adfurikun: show banner " + index);
	}

	public void hideBannerAd(int index)
	{
		shown.Remove(index);
		Debug.Log("Adfurikun: hide banner " + index);
	}

	/// <summary>Whether the banner slot was last asked to show.</summary>
	public bool IsBannerShown(int index)
	{
		return shown.Contains(index);
	}
}
