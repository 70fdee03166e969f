// Stand-in for the Chartboost Android ad plug-in: only the members the game calls. No ad network
// is reached, so nothing is ever cached or shown; each request is logged. The plug-in's events
// (ChartBoostManager's) are never raised from here.
using UnityEngine;

public static class ChartBoostAndroid
{
	public static void init(string sAppId, string sAppSignature)
	{
		Debug.Log("ChartBoost: init app id " + sAppId + ", signature " + sAppSignature);
	}

	public static void onStart()
	{
		Debug.Log("ChartBoost: onStart");
	}

	public static void cacheInterstitial(string sLocation)
	{
		Debug.Log("ChartBoost: cacheInterstitial location " + (sLocation ?? "(default)") + " (no ad network: nothing cached)");
	}

	/// <summary>False: with no ad network no interstitial is ever cached.</summary>
	public static bool hasCachedInterstitial(string sLocation)
	{
		Debug.Log("ChartBoost: hasCachedInterstitial location " + (sLocation ?? "(default)") + " -> false");
		return false;
	}

	public static void showInterstitial(string sLocation)
	{
		Debug.Log("ChartBoost: showInterstitial location " + (sLocation ?? "(default)") + " (nothing cached: nothing shown)");
	}

	public static void onBackPressed()
	{
		Debug.Log("ChartBoost: onBackPressed");
	}
}
