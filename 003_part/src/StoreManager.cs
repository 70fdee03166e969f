using UnityEngine;
using System;

/// <summary>
/// The economy: coins, suits, power-ups, life packs, world prices and the store screens.
/// Buying with coins is checked against the coin total and saved at once; buying coins, double
/// coins and restoring go through the store's billing. The store is a list of pages browsed by
/// Next/Prev: the coins page, the suit pages (two suits each), one page per power-up and one per
/// life pack; each page shows its section object and fills that section's labels.
/// </summary>
public class StoreManager : MonoBehaviour
{
	#region constants
	public const string m_ksTotalLife		= "TotalLife";
	public const string m_ksPowerUpSave	= "PowerUp_";
	/// <summary>The suit the sheep wears (a SuitId); the classic suit while none is saved.</summary>
	public const string m_ksWornSuit		= "WornSuit";

	const string mk_sSuitBuyed			= "SuitBuyed_";
	const string mk_sDoubleCoins		= "DoubleCoins";
	const string mk_sOfferCoins			= "OfferCoins";
	/// <summary>Same key as MainMenu's follow flag, so the follow reward is given once.</summary>
	const string mk_sTwitterFollowed	= "TwitterFollowed";
	const string mk_sFacebookLiked		= "FacebookLiked";
	const string mk_sYouTubeSubscribed	= "YouTubeSubscribed";
	const string mk_sXGameRewarded		= "XGameRewarded";

	const string mk_sTwitterPage		= "http://twitter.com/ExampleGameAccount";
	const string mk_sYouTubePage		= "http://www.youtube.com/user/ExampleGameAccount";
	const string mk_sXGameSchema		= "examplegame://";
	const string mk_sCoinProductId		= "coins_pack_";
	const string mk_sLifepackText		= "LT_STORE_LIFEPACK_";	// + pack number from 1

	const int mk_iSuitPrice				= 500;
	const int mk_iWorldPrice			= 1500;		// per world: world 1 costs 1500, world 2 3000
	const int mk_iFirstSuitGiftLevels	= 3;
	const int mk_iMoreLevelsEachGift	= 2;
	const int mk_iSocialCoins			= 200;
	const int mk_iXGameCoins			= 500;

	static readonly int[] mk_aiCoinPack			= { 1000, 3000, 7000, 16000, 40000 };	// by tier
	static readonly int[] mk_aiPowerUpPrice		= { 100, 100, 100, 100, 100, 500, 150 };	// by PowerUpType
	static readonly int[] mk_aiLifepackLives	= { 1, 5, 10 };
	static readonly int[] mk_aiLifepackPrice	= { 150, 600, 1000 };

	enum eStoreSection { COINS, SUITS, POWER_UPS, LIFEPACKS }

	const int mk_iFirstSuitPage			= 1;
	const int mk_iFirstPowerUpPage		= mk_iFirstSuitPage + ((int)SuitId.COUNT + 1) / 2;
	const int mk_iFirstLifepackPage		= mk_iFirstPowerUpPage + (int)PowerUpType.COUNT;
	const int mk_iPageCount				= mk_iFirstLifepackPage + 3;	// three life packs
	#endregion

	#region vars
	static StoreManager m_scpInstance;
	static GameObject m_oInstance;

	public GameObject		m_oStoreGUI;
	public GameObject		m_oFreeCoinsGUI;
	public GameObject[]		m_aoSections;			// by eStoreSection, children of m_oStoreGUI
	public sGUILabel[]		m_aoCoinsLabels;
	public Suit[]			m_aoSuits;				// by SuitId
	public sGUIImage[]		m_aoSuitImages;			// the two suits of a suit page
	public sGUILabel[]		m_aoSuitPriceLabels;
	public sGUIImage		m_oPowerUpImage;
	public Texture[]		m_aoPowerUpIcons;		// by PowerUpType
	public sGUILabel		m_oPowerUpCountLabel;
	public sGUILabel		m_oPowerUpPriceLabel;
	public LifePackElement	m_oLifepackElement;
	/// <summary>Template whose label fonts LifePackElement.SetupChildrenParent copies.</summary>
	public GameObject		m_oLifepackElement_Prefab;

