/*
 * Drives a progress bar that unlocks a gift suit after a set number of completed levels, with its
 * state stored in PlayerPrefs. Setup loads the stored gift number, pending suit and level count,
 * then either starts a new gift or adds one completed level, and draws the bar at the previous
 * level's ratio. CheckNextSuitUnlock then uses iTween to animate the bar to the new ratio, calling
 * UpdateBarScale on each step and BarScaleFinished at the end. BarScaleFinished unlocks the suit
 * when enough levels are done and uses the timer created in Start to call ShowAdvice one second
 * later.
 */
using UnityEngine;

public class SuitLevelGiftManager : MonoBehaviour 
{
	/// <summary>
	/// PlayerPrefs keys. A stored next-suit value of 0 means no gift is in progress.
	/// </summary>
	const string mk_sNumOfGiftGived = "SuitGiftGived";
	const string mk_sNextSuitToGift = "NextSuitToGiftWithLevel";
	const string mk_sNumOfLevelsCompleted = "NumOfLEvelCompletedForGift";
	
	public GameObject m_oSuitUnlockBar;
	public sGUIImage m_oGraySuitImage;
	public GameObject m_oStar;
	
	TimerUtils m_oTimer;
	
	
	//Static vars
	//Obj
	static SuitLevelGiftManager m_scpInstance;
	static GameObject m_oInstance;

	//Funtions
	public static GameObject ObjectInstance { get { LookForData(); return m_oInstance; } }
	public static SuitLevelGiftManager Instance { get { LookForData(); return m_scpInstance; } }
	
	//Private
	SuitLevelGiftManager() {}
	/// <summary>
	/// Finds the object named "SGUI_Root" and caches its component. If the object is not found,
	/// both getters return null and the search runs again on the next access.
	/// </summary>
	static void LookForData()
	{
		if( m_oInstance == null )
		{
			m_oInstance = GameObject.Find( "SGUI_Root" );
			if( m_oInstance == null ) return;
			m_scpInstance = m_oInstance.GetComponent<SuitLevelGiftManager>();
			if( m_scpInstance == null ) return;
		}
	}
	
