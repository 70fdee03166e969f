using UnityEngine;

/// <summary>
/// The world choice in the main menu (on "WorldMenu"). World 0 is always open; another opens once
/// bought with coins (PlayerPrefs "Unlocked_World_" + n is 1, as GameControl reads it). A stamp of
/// an open world opens its level menu; a locked one offers to buy it.
/// </summary>
public class WorldMenu : MonoBehaviour
{
	#region CONSTANTS
	const string mc_sWorldUnlocked = "Unlocked_World_";
	#endregion

	#region INSPECTOR
	public GameObject m_oWorldGUI;
	public LevelMenu m_oLevelMenu;
	/// <summary>Lock image of each world's stamp, by world index; shown while the world is locked.</summary>
	public GameObject[] m_aoStampLocks;
	#endregion

	#region MEMBERS
	int m_iWorldToBuy;
	#endregion

	#region PROPERTIES
	public bool IsWorldGUIActive { get { return m_oWorldGUI.activeSelf; } }
	#endregion

	#region MESSAGES
	void ShowAndActive()
	{
		m_oWorldGUI.SetActive( true );
		UpdateStampLocks();
	}

	void HideAndStop()
	{
		m_oWorldGUI.SetActive( false );
	}
	#endregion

	#region METHODS
	/// <summary>Shows the stamps locked again, as the reset save holds them.</summary>
	public void ResetWorldMenu()
	{
		UpdateStampLocks();
	}

	/// <summary>A stamp button's action; iWorld counts from 0.</summary>
	public void StampPressed( int iWorld )
	{
		if( IsWorldUnlocked( iWorld ) )
		{
			m_oLevelMenu.ShowAndActive( iWorld );
			return;
		}
		m_iWorldToBuy = iWorld;
		Advice.Instance.ShowAdvice( Advice.AdviceType.QUESTION, LocalizedText.eLocalizedText.LT_ADVICE_BUY_WORLD, "" + StoreManager.Instance.GetWorldPrice( iWorld ), BuyWorldAnswered );
	}

	#endregion

	#region METHODS - PRIVATES
	void BuyWorldAnswered( Advice.AdviceDismissedResult eResult )
	{
		if( eResult != Advice.AdviceDismissedResult.YES )
			return;

		if( !StoreManager.Instance.SpendCoins( StoreManager.Instance.GetWorldPrice( m_iWorldToBuy ), null ) )
			return;
		PlayerPrefs.SetInt( mc_sWorldUnlocked + m_iWorldToBuy, 1 );
		PlayerPrefs.Save();
		UpdateStampLocks();
		m_oLevelMenu.ShowAndActive( m_iWorldToBuy );
	}

	bool IsWorldUnlocked( int iWorld )
	{
		return iWorld == 0 || PlayerPrefs.GetInt( mc_sWorldUnlocked + iWorld, 0 ) == 1;
	}

	void UpdateStampLocks()
	{
		for( int i = 0; i < m_aoStampLocks.Length; i++ )
		{
			m_aoStampLocks[i].SetActive( !IsWorldUnlocked( i ) );
		}
	}
	#endregion
}