	int m_iPage = 0;
	int m_iSuitToShare = 0;
	#endregion

	#region singleton
	public static StoreManager Instance { get { LookForData(); return m_scpInstance; } }

	StoreManager() {}

	static void LookForData()
	{
		if( m_oInstance == null )
		{
			m_oInstance = GameObject.Find( "StoreManager" );
			if( m_oInstance == null ) return;
			m_scpInstance = m_oInstance.GetComponent<StoreManager>();
		}
	}

	void Start()
	{
		for( int i = 0; i < m_aoSuits.Length; i++ )
		{
			m_aoSuits[i].CoinCost = ( i == (int)SuitId.CLASSIC ) ? 0 : mk_iSuitPrice;
		}
		Hide();
	}
	#endregion

	#region screens
	public void Show()
	{
		m_oStoreGUI.SetActive( true );
		m_oFreeCoinsGUI.SetActive( false );
		ShowPage( m_iPage );
	}

	public void Hide()
	{
		m_oStoreGUI.SetActive( false );
		m_oFreeCoinsGUI.SetActive( false );
	}

	/// <summary>Called after OptionController.ResetSavegame has wiped the saved values.</summary>
	public void ResetStore()
	{
		m_iPage = 0;
		UpdateCoinsLabels();
	}

	public void GoToNextStoreSection() { ShowPage( m_iPage + 1 ); }
	public void GoToPrevStoreSection() { ShowPage( m_iPage - 1 ); }
	public void GetMoreCoinsPressed() { ShowPage( 0 ); }

	/// <summary>
	/// Shows the section of the page and fills it; a suit page also sets the indices the two suit
	/// select buttons pass (Actions_LevelInterface reads them when pressed).
	/// </summary>
	void ShowPage( int iPage )
	{
		m_iPage = ( iPage + mk_iPageCount ) % mk_iPageCount;
		eStoreSection eSection = m_iPage < mk_iFirstSuitPage ? eStoreSection.COINS :
			m_iPage < mk_iFirstPowerUpPage ? eStoreSection.SUITS :
			m_iPage < mk_iFirstLifepackPage ? eStoreSection.POWER_UPS : eStoreSection.LIFEPACKS;
		for( int i = 0; i < m_aoSections.Length; i++ )
		{
			m_aoSections[i].SetActive( i == (int)eSection );
		}

		if( eSection == eStoreSection.SUITS )
		{
			int iSuit = ( m_iPage - mk_iFirstSuitPage ) * 2;
			Actions_LevelInterface.instance.iStore_SS_SelectButton_OnMouseUp_iSuitIndex_par0 = iSuit;
			Actions_LevelInterface.instance.iStore_SS_SelectButton_1_OnMouseUp_iSuitIndex_par0 = iSuit + 1;
			for( int i = 0; i < 2; i++ )
			{
				m_aoSuitImages[i].BaseTexture = GetSuitIcon( iSuit + i );
				m_aoSuitPriceLabels[i].text = IsSuiteBuyed( iSuit + i ) ? string.Empty : "" + m_aoSuits[iSuit + i].CoinCost;
			}
		}
		else if( eSection == eStoreSection.POWER_UPS )
		{
			int iPowerUp = m_iPage - mk_iFirstPowerUpPage;
			m_oPowerUpImage.BaseTexture = m_aoPowerUpIcons[iPowerUp];
			m_oPowerUpCountLabel.text = "" + PlayerPrefs.GetInt( m_ksPowerUpSave + iPowerUp, 0 );
			m_oPowerUpPriceLabel.text = "" + mk_aiPowerUpPrice[iPowerUp];
		}
		else if( eSection == eStoreSection.LIFEPACKS )
		{
			int iPack = m_iPage - mk_iFirstLifepackPage;
			m_oLifepackElement.SetupLifepack( mk_aiLifepackLives[iPack], mk_aiLifepackPrice[iPack], iPack, mk_sLifepackText + ( iPack + 1 ) );
		}
		UpdateCoinsLabels();
	}

	void UpdateCoinsLabels()
	{
		foreach( sGUILabel oLabel in m_aoCoinsLabels )
		{
			oLabel.text = "" + GetCoins();
		}
	}
	#endregion

