/*
 * Drives the in-game display: the column of power-up buttons, each with a light and a count label,
 * and the coin counter. Start must run before Show, because Start caches the slot positions,
 * scales the button spacing to the screen ratio and reads the double-coins flag, and Show then
 * lays out the buttons that are available. Power-up counts are stored in PlayerPrefs under
 * StoreManager.m_ksPowerUpSave plus the power-up index, and StoreManager is told after each
 * change. Pressing a button that has no stock pauses the game and opens the in-game shop, and the
 * shop's result comes back through AdvicePowerUpBuyClosed.
 */
using UnityEngine;
using System.Collections.Generic;

/*
 * This class is the "visual" manager for the power up buttons and the coin counter.
 */

public class IngameInterface : MonoBehaviour
{
	
	private const string m_ksAnimScaleDown = "Ani_GUI_ScaleDownStop";
	private const string m_ksAnimScaleUp = "Ani_GUI_ScaleUpStop";
	//Aspect Ratio 3:2
	private const float m_kfOriginalScreenRatio = 0.666666f;
	
	
	/// <summary>
	/// PlayerPrefs key for the coin total kept across levels, unlike m_iCurrentCoinsNumber, which
	/// counts only the current level.
	/// </summary>
	public static string mk_TotalCoins = "TotalCoins";
	
	private static IngameInterface m_scpIstance;
		
	public GameObject m_oIngameInterfaceContaier;
	
	// COINS
	public sGUILabel 	m_oCoinsLabel;
	/// <summary>
	/// Filled in Start from m_aoPU_ButtonsPositoin. Show uses only entry 0, as the top of the
	/// button column.
	/// </summary>
	private List<Vector3> m_avPosition = new List<Vector3>();
	/// <summary>
	/// Column slot for each power-up index. Each entry stays -1 until Show places that button.
	/// </summary>
	private List<int> m_aiPositionIndex = new List<int>();
	
	// POWER UP MANAGER
	public GameObject[] m_aoPUButtons;
	public GameObject[] m_aoPULights;
	public sGUILabel[] m_aoPULabels;
	public Transform[] m_aoPU_ButtonsPositoin;
	
	//to displace power up button
	private float m_fDistanceBetweenPowerUpInteface = 0.1f;
	//current coins number for the given level
	private int m_iCurrentCoinsNumber = 0;
	
	// Power Ups
	private int m_iLastPowerUpSelected = 0;
	
	private bool m_bDoubleCoinsActive = false;
	
	private IngameInterface()
	{
	}
	
	/// <summary>
	/// The instance is found lazily on first access. It is null, and an error is logged, while the
	/// scene has no "SGUI_Root" object.
	/// </summary>
	public static IngameInterface Instance
	{
		get
		{
			LookForData();

			return ( m_scpIstance );
		}
	}
	
	private static void	LookForData()
	{
		if (m_scpIstance == null)
		{
			GameObject	oSGUI_Root;
			
			oSGUI_Root = GameObject.Find("SGUI_Root");
			if (oSGUI_Root != null)
			{
				m_scpIstance = oSGUI_Root.GetComponent<IngameInterface>();
			}
			else{
				Debug.LogError("IngameInterface - Cannot Find SGUI_Root inside the current scene.");
			}
		}
	}
	
	public void Show()
	{
		m_oIngameInterfaceContaier.SetActive(true);
		
		int currentButtonIndex = 0;
		// Power-ups 0 to 4 are stacked in index order and unavailable ones are skipped, so the
		// used slots stay contiguous. Example: with a spacing of 0.1 and only 0 and 2 available,
		// they sit at y and y - 0.1, the dog bell at y - 0.2 and the golden key, if available, at
		// y - 0.3.
		for (int iButtonIndex = 0 ; iButtonIndex < 5 ; iButtonIndex++)
		{	
			if (PowerUpManager.Instance.IsPowerUpAvailable((PowerUpType)iButtonIndex)==true)
			{
				m_aoPUButtons[iButtonIndex].SetActive(true);
				m_aoPULights[iButtonIndex].SetActive(false);
				
				Vector3 vPos = m_avPosition[0];
				vPos.y -= m_fDistanceBetweenPowerUpInteface*currentButtonIndex;
				
				m_aiPositionIndex[iButtonIndex] = currentButtonIndex;
				
				m_aoPUButtons[iButtonIndex].transform.position = vPos;
				
				m_aoPULabels[iButtonIndex].text = "" + PlayerPrefs.GetInt(StoreManager.m_ksPowerUpSave+iButtonIndex, 0);
				currentButtonIndex++;
			}
			else
			{
				m_aoPUButtons[iButtonIndex].SetActive(false);
			}
		}
		
		//Dog Bell
		m_aoPUButtons[6].SetActive(true);
		// Array slot 6 holds the dog bell button. It is shown without an availability check and
		// takes the next free slot after the power-ups.
		m_aoPULights[6].SetActive(false);
				
		Vector3 vPosD = m_avPosition[0];
		vPosD.y -= m_fDistanceBetweenPowerUpInteface*currentButtonIndex;
				
		m_aiPositionIndex[6] = currentButtonIndex;
				
		m_aoPUButtons[6].transform.position = vPosD;
				
		m_aoPULabels[6].text = "" + PlayerPrefs.GetInt(StoreManager.m_ksPowerUpSave+6, 0);
		currentButtonIndex++;
	
		
		// Golden Key
		if (PowerUpManager.Instance.IsPowerUpAvailable(PowerUpType.GOLDEN_KEY)==true)
		{
			// Array slot 5 holds the golden key button, which is placed last, below the dog bell.
			m_aoPUButtons[5].SetActive(true);
			m_aoPULights[5].SetActive(false);
			
			Vector3 vPos = m_avPosition[0];
			vPos.y -= m_fDistanceBetweenPowerUpInteface*currentButtonIndex;
			
			m_aiPositionIndex[5] = currentButtonIndex;
			
			m_aoPUButtons[5].transform.position = vPos;
			
			m_aoPULabels[5].text = "" + PlayerPrefs.GetInt(StoreManager.m_ksPowerUpSave+5, 0);
		}
		else
		{
			m_aoPUButtons[5].SetActive(false);
		}
		
	
		
	}
	
