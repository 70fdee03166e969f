/*
 * Defines the calls PGSDK forwards store requests to; the defaults only log or do nothing, so each
 * platform subclass overrides what it supports.
 */
using UnityEngine;

public class PGSDKManager : MonoBehaviour
{
	public virtual void Connect() 				{ Debug.Log("Requested connection to PG server..."); }
	
	public virtual void ReportIAPCompleted( string sSku, string sReceipt, string purchaseToken, string signature )
												{ Debug.Log("ReportIAPCompleted to PG server..."); }

	public virtual void ShowOfferwall()			{ Debug.Log("ShowOfferwall..."); }

	/// <summary>
	/// Without an override these calls have no effect.
	/// </summary>
	public virtual void PostInterstitialMessage(string sLocation, int iFriction) {}

	// XGame
	public virtual void CheckGameInstalled(string sSchema) {}
	public virtual void CheckGameAndInstall(string sSchema) {}

}
