/*
 * Finds its object by name as a singleton, gives callers three ad calls that pass straight to a
 * platform access component, and turns the native side's reports into static C# events. Awake
 * creates and initializes that component before any call can be made; reports then flow back
 * through the private handlers below to whoever subscribed.
 */
using UnityEngine;
using System;

/// <summary>
/// Interstitial ads through the platform's ChartBoostAccess. The native side reports back by
/// message to this object ("ChartBoostManager"); each report raises the matching static event.
/// </summary>
public class ChartBoostManager : MonoBehaviour
{
	#region Singleton
	static ChartBoostManager m_scpInstance;
	static GameObject m_oInstance;

	public static ChartBoostManager Instance { get { LookForData(); return m_scpInstance; } }

	/// <summary>
	/// The search runs again on each access until an object named ChartBoostManager is found; until
	/// then Instance is null.
	/// </summary>
	static void LookForData()
	{
		if(m_oInstance == null)
		{
			m_oInstance = GameObject.Find("ChartBoostManager");
			if(m_oInstance == null) return;
			m_scpInstance = m_oInstance.GetComponent<ChartBoostManager>();
		}
	}
	#endregion

	#region Events
	/// <summary>
	/// Static, so listeners can subscribe without holding the instance; each Action&lt;string&gt;
	/// event passes on the string its report came with.
	/// </summary>
	public static event Action didFailToLoadMoreAppsEvent;
	public static event Action<string> didCacheInterstitialEvent;
	public static event Action didCacheMoreAppsEvent;
	public static event Action<string> didFinishInterstitialEvent;
	public static event Action<string> didCloseInterstitialEvent;
	public static event Action<string> didFinishMoreAppsEvent;
	public static event Action didCloseMoreAppsEvent;
	public static event Action<string> didFailToLoadInterstitialEvent;
	public static event Action<string> didShowInterstitialEvent;
	public static event Action didShowMoreAppsEvent;
	#endregion

	/// <summary>
	/// Set only in Awake; every public call below goes through it.
	/// </summary>
	ChartBoostAccess m_oAccess;

	/// <summary>In Awake, so GameControl.Start may already ask for a cached ad.</summary>
	void Awake()
	{
		m_oAccess = gameObject.AddComponent<ChartBoostAccess_Android>();
		m_oAccess.Init();
	}

	public void CacheInterstitial() { m_oAccess.CacheInterstitial(); }
	public bool HasCachedInterstitial() { return m_oAccess.HasCachedInterstitial(); }
	public void ShowInterstitial(string sLocation) { m_oAccess.ShowInterstitial(sLocation); }

	#region Native reports
	/// <summary>
	/// Each handler checks for null because raising an event that has no subscribers would throw a
	/// NullReferenceException; a report with no listener is simply dropped.
	/// </summary>
	void didFailToLoadMoreApps() { if(didFailToLoadMoreAppsEvent != null) didFailToLoadMoreAppsEvent(); }
	void didCacheInterstitial(string s) { if(didCacheInterstitialEvent != null) didCacheInterstitialEvent(s); }
	void didCacheMoreApps() { if(didCacheMoreAppsEvent != null) didCacheMoreAppsEvent(); }
	void didFinishInterstitial(string s) { if(didFinishInterstitialEvent != null) didFinishInterstitialEvent(s); }
	void didCloseInterstitial(string s) { if(didCloseInterstitialEvent != null) didCloseInterstitialEvent(s); }
	void didFinishMoreApps(string s) { if(didFinishMoreAppsEvent != null) didFinishMoreAppsEvent(s); }
	void didCloseMoreApps() { if(didCloseMoreAppsEvent != null) didCloseMoreAppsEvent(); }
	void didFailToLoadInterstitial(string s) { if(didFailToLoadInterstitialEvent != null) didFailToLoadInterstitialEvent(s); }
	void didShowInterstitial(string s) { if(didShowInterstitialEvent != null) didShowInterstitialEvent(s); }
	void didShowMoreApps() { if(didShowMoreAppsEvent != null) didShowMoreAppsEvent(); }
	#endregion
}