	// Use this for initialization
	void Start () 
	{
		// This timer is what BarScaleFinished uses to delay ShowAdvice, so Start must run before
		// any bar fill can finish.
		m_oStar.AddComponent<TimerUtils>();
		m_oTimer = m_oStar.GetComponent<TimerUtils>();
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
	
	int m_iCurrentGiftNumber;
	int m_iNextSuitToUnlock;
	int m_iNumOfLevelCompletedForGift;
	int m_iSuitToShow;
	
	/// <summary>
	/// Screen x ranges for the bar and the star. A fill ratio from 0 to 1 maps linearly onto each
	/// range.
	/// </summary>
	const float mk_fMinX = -0.29f;
	const float mk_fMaxX = -0.055f;
	const float mk_fMinStarX = -0.2784777f;
	const float mk_fMaxStarX = 0.1758003f;
	
	/// <summary>
	/// Called by the iTween ValueTo in CheckNextSuitUnlock with each interpolated ratio.
	/// </summary>
	void UpdateBarScale( float fRatio )
	{
		m_oSuitUnlockBar.transform.localScale = new Vector3( fRatio, 1f, 1f );
		
		Vector3 oVector = m_oSuitUnlockBar.transform.position;
		oVector.x = Mathf.Lerp( mk_fMinX, mk_fMaxX, fRatio );
		m_oSuitUnlockBar.transform.position = oVector;
		
		
		oVector = m_oStar.transform.position;
		oVector.x = mk_fMinStarX + ( mk_fMaxStarX - mk_fMinStarX )*fRatio;
		m_oStar.transform.position = oVector;
	}
	
	void BarScaleFinished()
	{
		// For example, with 3 levels counted and a gift needing 5, 3 >= 5 is false, so the bar
		// only stops.
		if( m_iNumOfLevelCompletedForGift >= StoreManager.Instance.GetLevelToCompleteSuitGift( m_iCurrentGiftNumber ) )
		{
			StoreManager.Instance.SetSuitBuyed( m_iNextSuitToUnlock );
			m_iSuitToShow = m_iNextSuitToUnlock;
			
			m_oTimer.Start( 1.0f, new System.Action( ShowAdvice ), false );
			m_oGraySuitImage.animation.Play();
			m_oGraySuitImage.BaseTexture = StoreManager.Instance.GetSuitIcon( m_iNextSuitToUnlock );
			// Resetting the pending suit to 0 makes the next Setup start a new gift.
			m_iNextSuitToUnlock = 0;
			PlayerPrefs.SetInt( mk_sNextSuitToGift, m_iNextSuitToUnlock );
			PlayerPrefs.Save();
		}
		
		m_oStar.transform.GetChild(0).particleSystem.Stop();
		iTween.Stop( m_oStar );
	}
	
	public void ShowAdvice()
	{
		
		Advice.Instance.ShowSharePurchaseAdvice( LocalizedText.eLocalizedText.LT_GIFT_3, StoreManager.Instance.GetSuitIcon( m_iSuitToShow ), null );
	}
	
	public void Setup()
	{
		const float mk_fMinStarX = -0.2784777f;
		const float mk_fMaxStarX = 0.1758003f;
		
		const float mk_fMaxX = -0.055f;
		
		// The default of -1 means the first increment below yields gift number 0.
		m_iCurrentGiftNumber = PlayerPrefs.GetInt( mk_sNumOfGiftGived, -1 );
		m_iNextSuitToUnlock = PlayerPrefs.GetInt( mk_sNextSuitToGift, 0 );
		m_iNumOfLevelCompletedForGift = PlayerPrefs.GetInt( mk_sNumOfLevelsCompleted, 0 );
		m_oStar.transform.GetChild(0).particleSystem.Stop();
		if( m_iNextSuitToUnlock == 0 )
		{
			m_iCurrentGiftNumber++;
			m_iNextSuitToUnlock = StoreManager.Instance.StartNewGiftSuit( m_iCurrentGiftNumber );
			m_iNumOfLevelCompletedForGift = 1;
			PlayerPrefs.SetInt( mk_sNumOfGiftGived, m_iCurrentGiftNumber );
			PlayerPrefs.SetInt( mk_sNextSuitToGift, m_iNextSuitToUnlock );
			PlayerPrefs.SetInt( mk_sNumOfLevelsCompleted, m_iNumOfLevelCompletedForGift );
			PlayerPrefs.Save();
		}
		else
		{
			m_iNumOfLevelCompletedForGift++;
			PlayerPrefs.SetInt( mk_sNumOfLevelsCompleted, m_iNumOfLevelCompletedForGift );
			PlayerPrefs.Save();
		}
		
		// The bar shows progress before the current level. With 3 levels counted out of 5, the
		// ratio is (3-1)/5 = 0.4 and the bar x is Lerp(-0.29, -0.055, 0.4) = -0.196.
		float fRatio = ((float)( m_iNumOfLevelCompletedForGift -1 ))/StoreManager.Instance.GetLevelToCompleteSuitGift( m_iCurrentGiftNumber );
		m_oSuitUnlockBar.transform.localScale = new Vector3( fRatio, 1f, 1f );
		
		Vector3 oVector = m_oSuitUnlockBar.transform.position;
		oVector.x = Mathf.Lerp( mk_fMinX, mk_fMaxX, fRatio );
		m_oSuitUnlockBar.transform.position = oVector;
		
		
		oVector = m_oStar.transform.position;
		oVector.x = mk_fMinStarX + ( mk_fMaxStarX - mk_fMinStarX )*fRatio;
		m_oStar.transform.position = oVector;
	}
	
	const float mk_fTimeToCompleteFill = 2.0f;
	
	public void CheckNextSuitUnlock()
	{
		float fRatio = ((float)( m_iNumOfLevelCompletedForGift -1 ))/StoreManager.Instance.GetLevelToCompleteSuitGift( m_iCurrentGiftNumber );
		float fTargetRatio = ((float)( m_iNumOfLevelCompletedForGift ))/StoreManager.Instance.GetLevelToCompleteSuitGift( m_iCurrentGiftNumber );
		// A full bar would take 2 seconds. Going from 0.4 to 0.6 therefore takes 2 * 0.2 = 0.4
		// seconds.
		float fTimeToComplete = mk_fTimeToCompleteFill*( fTargetRatio - fRatio );
		m_oStar.transform.GetChild(0).particleSystem.Play();
		// The star spins in a loop until BarScaleFinished stops its tweens.
		iTween.RotateBy( m_oStar, iTween.Hash( "z", -1.0 , "time", 1f, "loopType","loop", "easeType","linear" ) );
		iTween.ValueTo( this.gameObject, iTween.Hash( "from", fRatio, "to", fTargetRatio,"time", fTimeToComplete, "onupdate", "UpdateBarScale","onupdatetarget", this.gameObject, "oncomplete", "BarScaleFinished", "oncompletetarget", this.gameObject ) );
	}
}
