/*
 * Android implementation that logs through the base methods and then forwards initialisation,
 * showing, caching and cache checks to ChartBoostAndroid. While the component is enabled it
 * subscribes handlers to ChartBoostManager's static events, and it unsubscribes them when
 * disabled. Most handlers only log. A finished interstitial triggers a re-cache through
 * ChartBoostManager.Instance when none is cached, and a failed interstitial load calls
 * ChartBoostAndroid.onBackPressed.
 */
using UnityEngine;

public class ChartBoostAccess_Android : ChartBoostAccess 
{
#region MEMBERS
	/// <summary>
	/// App credentials passed to ChartBoostAndroid.init in Init.
	/// </summary>
	private const	string		m_ksAppId					= "YOUR_CHARTBOOST_APP_ID" ;
	private const	string		m_ksAppSignature			= "YOUR_CHARTBOOST_APP_SIGNATURE" ;
#endregion
	
#region PUBLIC_FUNCTIONS	
	public override void Init()
	{
		base.Init();

		ChartBoostAndroid.init(m_ksAppId, m_ksAppSignature);
		ChartBoostAndroid.onStart();
	}
	
	/// <summary>
	/// Subscribes the handlers each time the component is enabled; OnDisable removes exactly the
	/// same set.
	/// </summary>
	void OnEnable()
	{
		ChartBoostManager.didFailToLoadMoreAppsEvent	    += didFailToLoadMoreAppsEvent;
		ChartBoostManager.didCacheInterstitialEvent		    += didCacheInterstitialEvent;
		ChartBoostManager.didCacheMoreAppsEvent			    += didCacheMoreAppsEvent;
		ChartBoostManager.didFinishInterstitialEvent	    += didFinishInterstitialEvent;
		ChartBoostManager.didCloseInterstitialEvent			+= didCloseInterstitialEvent;
		ChartBoostManager.didFinishMoreAppsEvent		    += didFinishMoreAppsEvent;
		ChartBoostManager.didCloseMoreAppsEvent			    += didCloseMoreAppsEvent;
		ChartBoostManager.didFailToLoadInterstitialEvent    += didFailToLoadInterstitialEvent;
		ChartBoostManager.didShowInterstitialEvent		    += didShowInterstitialEvent;
		ChartBoostManager.didShowMoreAppsEvent			    += didShowMoreAppsEvent;
	}
	
	
	/// <summary>
	/// Each += in OnEnable needs a matching -= here. Otherwise a later enable would add the handler
	/// again and it would run twice per event, and the static events would keep referencing a
	/// destroyed component.
	/// </summary>
	void OnDisable()
	{
		ChartBoostManager.didFailToLoadMoreAppsEvent		-= didFailToLoadMoreAppsEvent;
		ChartBoostManager.didCacheInterstitialEvent			-= didCacheInterstitialEvent;
		ChartBoostManager.didCacheMoreAppsEvent				-= didCacheMoreAppsEvent;
		ChartBoostManager.didFinishInterstitialEvent		-= didFinishInterstitialEvent;
		ChartBoostManager.didCloseInterstitialEvent			-= didCloseInterstitialEvent;
		ChartBoostManager.didFinishMoreAppsEvent			-= didFinishMoreAppsEvent;
		ChartBoostManager.didCloseMoreAppsEvent				-= didCloseMoreAppsEvent;
		ChartBoostManager.didFailToLoadInterstitialEvent	-= didFailToLoadInterstitialEvent;
		ChartBoostManager.didShowInterstitialEvent			-= didShowInterstitialEvent;
		ChartBoostManager.didShowMoreAppsEvent				-= didShowMoreAppsEvent;
	}

	public override void ShowInterstitial(string sLocation)
	{
		base.ShowInterstitial(sLocation);

		ChartBoostAndroid.showInterstitial(sLocation);
	}

	public override void CacheInterstitial()
	{
		base.CacheInterstitial();

		// Caches with a null argument, the same one HasCachedInterstitial passes, so both calls
		// use the same argument.
		ChartBoostAndroid.cacheInterstitial(null);
	}

	/// <summary>
	/// Does not call the base, so unlike the other overrides it logs nothing.
	/// </summary>
	public override bool HasCachedInterstitial()
	{
		return ChartBoostAndroid.hasCachedInterstitial(null);
	}
#endregion

#region LISTENERS
	void didFailToLoadMoreAppsEvent()
	{
		Debug.Log( "didFailToLoadMoreAppsEvent" );
	}
        
	void didCacheInterstitialEvent( string location )
	{
		Debug.Log( "didCacheInterstitialEvent: " + location );
	}
        
	void didCacheMoreAppsEvent()
	{
		Debug.Log( "didCacheMoreAppsEvent" );
	}

	void didFinishInterstitialEvent( string param )
	{
		Debug.Log( "didFinishInterstitialEvent: " + param );
		// Instance may be null if no manager exists; then nothing is re-cached.
		if(ChartBoostManager.Instance != null)
		{		
			// A cache request is made only when HasCachedInterstitial reports none, avoiding
			// repeated requests.
			if(ChartBoostManager.Instance.HasCachedInterstitial() == false)
			{
				ChartBoostManager.Instance.CacheInterstitial();
			}
		}
	}
	
	void didCloseInterstitialEvent( string param )
	{
		Debug.Log( "didCloseInterstitialEvent: " + param );
	}
	
	void didFinishMoreAppsEvent( string param )
	{
		Debug.Log( "didFinishMoreAppsEvent: " + param );
	}
        
	void didCloseMoreAppsEvent()
	{
		Debug.Log( "didCloseMoreAppsEvent" );
	}
        
	void didFailToLoadInterstitialEvent( string location )
	{
		Debug.Log( "didFailToLoadInterstitialEvent: " + location );
		ChartBoostAndroid.onBackPressed();
	}
        
	void didShowInterstitialEvent( string location )
	{
		Debug.Log( "didShowInterstitialEvent: " + location );
	}
        
	void didShowMoreAppsEvent()
	{
		Debug.Log( "didShowMoreAppsEvent" );
	}
#endregion
}