	/// <summary>
	/// Re-reads the counts and the coin total from PlayerPrefs, so values changed while the game
	/// was paused are shown.
	/// </summary>
	public void UpdatePostPause()
	{
		UpdatePowerUpInfo();
		UpdateCoinsInfo();
	}
	
	public void Hide()
	{
		m_oIngameInterfaceContaier.SetActive(false);
	}
	
	/// <summary>
	///CALLBACK button POWER UPS Pressed.
	/// </summary>
	public void Color_PU_Pressed()
	{
		UsePowerUp((int)PowerUpType.COLOR_MEMORY);
	}
	
	public void Portal_PU_Pressed()
	{
		UsePowerUp((int)PowerUpType.TAP_PORTALS);
	}
	
	public void Unbeatable_PU_Pressed()
	{
		UsePowerUp((int)PowerUpType.UNBEATABLE);
	}
	
	public void TimeFreeze_PU_Pressed()
	{
		UsePowerUp((int)PowerUpType.FREEZING_TIMER);
	}
	
	public void NoMoreFall_PU_Pressed()
	{
		UsePowerUp((int)PowerUpType.NO_MORE_FALL);
	}
	
	public void GoldenKeyPressed()
	{
		UsePowerUp((int)PowerUpType.GOLDEN_KEY, true);
	}
	
	public void DogBellPressed()
	{
		UsePowerUp((int)PowerUpType.DOG_BELL);
	}
			
	/// <summary>
	/// Undoes the lit state left by UsePowerUp: every button whose light is on plays the scale-down
	/// animation and has its light turned off.
	/// </summary>
	public void NotUsedPowerUp()
	{
		for (int iIndex = 0 ; iIndex < m_aoPUButtons.Length ; iIndex++)
		{
			if (m_aoPULights[iIndex].activeSelf==true)
			{
				m_aoPUButtons[iIndex].animation.Play(m_ksAnimScaleDown);
				m_aoPULights[iIndex].gameObject.SetActive(false);
			}
		}
	}
	
	/// <summary>
	/// Returns at once unless PowerUpManager says the power-up can launch now. With stock above
	/// zero, it lights and launches the power-up, spends and saves one unit, and updates the label,
	/// the store and the sound; bHide then removes the button, which is done for the golden key.
	/// With zero stock, it remembers the choice, pauses the game and opens the buy dialog.
	/// </summary>
	private void UsePowerUp(int iPowerUp, bool bHide=false)
	{
		if (PowerUpManager.Instance.IsPowerUpLaunchable((PowerUpType)iPowerUp)==false) return;
		
		int iCurrentNumber = PlayerPrefs.GetInt(StoreManager.m_ksPowerUpSave+iPowerUp, 0);
		if (iCurrentNumber>0)
		{
			m_aoPUButtons[iPowerUp].animation.Play(m_ksAnimScaleUp);
			m_aoPULights[iPowerUp].SetActive(true);
			
			PowerUpManager.Instance.Launch((PowerUpType)iPowerUp);
			if (bHide==true) m_aoPUButtons[iPowerUp].SetActive(false);
			
			iCurrentNumber--;
			PlayerPrefs.SetInt(StoreManager.m_ksPowerUpSave+iPowerUp, iCurrentNumber);
			PlayerPrefs.Save();
			
			m_aoPULabels[iPowerUp].text = "" + iCurrentNumber;
			
			StoreManager.Instance.UpdatePowerUpInStore(iPowerUp);
			
			SoundManager.Instance.PlayPowerUpSound(iPowerUp);
		}
		else
		{
			m_iLastPowerUpSelected = iPowerUp;
				
			GameControl.Instance.PauseGame(false);
			
			StoreManager.Instance.ShowBuyPowerUpInGame(iPowerUp, AdvicePowerUpBuyClosed);
		}
	}
	