	#region coins
	public static int GetCoins()
	{
		return PlayerPrefs.GetInt( IngameInterface.mk_TotalCoins, 0 );
	}

	public void AddCoins( int iCoins )
	{
		PlayerPrefs.SetInt( IngameInterface.mk_TotalCoins, GetCoins() + iCoins );
		PlayerPrefs.Save();
		UpdateCoinsLabels();
	}

	/// <summary>
	/// Spends the price when the total covers it; otherwise shows the not-enough-coins advice,
	/// whose dismissal goes to onRefused (may be null).
	/// </summary>
	public bool SpendCoins( int iPrice, Action<Advice.AdviceDismissedResult> onRefused )
	{
		if( GetCoins() < iPrice )
		{
			Advice.Instance.ShowAdvice( Advice.AdviceType.CONFIRM, LocalizedText.eLocalizedText.LT_ADVICE_NOT_ENOUGH_COINS, onRefused );
			return false;
		}
		AddCoins( -iPrice );
		return true;
	}

	/// <summary>Any paid purchase also turns double coins on for good.</summary>
	public bool DoubleCoinsActive()
	{
		return PlayerPrefs.GetInt( mk_sDoubleCoins, 0 ) == 1;
	}

	/// <summary>Offer-wall coins already credited; PGSDK credits only what the SDK total adds.</summary>
	public int offerCoins
	{
		get { return PlayerPrefs.GetInt( mk_sOfferCoins, 0 ); }
		set { PlayerPrefs.SetInt( mk_sOfferCoins, value ); PlayerPrefs.Save(); }
	}

	public void BuyCoinsPressed( int iTier )
	{
		StoreBilling.Purchase( mk_sCoinProductId + iTier, bPaid => {
			if( bPaid )
			{
				PlayerPrefs.SetInt( mk_sDoubleCoins, 1 );
				AddCoins( mk_aiCoinPack[iTier] );
			}
			else
			{
				Advice.Instance.ShowAdvice( Advice.AdviceType.CONFIRM, LocalizedText.eLocalizedText.LT_ADVICE_PURCHASE_FAILED, null );
			}
		} );
	}

	/// <summary>Coins are consumed; a restored purchase brings back double coins.</summary>
	public void RestoreStorePressed()
	{
		StoreBilling.Restore( asProducts => {
			if( asProducts.Length > 0 )
			{
				PlayerPrefs.SetInt( mk_sDoubleCoins, 1 );
				PlayerPrefs.Save();
			}
			Advice.Instance.ShowAdvice( Advice.AdviceType.CONFIRM, LocalizedText.eLocalizedText.LT_ADVICE_RESTORE_DONE, null );
		} );
	}

	/// <summary>The end-of-world gift.</summary>
	public void ShowCoinsGiftWorld( int iCoins )
	{
		GiveFreeCoins( iCoins );
	}

	public int GetWorldPrice( int iWorld )
	{
		return iWorld * mk_iWorldPrice;
	}

	void GiveFreeCoins( int iCoins )
	{
		AddCoins( iCoins );
		Advice.Instance.ShowAdvice( Advice.AdviceType.CONFIRM, LocalizedText.eLocalizedText.LT_ADVICE_FREE_COINS_GAIN, "" + iCoins, null );
	}

	/// <summary>Gives the coins only the first time the flag is seen.</summary>
	void RewardOnce( string sFlag, int iCoins )
	{
		if( PlayerPrefs.GetInt( sFlag, 0 ) == 1 ) return;
		PlayerPrefs.SetInt( sFlag, 1 );
		GiveFreeCoins( iCoins );
	}
	#endregion

	#region free coins
	public void GetFreeCoinsPressed()
	{
		m_oStoreGUI.SetActive( false );
		m_oFreeCoinsGUI.SetActive( true );
	}

	public void BackFromGetFreeCoinsPressed()
	{
		m_oFreeCoinsGUI.SetActive( false );
		m_oStoreGUI.SetActive( true );
	}

	public void FreeCoinsFBPressed()
	{
		RewardOnce( mk_sFacebookLiked, mk_iSocialCoins );
		FacebookController.Instance.Like();
	}

