using UnityEngine;

public class PGSDKManager_Android : PGSDKManager
{
	public override void Connect() { PG_Android.Connect(); }		// Connect to our PG API
	
	/// <summary>
	/// The platform call takes receipt last, after token and signature; this reordering is
	/// required.
	/// </summary>
	public override void ReportIAPCompleted( string sSku, string sReceipt, string purchaseToken, string signature ) { PG_Android.ReportIAPCompleted( sSku, purchaseToken, signature, sReceipt); }		// Tell PG about the newly purchased content

	public override void ShowOfferwall() // Submit the offerwall event to the PG API
	{ 
		// When the platform needs a connection, reachability is checked first; otherwise the
		// offerwall is treated as unavailable and the no-internet notice is shown.
		if (IsConnectionRequired())
		{
			if (Application.internetReachability == NetworkReachability.NotReachable)
			{
				// Dismissal is routed to StoreManager, unlike the unavailable case below.
				Advice.Instance.ShowAdvice(Advice.AdviceType.CONFIRM, LocalizedText.eLocalizedText.LT_ADVICE_NO_INTERNET, StoreManager.Instance.NoInternetAdviceClosed);
			}
			else PG_Android.ShowOfferwall();
		}
		else
		{
			Advice.Instance.ShowAdvice(Advice.AdviceType.CONFIRM, LocalizedText.eLocalizedText.LT_ADVICE_NO_INTERNET, OfferWallNotAvailableAdvice);
		}
	}

	public override void CheckGameInstalled(string sSchema)			{ PG_Android.CheckGameInstalled(sSchema); }
	public override void CheckGameAndInstall(string sSchema)		{ PG_Android.XGameCheckAndInstall(sSchema); }

	void OfferWallNotAvailableAdvice(Advice.AdviceDismissedResult eDismissResult){
		Debug.Log("Offerwall not available");
	}

	// Checks if the connection is required before showing the content
	bool IsConnectionRequired()
	{						
		return PG_Android.IsConnectionRequired();
	}
	
	void ShowDebugMessage(string sMessage){ Debug.Log(sMessage); }
}
