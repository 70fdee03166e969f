using UnityEngine;

/* This class simply manage the level menu all over the functionality such as navigation through the back menu 
 * using the swipe manager which simply move the scroll panel. 
 * The level menu is actually managed by some info administratively speaking including a tree structure with info about 
 * its structure. 
 * */

public class LevelMenu : MonoBehaviour
{
	
	/// <summary>
	/// GetCollectedStarsInWorld always sums ten levels, so every world's level list needs at least
	/// ten names.
	/// </summary>
	private const int m_kNumOfLevelsInWorld = 10;
	
	public GameObject m_oLevelMenuGUI;
	
	//information of the levels in the menu
	public Texture[] 			m_aoLevelMenusBackgrounds;	
	public sGUIImage 			m_oLevelBackgroundImage;
		
	[System.Serializable]
	public class LevelsGroup	{
		public string[]	m_asWorld_AssociatedLevels;
	}
	public LevelsGroup[]		m_aoLevelsGroups;
	
	public string[][]	m_sTest;
		
	public LevelBox[] 			m_aoLevelBox;	
	
	public Swipe	m_oSwipeManager;
	
	private	int					m_iSelectedWorld;

	public GameObject m_oBkgMusic;
		
	private bool m_bMenuActivated = false;
	
	private GameObject m_oLoadingScreen = null;
	
	// Use this for initialization
	void Start () 
	{
		// This object receives Loading_LoadLevel by SendMessage when a box is pressed.
		m_oLoadingScreen = GameObject.Find(SU_Objects.m_sGUIRoot);
		m_oLevelMenuGUI.SetActive(false);
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}
	private void LevelMenu_UpdateLockedBoxes()
	{
		// The first UnlockedLevels boxes open. With a value of 4, boxes 0 to 3 are unlocked and
		// the rest are locked.
		int iMaxLevToShow = OptionController.UnlockedLevels;

		for (int i = 0 ; i < m_aoLevelBox.Length ; i++)
		{
			if (i < iMaxLevToShow)
			{
				int iStarsToShow = OptionController.GetLevelStars(GetLevelName(i));
				m_aoLevelBox[i].SetUnlocked(iStarsToShow);
			}
			else{
				m_aoLevelBox[i].SetLocked();
			}
		}
	}
				
	/* Methods called by external class
	 * First, is necessary to initialize some information such as the current World, The World Menu, and Collected Times
	 * After that, the interacction is fairly simple, Show() and Hide() calling.
	 * */
	
	public void ShowAndActive(int iWolrdIndex)
	{			
		// The world is set before the boxes refresh, because box level names are taken from
		// m_iSelectedWorld.
		OptionController.CurrentWorld = iWolrdIndex;
		m_iSelectedWorld = iWolrdIndex;
		
		this.m_oLevelMenuGUI.SetActive(true);
		m_bMenuActivated = true;
		
		m_oLevelBackgroundImage.BaseTexture = m_aoLevelMenusBackgrounds[iWolrdIndex];
		
		LevelMenu_UpdateLockedBoxes();
	}
	
	public void Hide()
	{
		this.m_oLevelMenuGUI.SetActive(false);
		
		m_oSwipeManager.Swipe_Disable();
		
		m_bMenuActivated = false;
	}
	
	/* this method is used to show the total stars collected 
	 * */
	
	public int GetCollectedStarsInWorld(int iWorld)
	{
		int iStarsAcc = 0;

		for (int itLevels = 0 ; itLevels < m_kNumOfLevelsInWorld ; itLevels++)
		{
			iStarsAcc += OptionController.GetLevelStars(GetLevelName(itLevels, iWorld));
		}
		
		return iStarsAcc;
	}			
	
	/// <summary>
	/// A world of -1 means the world currently shown.
	/// </summary>
	private string GetLevelName(int iBoxId, int iWorld=-1)
	{
		if (iWorld==-1)
		{
			iWorld = m_iSelectedWorld;
		}
		
		return m_aoLevelsGroups[iWorld].m_asWorld_AssociatedLevels[iBoxId];
	}
	
	/*
	 * This method is called directly from the levels boxes. 
	 * */
	public void BoxPressed(int iBoxId) 
	{
		// Ignores presses after Hide or after a box was already pressed, so a double tap starts
		// only one load.
		if (!m_bMenuActivated)
		{
			return;
		}
		
		// Levels are counted from 1, so box 0 is level 1.
		OptionController.CurrentLevel = iBoxId+1;
		OptionController.IsFromMenuLevel = true;
				
		m_bMenuActivated = false;
		
		//Load next scene
		m_oLoadingScreen.SendMessage("Loading_LoadLevel", GetLevelName(iBoxId));
	}

}
