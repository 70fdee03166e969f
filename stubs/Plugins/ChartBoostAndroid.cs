// Stand-in for the Chartboost Android ad plug-in: only the members the game calls. No ad network
// is reached and nothing is drawn: it holds at most one blank ad, cached on request and used up
// when shown; each request is logged. The plug-in's events (ChartBoostManager's) are never raised
// from here.
using UnityEngine;

public static class ChartBoostAndroid
{
	/// <summary>Whether the one blank ad is held.</summary>
	static bool ms_bCached;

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
		ms_bCached = true;
		Debug.Log("ChartBoost: cacheInterstitial location " + (sLocation ?? "(default)") + " (a blank ad is held)");
	}

	public static bool hasCachedInterstitial(string sLocation)
	{
		Debug.Log("ChartBoost: hasCachedInterstitial location " + (sLocation ?? "(default)") + " -> " + ms_bCached);
		return ms_bCached;
	}

	public static void showInterstitial(string sLocation)
	{
		Debug.Log("ChartBoost: showInterstitial location " + (sLocation ?? "(default)") + (ms_bCached ? ": the blank ad is shown" : ": nothing cached, nothing shown"));
		ms_bCached = false;
	}

	public static void onBackPressed()
	{
		Debug.Log("ChartBoost: onBackPressed");
	}
}
