// Stand-in for the ad network's Android plug-in (Chartboost): no ads are fetched or shown. Caching
// marks a place cached; showing logs it and clears the mark. See README.
using System.Collections.Generic;
using UnityEngine;

public static class ChartboostAndroid
{
	private static HashSet<string> cached = new HashSet<string>();

	public static void init(string appId, string appSignature, bool shouldRequestInterstitialsInFirstSession)
	{
	}

	public static void setImpressionsUseActivities(bool impressionsUseActivities)
	{
	}

	public static void cacheMoreApps()
	{
		cached.Add("more apps");
	}

	public static bool hasCachedMoreApps()
	{
		return cached.Contains("more apps");
	}

	public static void showMoreApps()
	{
		Show("more apps");
	}

	public static void cacheInterstitial(string location)
	{
		cached.Add("interstitial " + location);
	}

	public static bool hasCachedInterstitial(string location)
	{
		return cached.Contains("interstitial " + location);
	}

	public static void showInterstitial(string location)
	{
		Show("interstitial " + location);
	}

	private static void Show(string place)
	{
		cached.Remove(place);
		Debug.Log("Chartboost: showing " + place);
	}
}
