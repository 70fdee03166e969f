using UnityEngine;

/// <summary>
/// Callback methods are invoked by name from the platform side, so renaming them breaks delivery.
/// </summary>
public class PGSDK : MonoBehaviour
{
	static PGSDK m_scpInstance = null;			// My singleton instance
	static GameObject m_oInstance = null;		// GameObject holding this script
	PGSDKManager m_oPGAccess;					// Platform specific interface access
	bool m_bXGameRequested = false;

	protected PGSDK(){}		// Dont call this constructor, use the SDK singleton instead!

	public static GameObject ObjectInstance 
	{
		get 
		{ 
			LookForData();
			return m_oInstance; 
		}
	}

	#region Singleton
	
	public static PGSDK Instance 
	{
		get 
		{ 
			LookForData();
			return m_scpInstance; 
		}
	}
	
	/// <summary>
	/// Lookup runs only while m_oInstance is null; once the object is found, a missing PGSDK
	/// component is not searched for again and Instance stays null.
	/// </summary>
	static void LookForData()
	{
		// We want to have a single SDK singleton script inside an object, so lets first find this object in the scene!
		if (m_oInstance == null)
		{
			// The object must be named exactly "PGSDKManager" in the loaded scene.
			m_oInstance = GameObject.Find("PGSDKManager");
			if (m_oInstance == null)
			{
				Debug.LogError("PGSDKManager - Cannot Find PGSDKManager inside the current scene.");
				return;
			}
			
			// If the SDK object found, get my singleton script component
			m_scpInstance = m_oInstance.GetComponent<PGSDK>();
			if (m_scpInstance == null)
			{
				Debug.LogError("PGSDKManager - PGSDKManager has no script attached.");
			}
			else
			{
				Debug.Log("PGSDKManager - PGSDK correctly loaded.");
			}			
		}
	}

	#endregion

	#region Unity

	void Start()		// Called when this script is first executed
	{ 
		// Keeps the singleton and its cached references valid across scene loads.
		DontDestroyOnLoad(this.gameObject);		// We dont want this object to be destroyed when switching scenes!

		// Always the Android manager, whatever the build platform, so every Store API call below
		// depends on Start having run first.
		m_oPGAccess = this.gameObject.AddComponent<PGSDKManager_Android>();		// get proper platform object

		Connect();
	}

	#endregion
        
	#region Store API
	
	public void Connect()		// Connect to our PG API
	{
		m_oPGAccess.Connect();
	}
	
	/// Called right after IAP is completed
	public void ReportIAPCompleted( string sku, string sReceipt, string purchaseToken, string signature )		// Tell PG to add the newly purchased currency to the user account
	{
		m_oPGAccess.ReportIAPCompleted(sku, sReceipt, purchaseToken, signature);
	}
	
	public void ShowOfferwall()		// Perform the offerwall
	{
		m_oPGAccess.ShowOfferwall();
	}

	public void PostInterstitialMessage(string sLocation, int iFriction)
	{
		m_oPGAccess.PostInterstitialMessage (sLocation, iFriction);
	}

	/// XGame
	public void GameInstalled()
	{
		StoreManager.Instance.XGameInstalled ();
	}

	public void GameNotInstalled()
	{
		StoreManager.Instance.XGameNotInstalled ();
	}

	public void XGameViewClosed()
	{
		UnityEngine.Debug.Log ("XGameViewClosed");
		// Closes not preceded by CheckAndInstallGame are logged but not forwarded; the flag is
		// cleared so one request yields one forward.
		if (m_bXGameRequested) {
			StoreManager.Instance.XGameViewClosed ();
			m_bXGameRequested = false;
		}
	}

	public void CheckGameInstalled(string sGame)
	{
		m_oPGAccess.CheckGameInstalled (sGame);
	}

	public void CheckAndInstallGame(string sGame)
	{
		// Set before the platform call so XGameViewClosed only forwards the close for views opened
		// through this method.
		m_bXGameRequested = true;
		m_oPGAccess.CheckGameAndInstall (sGame);
	}

	#endregion

	#region Callbacks


	void SetTotalOfferCurrency(string sPrimaryCurrency)
	{
		Debug.Log ("settotaloffercurrency: " + sPrimaryCurrency);
		if (StoreManager.Instance != null) {
			// This is the total amount of coins given, see if we already gave it all to the player.
			int iCoinsToGive = int.Parse (sPrimaryCurrency) - StoreManager.Instance.offerCoins;
			// A total at or below what was already credited, such as a repeated callback, grants
			// nothing and leaves offerCoins unchanged.
			if(iCoinsToGive > 0){
			StoreManager.Instance.AddCoins (iCoinsToGive);
			// Storing the reported total makes the next callback credit only growth beyond it.
			StoreManager.Instance.offerCoins = int.Parse (sPrimaryCurrency);

				// Show an advice
				Advice.Instance.ShowAdvice(Advice.AdviceType.CONFIRM, LocalizedText.eLocalizedText.LT_ADVICE_FREE_COINS_GAIN, string.Empty + iCoinsToGive, AdviceFreeCoins);
			}
		}

	}

	void AdviceFreeCoins(Advice.AdviceDismissedResult eDismissResult)
	{
		UnityEngine.Debug.Log ("Advice free coins with result: "+eDismissResult);
	}

	void ConnectionSuccess(string message)				// Called by PGSDK on successful synchronization with the PG server
	{
		Debug.Log("PGSDK - CONNECTION SUCCESS");
	}

	void ConnectionFailed(string message)				// Called by PGSDK if the synchronization failed!
	{
		Debug.Log("PGSDK - CONNECTION FAILED");
	}

	void ReportIAPCompletedSuccess(string message)		// Called by PGSDK after ReportIAPCompleted has been successfully reported to the PG server!
	{
		Debug.Log("PGSDK - REPORT IAP COMPLETED SUCCESS");
	}

	void ReportIAPCompletedFailed(string message)		// Called by PGSDK after ReportIAPCompleted Failed in the communication to the PG server!
	{
		Debug.Log("PGSDK - REPORT IAP COMPLETED FAILED");
	}
	
	#endregion
}
