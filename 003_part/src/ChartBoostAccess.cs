/*
 * Base ad-access component whose virtual methods only log; the Android subclass overrides them to
 * call the ad library.
 */
using UnityEngine;

public class ChartBoostAccess : MonoBehaviour
{		
	void Start()
	{

	}
	
	void Update()
	{

	}
	
#region PUBLIC_FUNCTIONS	
	public virtual void Init()
	{
		Debug.Log("Initialized ChartBoost");
	}

	public virtual void ShowInterstitial(string sLocation)
	{
		Debug.Log("ShowInterstitial of ChartBoost");
	}

	public virtual void CacheInterstitial()
	{
		Debug.Log("CacheInterstitial of ChartBoost");
	}

	public virtual bool HasCachedInterstitial()
	{
		Debug.Log("HasCachedInterstitial of ChartBoost");
		// Reports no cached interstitial by default.
		return false;
	}
#endregion
}