	public void FreeCoinsFollowOnTwitterPressed()
	{
		RewardOnce( mk_sTwitterFollowed, mk_iSocialCoins );
		EtceteraCalls.Instance.ShowWebPage( mk_sTwitterPage, false );
	}

	/// <summary>MainMenu's follow button; it keeps the once-only flag itself.</summary>
	public void AfterTwitterPressed()
	{
		GiveFreeCoins( mk_iSocialCoins );
	}

	public void SubscribeYouTubePressed()
	{
		RewardOnce( mk_sYouTubeSubscribed, mk_iSocialCoins );
		EtceteraCalls.Instance.ShowWebPage( mk_sYouTubePage, false );
	}

	public void OfferWallPressed()
	{
		PGSDK.Instance.ShowOfferwall();
	}

	/// <summary>Without internet the free coins page is of no use: back to the store.</summary>
	public void NoInternetAdviceClosed( Advice.AdviceDismissedResult eResult )
	{
		BackFromGetFreeCoinsPressed();
	}

	/// <summary>Cross-promotion replies forwarded by PGSDK: having the other game is rewarded once.</summary>
	public void XGameInstalled()
	{
		RewardOnce( mk_sXGameRewarded, mk_iXGameCoins );
	}

	public void XGameNotInstalled()
	{
		Debug.Log( "StoreManager - cross-promoted game not installed, no reward" );
	}

	/// <summary>The install view closed: ask again whether the game is there now.</summary>
	public void XGameViewClosed()
	{
		PGSDK.Instance.CheckGameInstalled( mk_sXGameSchema );
	}
	#endregion

	#region suits
	public bool IsSuiteBuyed( int iSuit )
	{
		return PlayerPrefs.GetInt( mk_sSuitBuyed + iSuit, iSuit == (int)SuitId.CLASSIC ? 1 : 0 ) == 1;
	}

	/// <summary>Bought, gifted or won: counted in the statistics and offered for sharing.</summary>
	public void SetSuitBuyed( int iSuit )
	{
		if( !IsSuiteBuyed( iSuit ) ) Statistics.AddSheepSuit();
		PlayerPrefs.SetInt( mk_sSuitBuyed + iSuit, 1 );
		PlayerPrefs.Save();
		m_iSuitToShare = iSuit;
	}

	public Texture GetSuitIcon( int iSuit )
	{
		return m_aoSuits[iSuit].m_oSuiteIconTexture;
	}

	/// <summary>The suit the level gift bar works toward: the first one not owned yet.</summary>
	public int StartNewGiftSuit( int iGiftNumber )
	{
		int iSuit = 1;
		while( iSuit < (int)SuitId.COUNT - 1 && IsSuiteBuyed( iSuit ) ) iSuit++;
		return iSuit;
	}

	public int GetLevelToCompleteSuitGift( int iGiftNumber )
	{
		return mk_iFirstSuitGiftLevels + iGiftNumber * mk_iMoreLevelsEachGift;
	}

	/// <summary>
	/// A suit not owned is bought and offered for sharing; an owned one becomes the worn suit, and
	/// picked from the pause menu's store it goes on the sheep at once and the game goes on.
	/// </summary>
	public void SuitButtonPressed( int iSuit )
	{
		if( !IsSuiteBuyed( iSuit ) )
		{
			if( !SpendCoins( m_aoSuits[iSuit].CoinCost, null ) ) return;
			SetSuitBuyed( iSuit );
			ShowPage( m_iPage );
			Advice.Instance.ShowSharePurchaseAdvice( LocalizedText.eLocalizedText.LT_ADVICE_SHARE_SUIT, GetSuitIcon( iSuit ), null );
			return;
		}
		PlayerPrefs.SetInt( m_ksWornSuit, iSuit );
		PlayerPrefs.Save();
		if( GameControl.Instance != null && GameControl.Instance.IsPaused )
		{
			GameObject.Find( "Pfb_BallControl" ).GetComponent<BallControl>().WearSuit();
			GameControl.Instance.SuitSelected_BackToGame();
		}
	}

	public void ShareFacebookSuit()
	{
		FacebookCalls.PostSuit( m_iSuitToShare );
	}