	/// <summary>
	/// Returns the column slot that Show gave this power-up, or -1 if the button has not been
	/// placed yet.
	/// </summary>
	public int GetPowerUpIndexPosition(int iPowerUp)
	{
		return m_aiPositionIndex[iPowerUp];
	}
	
	/// <summary>
	/// Callback from the shop dialog. After a purchase, it retries the remembered power-up, which
	/// now has stock, and refreshes the labels. The game is unpaused whether or not anything was
	/// bought.
	/// </summary>
	public void AdvicePowerUpBuyClosed(bool bBuySuccess)
	{
		if (bBuySuccess==true)
		{
			UsePowerUp(m_iLastPowerUpSelected, m_iLastPowerUpSelected==(int)PowerUpType.GOLDEN_KEY);
			UpdatePowerUpInfo();
		}
		
		GameControl.Instance.UnpauseGame();
	}
	
	/// <summary>
	/// Grants one unit of a power-up during play, saves it at once, and refreshes the labels and
	/// the store.
	/// </summary>
	public void AddPowerUpToOneInGame(int iPowerUp)
	{
		int iCurrentNumber = PlayerPrefs.GetInt(StoreManager.m_ksPowerUpSave+iPowerUp, 0);
		iCurrentNumber++;
		
		PlayerPrefs.SetInt(StoreManager.m_ksPowerUpSave+iPowerUp, iCurrentNumber);
		PlayerPrefs.Save();
		UpdatePowerUpInfo();
		
		StoreManager.Instance.UpdatePowerUpInStore(iPowerUp);
	}
	
	private void UpdatePowerUpInfo()
	{
		// Only available power-ups get their label refreshed; the others keep their current text.
		for (int iIndex = 0 ; iIndex < (int)PowerUpType.COUNT ; iIndex++)
		{
			if (PowerUpManager.Instance.IsPowerUpAvailable((PowerUpType)iIndex)==false) continue;
			
			m_aoPULabels[iIndex].text = "" + PlayerPrefs.GetInt(StoreManager.m_ksPowerUpSave+iIndex, 0);
		}	 
	}
	
	/// <summary>
	/// Coins.
	/// </summary>
	public int CollectedCoins
	{
		get
		{
			return (m_iCurrentCoinsNumber);
		}
		set
		{
			m_iCurrentCoinsNumber = value;
		}
	}
	
	/// <summary>
	/// Flushes PlayerPrefs, including the coin total written by CollectedCoin, before the level
	/// counter is set back to zero.
	/// </summary>
	public void ResetCoins()
	{
		PlayerPrefs.Save();
		m_iCurrentCoinsNumber = 0;
	}
	
	public void LevelFinished()
	{
		PlayerPrefs.Save();
	}
	
	public void CollectedCoin()
	{
		CollectedCoin(1);
	}
	
	/// <summary>
	/// The doubled amount counts toward both the level counter and the total; for example, 3 coins
	/// with double coins active adds 6 to each. The total is set in PlayerPrefs here but not saved;
	/// ResetCoins and LevelFinished call Save.
	/// </summary>
	public void CollectedCoin(int iCoins)
	{
		if (m_bDoubleCoinsActive==true)
		iCoins = iCoins*2;
		
		m_iCurrentCoinsNumber += iCoins;
		
		int iCurrentCoins = PlayerPrefs.GetInt(mk_TotalCoins) + iCoins;
		m_oCoinsLabel.text = "" + iCurrentCoins;
		PlayerPrefs.SetInt(mk_TotalCoins, iCurrentCoins);
		
	}
	
	private void UpdateCoinsInfo()
	{
		m_oCoinsLabel.text = "" + PlayerPrefs.GetInt(mk_TotalCoins);
	}
	
	/// <summary>
	/// Init and US
	/// </summary>
	private void Start()
	{
		LookForData();
		
		m_iCurrentCoinsNumber = 0;
		
		// The coin label starts from the saved total. The button spacing is then scaled by the
		// camera aspect divided by 0.666666; for example, an aspect of 0.5625 gives 0.1 × 0.84375
		// ≈ 0.084.
		m_oCoinsLabel.text = "" + PlayerPrefs.GetInt(mk_TotalCoins);
		
		//globa be aware of screen ratio
		m_fDistanceBetweenPowerUpInteface *= Camera.mainCamera.aspect / m_kfOriginalScreenRatio;
		
		// Read only once here, so CollectedCoin does not see a change to double coins made later
		// in the level.
		m_bDoubleCoinsActive = StoreManager.Instance.DoubleCoinsActive();
		
		// Adds one cached position and one -1 slot per transform. Show indexes m_aiPositionIndex
		// up to 6, so at least seven transforms are needed.
		for (int i = 0 ; i < m_aoPU_ButtonsPositoin.Length ; i++)
		{
			m_avPosition.Add(
				new Vector3(
					m_aoPU_ButtonsPositoin[i].position.x,
					m_aoPU_ButtonsPositoin[i].position.y,
					m_aoPU_ButtonsPositoin[i].position.z));
			m_aiPositionIndex.Add(-1);
		}
		
		// The interface starts hidden and appears only when Show is called.
		Hide();
	}
	
}
