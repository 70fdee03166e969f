using UnityEngine;

/// <summary>
/// The fortune wheel shown after a level's final screen. A spin is owed once per level: when Next
/// is pressed on the final screen of a level whose spin has not been taken yet (kept under
/// "Wheel_Spun_" + level name). More spins are bought with coins. A prize is coins, a life or a
/// power-up, added to the store's keys.
/// </summary>
public class FortuneWheel : MonoBehaviour
{
	#region CONSTANTS
	const string mc_sSpunLevel = "Wheel_Spun_";
	const int mc_iSpinPrice = 100;
	const float mc_fSpinTime = 3f;
	const int mc_iSpinTurns = 3;
	/// <summary>The wheel's sectors: these coin prizes, then a life, then a power-up.</summary>
	static readonly int[] mc_aiCoinPrizes = { 25, 50, 100, 250 };
	static readonly PowerUpType[] mc_aePowerUpPrizes = { PowerUpType.UNBEATABLE, PowerUpType.NO_MORE_FALL, PowerUpType.COLOR_MEMORY, PowerUpType.FREEZING_TIMER, PowerUpType.TAP_PORTALS };
	static readonly LocalizedText.eLocalizedText[] mc_aePowerUpNames = { LocalizedText.eLocalizedText.LT_PU_UNBEATABLE, LocalizedText.eLocalizedText.LT_PU_NO_MORE_FALL, LocalizedText.eLocalizedText.LT_PU_COLOR, LocalizedText.eLocalizedText.LT_PU_FREEZE, LocalizedText.eLocalizedText.LT_PU_PORTAL };
	#endregion

	#region SINGLETON
	static FortuneWheel m_scpInstance;
	static GameObject m_oInstance;

	public static FortuneWheel Instance { get { LookForData(); return m_scpInstance; } }

	static void LookForData()
	{
		if( m_oInstance == null )
		{
			m_oInstance = GameObject.Find( "FortuneWheel" );
			if( m_oInstance == null ) return;
			m_scpInstance = m_oInstance.GetComponent<FortuneWheel>();
		}
	}
	#endregion

	#region INSPECTOR
	public GameObject m_oWheelGUI;
	/// <summary>Turns about its z axis; sector i is centred at (i + 0.5) / sectors of a turn.</summary>
	public GameObject m_oWheel;
	public sGUILabel m_oPrizeLabel;
	#endregion

	#region MEMBERS
	int m_iSpinsOwed = 0;
	bool m_bSpinning = false;
	string m_sPrize;
	#endregion

	#region METHODS
	/// <summary>True when this level's spin is owed: the wheel is then shown instead of the final screen.</summary>
	public bool CheckShowWheel()
	{
		if( PlayerPrefs.GetInt( mc_sSpunLevel + Application.loadedLevelName, 0 ) == 1 )
			return false;

		m_iSpinsOwed = 1;
		Timer.Instance.ShowInterface( false );
		m_oPrizeLabel.text = string.Empty;
		m_oWheelGUI.SetActive( true );
		return true;
	}

	/// <summary>Spins once for an owed spin: the prize is given now and shown when the wheel stops.</summary>
	public void StartTouchingWheel()
	{
		if( m_bSpinning || m_iSpinsOwed == 0 )
			return;

		m_iSpinsOwed--;
		m_bSpinning = true;
		PlayerPrefs.SetInt( mc_sSpunLevel + Application.loadedLevelName, 1 );

		int iSectors = mc_aiCoinPrizes.Length + 2;
		int iSector = Random.Range( 0, iSectors );
		GivePrize( iSector );

		float fTurnNow = m_oWheel.transform.localRotation.eulerAngles.z / 360f;
		float fTurns = mc_iSpinTurns + ( iSector + 0.5f ) / iSectors - fTurnNow;
		iTween.RotateBy( m_oWheel, iTween.Hash( "amount", new Vector3( 0, 0, fTurns ), "time", mc_fSpinTime, "easeType", "easeOutCubic", "oncomplete", "WheelStopped", "oncompletetarget", gameObject ) );
	}

	/// <summary>Buys one more spin and starts it; refused with an advice when coins are short.</summary>
	public void BuyMoreSpinPressed()
	{
		if( !StoreManager.Instance.SpendCoins( mc_iSpinPrice, null ) )
			return;
		m_iSpinsOwed++;
		StartTouchingWheel();
	}

	/// <summary>With bGoOn the game goes on to the next level (or the menu) as Next would have.</summary>
	public void HideWheel( bool bGoOn )
	{
		m_oWheelGUI.SetActive( false );
		if( bGoOn )
		{
			GameControl.Instance.BackFromWheel();
		}
	}
	#endregion

	#region METHODS - PRIVATES
	void GivePrize( int iSector )
	{
		if( iSector < mc_aiCoinPrizes.Length )
		{
			StoreManager.Instance.AddCoins( mc_aiCoinPrizes[iSector] );
			m_sPrize = Localizer.Instance.GetText( (int)LocalizedText.eLocalizedText.LT_WHEEL_PRIZE_COINS ).Replace( "[1]", "" + mc_aiCoinPrizes[iSector] );
		}
		else if( iSector == mc_aiCoinPrizes.Length )
		{
			PlayerPrefs.SetInt( StoreManager.m_ksTotalLife, PlayerPrefs.GetInt( StoreManager.m_ksTotalLife, 0 ) + 1 );
			m_sPrize = Localizer.Instance.GetText( (int)LocalizedText.eLocalizedText.LT_WHEEL_PRIZE_LIFE );
		}
		else
		{
			int iPowerUp = Random.Range( 0, mc_aePowerUpPrizes.Length );
			IngameInterface.Instance.AddPowerUpToOneInGame( (int)mc_aePowerUpPrizes[iPowerUp] );
			m_sPrize = "1 " + Localizer.Instance.GetText( (int)mc_aePowerUpNames[iPowerUp] );
		}
		PlayerPrefs.Save();
	}

	/// <summary>iTween's oncomplete at the end of the spin.</summary>
	void WheelStopped()
	{
		m_bSpinning = false;
		m_oPrizeLabel.SetLocText( LocalizedText.eLocalizedText.LT_ADVICE_WHEEL_PRIZE, m_sPrize );
	}
	#endregion
}