	public void ShareTwitterSuit()
	{
		TwitterCalls.TweetSuit( m_iSuitToShare );
	}
	#endregion

	#region power-ups and lives
	/// <summary>Refreshes the store's count when that power-up's page is shown.</summary>
	public void UpdatePowerUpInStore( int iPowerUp )
	{
		if( m_iPage == mk_iFirstPowerUpPage + iPowerUp ) ShowPage( m_iPage );
	}

	public void PowerUpButtonPressed()
	{
		int iPowerUp = m_iPage - mk_iFirstPowerUpPage;
		Advice.Instance.ShowBuyItemAdvice( LocalizedText.eLocalizedText.LT_ADVICE_BUY_ITEM, "" + mk_aiPowerUpPrice[iPowerUp], eResult => {
			if( eResult == Advice.AdviceDismissedResult.OK ) BuyPowerUp( iPowerUp, null );
		} );
	}

	/// <summary>In a level, with none left: onClosed(true) once bought, false otherwise.</summary>
	public void ShowBuyPowerUpInGame( int iPowerUp, Action<bool> onClosed )
	{
		Advice.Instance.ShowBuyItemAdvice( LocalizedText.eLocalizedText.LT_ADVICE_BUY_ITEM, "" + mk_aiPowerUpPrice[iPowerUp], eResult => {
			if( eResult != Advice.AdviceDismissedResult.OK ) onClosed( false );
			else if( BuyPowerUp( iPowerUp, eRefused => onClosed( false ) ) ) onClosed( true );
		} );
	}

	bool BuyPowerUp( int iPowerUp, Action<Advice.AdviceDismissedResult> onRefused )
	{
		if( !BuyItem( mk_aiPowerUpPrice[iPowerUp], m_ksPowerUpSave + iPowerUp, 1, onRefused ) ) return false;
		UpdatePowerUpInStore( iPowerUp );
		return true;
	}

	public void LifepackButtonPressed()
	{
		int iPack = m_oLifepackElement.GetPackIndex();
		Advice.Instance.ShowBuyItemAdvice( LocalizedText.eLocalizedText.LT_ADVICE_BUY_ITEM, "" + mk_aiLifepackPrice[iPack], eResult => {
			if( eResult == Advice.AdviceDismissedResult.OK ) BuyLifepack( iPack, null );
		} );
	}

	/// <summary>
	/// The ball died with no life saved: the smallest pack is offered. Lives already there (bought
	/// in the store meanwhile) answer true at once. Short of coins, the advice leads to the store;
	/// coming back from it GameControl offers again, and closing the offer ends the game.
	/// </summary>
	public void BuyMoreLifeForSave( Action<bool> onClosed )
	{
		if( PlayerPrefs.GetInt( m_ksTotalLife, 0 ) > 0 ) { onClosed( true ); return; }
		Advice.Instance.ShowBuyItemAdvice( LocalizedText.eLocalizedText.LT_ADVICE_BUY_ITEM, "" + mk_aiLifepackPrice[0], eResult => {
			if( eResult != Advice.AdviceDismissedResult.OK ) onClosed( false );
			else if( BuyLifepack( 0, eRefused => GameControl.Instance.ShowStorePressed() ) ) onClosed( true );
		} );
	}

	bool BuyLifepack( int iPack, Action<Advice.AdviceDismissedResult> onRefused )
	{
		return BuyItem( mk_aiLifepackPrice[iPack], m_ksTotalLife, mk_aiLifepackLives[iPack], onRefused );
	}

	/// <summary>The buy dialog's quantity of an item: its price spent, its units added to sKey.</summary>
	bool BuyItem( int iPrice, string sKey, int iUnits, Action<Advice.AdviceDismissedResult> onRefused )
	{
		int iQuantity = Advice.Instance.BuyItemQuantity;
		if( !SpendCoins( iPrice * iQuantity, onRefused ) ) return false;
		PlayerPrefs.SetInt( sKey, PlayerPrefs.GetInt( sKey, 0 ) + iUnits * iQuantity );
		PlayerPrefs.Save();
		return true;
	}
	#endregion
}
