// Stand-in for the Chartboost interstitial ad SDK in the game's build. Nothing is cached until
// cacheInterstitial is called for a location; caching needs the network (otherwise
// didFailToLoadInterstitial is raised), showing uses the cached ad up, and with auto-caching on a
// shown ad is followed by a fresh one.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace ChartboostSDK
{
	public class CBLocation
	{
		public static readonly CBLocation HomeScreen = new CBLocation("Home Screen");

		readonly string name;

		CBLocation(string name)
		{
			this.name = name;
		}

		public override string ToString()
		{
			return name;
		}
	}

	public enum CBImpressionError
	{
		InternetUnavailable,
		NoAdFound,
	}

	public static class Chartboost
	{
		static readonly HashSet<CBLocation> cached = new HashSet<CBLocation>();

		public static event Action<CBLocation, CBImpressionError> didFailToLoadInterstitial;

		static bool AutoCacheAds;

		public static void setAutoCacheAds(bool autoCacheAds)
		{
			AutoCacheAds = autoCacheAds;
		}

		public static bool hasInterstitial(CBLocation location)
		{
			return cached.Contains(location);
		}

		public static void cacheInterstitial(CBLocation location)
		{
			if (Application.internetReachability == NetworkReachability.NotReachable)
			{
				var failed = didFailToLoadInterstitial;
				if (failed != null) failed(location, CBImpressionError.InternetUnavailable);
				return;
			}
			cached.Add(location);
		}

		public static void showInterstitial(CBLocation location)
		{
			if (!cached.Remove(location))
			{
				var failed = didFailToLoadInterstitial;
				if (failed != null) failed(location, CBImpressionError.NoAdFound);
				return;
			}
			Debug.Log("Chartboost: interstitial shown at " + location);
			if (AutoCacheAds) cacheInterstitial(location);
		}
	}
}
