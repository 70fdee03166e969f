/*
 * Runs the title screen and moves between it and the world menu, store, options and credits,
 * keeping the current screen in m_eMenuStatus. Going to or back from the world menu takes two
 * camera fades: PlayButton_Pressed or MainMenu_BackPressed dims the screen, then
 * MainMenu_CameraFadeOutFinished fades it back in. Depending on m_bBackRequested, it either opens
 * m_oNextMenu or restores the main GUI and hides that submenu. Store, options and credits switch
 * at once, without fading. Other handlers open web pages, run a two-question save reset, and ask
 * before quitting when the back key is pressed on the main screen.
 */
using UnityEngine;

public class MainMenu : MonoBehaviour 
{
	private enum MenuButtons {Play=0, Achievements, Options, GiftThisApp, FacebookPage}
	
	public enum MenuStatus {MainScreen=0, World=1, Achievements, Options, Level, Credits, Store, FreeCoins}
	
	/// <summary>
	/// The credits scroll upward in local units from this y until they reach
	/// m_fMaxCreditTextPosition, then restart from here.
	/// </summary>
	private const float 	m_fInitialCreditTextPosition = -1.3f;
	private const float 	m_fMaxCreditTextPosition = 2.3f;
	private const float 	m_fOutOfScreen = 100.0f;

	
	/// <summary>
	/// Length in seconds of each fade step, passed to iTween as "time".
	/// </summary>
	private const float		m_fFadeTime = 0.166f;
	
	/// <summary>
	/// PlayerPrefs key set to 1 after the first Twitter press, so the store hook runs only once.
	/// </summary>
	private const string	m_ksTwitter 		= "TwitterFollowed";
	private const string	m_sTwitterPage 		= "http://twitter.com/ExampleGameAccount";
	private const string	m_ksLantaRaWebsite 	= "http://studio.example/";
	
	public GameObject        m_oOptionMenu = null;
	public GameObject 		m_oCredits = null;
	public GameObject    	m_oCreditsLabel;
	public float			m_fCreditsVelocity;
	public GameObject[] 	m_aoMenuButtons = null;
	public GameObject		m_oBackButton;
	public sGUIButton 	m_oGameCenterButton;
	public GameObject[] 	m_aoMainBackGround = null;
	public GameObject[] 	m_aoBackGrounds = null;
	
	public float 			m_fLevelMenuXPos = 0.0f;
	
	public string       m_sIPad2Background = null;
	public string       m_sIPad2BackgroundFromBoot = null;
	public GameObject   m_oBackGroundFromBoot = null;
	
	public GameObject 		m_oStoreGUI;
	
	public AnimChangeByDifferentSpawn m_oAnimatedDog;
	
	/// <summary>
	/// Screen currently shown. Update offers to quit only while this is MainScreen.
	/// </summary>
	private MenuStatus  	m_eMenuStatus = MenuStatus.MainScreen;
	
	private Vector3			m_vBackOriginalPos;
	
	/// <summary>
	/// Submenu to open after the fade. MainMenu_Show also hides it on the way back.
	/// </summary>
	private GameObject		m_oNextMenu = null;
	/// <summary>
	/// Tells the fade callback whether the running fade goes back to the main screen or into
	/// m_oNextMenu.
	/// </summary>
	private bool			m_bBackRequested = false;
	
	private bool			m_bAdviceForGiftApp;
	
	/// <summary>
	/// While true, Update scrolls the credits every frame.
	/// </summary>
	private bool            m_bCreditsAnim = false;
	
	private TimerUtils		m_oTimer;
	
	public GameObject[] m_oHideBack;
	
	// World Menu
	public GameObject	m_oWorldMenu = null;	
	
	private GameObject		m_oMainMenuGUI;
	
	private sGUIRoot            m_scrGuiRoot = null;
	
	// Use this for initialization
	void Start () 
	{
		m_oGameCenterButton.gameObject.SetActive(false);
		
		foreach (GameObject i_oHindeBack in m_oHideBack)
		{
			i_oHindeBack.SetActive(false);
		}
		
		gameObject.AddComponent<TimerUtils>();
		m_oTimer = gameObject.GetComponent<TimerUtils>();
		
		// These objects are looked up by name, and the result replaces any m_oWorldMenu value set
		// in the inspector.
		m_oMainMenuGUI = GameObject.Find(SU_Objects.m_sMainMenuGUI);
		
		m_oWorldMenu = GameObject.Find(SU_Objects.m_sWorldMenu);
		
		GameObject	oRootN = GameObject.Find(SU_Objects.m_sGUIRoot);
		m_scrGuiRoot = oRootN.GetComponent<sGUIRoot>();
		
		OptionController.SetupFirstTimeValues();		
		Screen.sleepTimeout = SleepTimeout.SystemSetting;
		
		iTween.CameraFadeAdd();
		
		// Returning from a level's menu jumps straight into the world menu with no fade. The flag
		// is cleared afterwards, so the next load starts on the main screen.
		if (OptionController.IsFromMenuLevel == true)
		{
			// World
			m_eMenuStatus = MenuStatus.World;
			m_oNextMenu = m_oWorldMenu;
			StoreManager.Instance.Hide();
			MainMenu_GotToSubMenu(m_oNextMenu, m_eMenuStatus);
		}
		
		OptionController.IsFromMenuLevel = false;
		
		
		m_oOptionMenu.SetActive(false);
		m_oCredits.SetActive(false);
		
		// Music starts only if a "MenuMusic" object exists and music is enabled.
		GameObject	oMusic = GameObject.Find("MenuMusic");
		if (oMusic && OptionController.MusicOn)
		{			
			oMusic.SendMessage("AudioFader_Play");
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (m_bCreditsAnim)
		{
			AnimateCredits();
		}
		
		// The device's back key on the main screen asks whether to quit.
		if (Input.GetKeyDown(KeyCode.Escape) && m_eMenuStatus == MenuStatus.MainScreen)
		{
			Advice.Instance.ShowAdvice(Advice.AdviceType.QUESTION, LocalizedText.eLocalizedText.LT_ADVICE_QUIT, AdviceQuit);
		}
	}
	
	void	AnimateCredits()
	{	
		// Each frame the label moves up by |velocity × deltaTime|; the absolute value keeps it
		// rising even with a negative velocity. Example: a velocity of 0.5 at 50 frames per second
		// adds 0.01 per frame, so the 3.6-unit run from -1.3 to 2.3 takes about 7.2 seconds before
		// the label wraps.
		float fActualPosition = m_oCreditsLabel.transform.localPosition.y;
		float fVelocity = m_fCreditsVelocity;
		
		if (fActualPosition >= m_fMaxCreditTextPosition)
		{
			ResetCreditsLabelPos();
		}
		else
		{
			float fPixelsToDisplace = Mathf.Abs(fVelocity * Time.deltaTime);
			float fNewPosition = fActualPosition + fPixelsToDisplace;
			
			m_oCreditsLabel.transform.localPosition = new Vector3(m_oCreditsLabel.transform.localPosition.x, fNewPosition, m_oCreditsLabel.transform.localPosition.z);
		}
		
	}
	
	void	ResetCreditsLabelPos()
	{
		m_oCreditsLabel.transform.localPosition = new Vector3(m_oCreditsLabel.transform.localPosition.x, m_fInitialCreditTextPosition, m_oCreditsLabel.transform.localPosition.z);
	}
	
	// Methods used to change Menu back and to.
	void MainMenu_CameraFadeInFinished()
	{
	}
	
	/// <summary>
	/// Called by iTween when the dimming fade ends. It starts the fade back to clear and switches
	/// screens right away, while the screen is still dimmed.
	/// </summary>
	void MainMenu_CameraFadeOutFinished()
	{
		// Back and start fade in
		iTween.CameraFadeTo(iTween.Hash("amount", 0.0f, "time", m_fFadeTime, "oncomplete", "MainMenu_CameraFadeInFinished", "oncompletetarget", gameObject));
		
		if ( m_bBackRequested == false)
		{
			Debug.Log("No m_bBackRequested Go to sub menu..");
			// Set elements of GUI POST BACK
			MainMenu_GotToSubMenu(m_oNextMenu, m_eMenuStatus);
		}
		else
		{
			Debug.Log("Main menu show..");
			// Set elements of MAIN POST BACK
			MainMenu_Show();
			m_bBackRequested = false;
		}
	}
	
	/// <summary>
	/// Passes the language index to every non-null menu button.
	/// </summary>
	public void MainManu_UpdateLang(int iLang)
	{
		for (int i = 0 ; i < m_aoMenuButtons.Length ; i++)
		{
			if (m_aoMenuButtons[i] != null)
			{
				m_aoMenuButtons[i].SendMessage("MenuButton_SwitchToLang", iLang);
			}
		}
	}
	
	/* From Menu Manager */
	void MenuManager_ButtonTouched_Wait()
	{
		// Each button receives its own index with the disable message.
		for (int i = 0 ; i < m_aoMenuButtons.Length ; i++)
		{
			m_aoMenuButtons[i].SendMessage("MenuButton_DisableTouch", i);
		}
	}

	public void FacebookButton_Pressed()
	{
		Flurry.Instance.LogEvent("Facebook pressed from pause menu");
		
		m_scrGuiRoot.ResetForMenuChange();
		
		FacebookController.Instance.Like();
	}	

	#region TWITTER.
	
	public void TwitterButton_Pressed()
	{
		Flurry.Instance.LogEvent("Twitter pressed from pause menu");
		
		m_scrGuiRoot.ResetForMenuChange();
		
		// Only the first press saves the flag and notifies the store; the page opens on every
		// press.
		if (PlayerPrefs.GetInt(m_ksTwitter, 0) != 1)
		{
			PlayerPrefs.SetInt(m_ksTwitter, 1);
            PlayerPrefs.Save();
			StoreManager.Instance.AfterTwitterPressed();
		}
		
		EtceteraCalls.Instance.ShowWebPage(m_sTwitterPage, false);
	}
	
	#endregion
	
	public void LantaRaLogo_Pressed()
	{
		m_scrGuiRoot.ResetForMenuChange();
		EtceteraCalls.Instance.ShowWebPage(m_ksLantaRaWebsite, false);
	}

	/// <summary>
	/// Sets the target screen before dimming to 0.5; the switch itself happens in
	/// MainMenu_CameraFadeOutFinished.
	/// </summary>
	public void PlayButton_Pressed() 
	{
		// World
		m_eMenuStatus = MenuStatus.World;
		m_oNextMenu = m_oWorldMenu;
		StoreManager.Instance.Hide();
		
		iTween.CameraFadeTo(iTween.Hash("amount", 0.5f, "time", m_fFadeTime, "oncomplete", "MainMenu_CameraFadeOutFinished", "oncompletetarget", gameObject));		
	}
	
	/// <summary>
	/// The store replaces the main GUI directly, and BackFromStorePressed reverses this.
	/// </summary>
	public void MainMenu_ShowStorePressed()
	{		
		m_scrGuiRoot.ResetForMenuChange();
		
		m_oMainMenuGUI.SetActive(false);
		
		m_eMenuStatus = MenuStatus.Store;
		Flurry.Instance.LogEvent("Store pressed from main menu");
		
		StoreManager.Instance.Show();
	}
	
	public void BackFromStorePressed()
	{
		m_scrGuiRoot.ResetForMenuChange();
		
		m_eMenuStatus = MenuStatus.MainScreen;
		
		m_oMainMenuGUI.SetActive(true);
		
		StoreManager.Instance.Hide();
	}
	
	public void OptionMenuPressed()
	{
		m_scrGuiRoot.ResetForMenuChange();
		
		m_oOptionMenu.SetActive(true);
		// The animated dog stays hidden while options are open; BackFromOptionPressed shows it
		// again.
		m_oAnimatedDog.gameObject.SetActive(false);
		OptionManager.Instance.ShowOptions();
		
		m_eMenuStatus = MenuStatus.Options;
				
		Flurry.Instance.LogEvent("Option pressed from main menu");
	}	
	
	/// <summary>
	/// First of two confirmations. Any open advice is discarded before the question is asked.
	/// </summary>
	public void ResetPressed()
	{
		Advice.Instance.DiscardAdvice();
		Advice.Instance.ShowAdvice(Advice.AdviceType.QUESTION, LocalizedText.eLocalizedText.LT_ADV_RESET_1, ResetConfirmPressed);
	}
	
	public void CreditsPressed()
	{
		m_scrGuiRoot.ResetForMenuChange();
		
		m_eMenuStatus = MenuStatus.Credits;
		
		m_oCredits.SetActive(true);
		
		ResetCreditsLabelPos();
		
		m_bCreditsAnim = true;
	}

	/// <summary>
	/// Leaving the credits stops the scroll and sets the status to Options rather than MainScreen.
	/// </summary>
	public void BackFromCreditsPressed()
	{
		m_scrGuiRoot.ResetForMenuChange();
		
		m_eMenuStatus = MenuStatus.Options;
		
		m_bCreditsAnim = false;
		
		m_oCredits.SetActive(false);
	}
	
	private void ResetFinalConfirm()
	{
		Advice.Instance.ShowAdvice(Advice.AdviceType.QUESTION, LocalizedText.eLocalizedText.LT_ADV_RESET_2, ResetFinalConfirmPressed);
	}
	
	/// <summary>
	/// On accept, the first dialog is cleared but its background stays, and the timer asks the
	/// second question 0.1 s later.
	/// </summary>
	private void	ResetConfirmPressed(Advice.AdviceDismissedResult eDismissResult)
	{
		if ( eDismissResult == Advice.AdviceDismissedResult.ADR_ACCEPT )
		{
			Advice.Instance.DiscardAdvice();
			Advice.Instance.ShowBackground();
			
			m_oTimer.Start(0.1f, ResetFinalConfirm, false);
		}
		
	}
	
	/// <summary>
	/// Only a second accept wipes the save, store, option and world menu data. The world menu is
	/// found by the object name "WorldMenu".
	/// </summary>
	private void	ResetFinalConfirmPressed(Advice.AdviceDismissedResult eDismissResult)
	{
		if ( eDismissResult == Advice.AdviceDismissedResult.ADR_ACCEPT )
		{
			OptionController.ResetSavegame();
			StoreManager.Instance.ResetStore();
			OptionManager.Instance.ResetOption();
			WorldMenu worldMenu = GameObject.Find("WorldMenu").GetComponent<WorldMenu>();
			worldMenu.ResetWorldMenu();
		}
	}
	
	public void BackFromOptionPressed()
	{
		OptionManager.Instance.HideOptions();
		
		m_eMenuStatus = MenuStatus.MainScreen;
		
		m_oOptionMenu.SetActive(false);
		m_oAnimatedDog.gameObject.SetActive(true);
	}
	public void    AchievementButtonPressed()
	{
		m_scrGuiRoot.ResetForMenuChange();
		
		AchievementManager.ShowAchievement();
	}
	
	/// <summary>
	/// On accept, it hides the dialog and the main GUI and quits after 0.1 s. Any other answer just
	/// closes the dialog.
	/// </summary>
	public void AdviceQuit(Advice.AdviceDismissedResult eDismissResult)
	{
   		if ( eDismissResult == Advice.AdviceDismissedResult.ADR_ACCEPT )
    	{			
            Advice.Instance.m_oAdviceGUI.SetActive(false);
			m_oMainMenuGUI.SetActive(false);
			
			m_oTimer.Start(0.1f, Quit, false);

		}
		else
		{
			Advice.Instance.m_oAdviceGUI.SetActive(false);
			m_scrGuiRoot.ResetForMenuChange();
		}
	}
	
	void Quit()
	{
	   Debug.Log("QUIT");
		
		Application.Quit();
	}
	
	// Implementation of the behaviour of the back button. Using iTween to fade the camera before showing the main menu again.
	public void MainMenu_BackPressed()
	{
		// Set before the fade so MainMenu_CameraFadeOutFinished takes the return branch; that
		// branch clears the flag again.
		m_bBackRequested = true;
		
		// Fade out
		m_eMenuStatus = MenuStatus.MainScreen;
		iTween.CameraFadeTo(iTween.Hash("amount", 0.5f, "time", m_fFadeTime, "oncomplete", "MainMenu_CameraFadeOutFinished", "oncompletetarget", gameObject));
}
	
	private void	MainMenu_Show()
	{
		// GUI & State
		// Restore state to main menu.
		m_eMenuStatus = MenuStatus.MainScreen;
	
		m_scrGuiRoot.ResetForMenuChange();
	
		m_oMainMenuGUI.SetActive(true);
		
		// Hides the submenu last stored in m_oNextMenu.
		m_oNextMenu.SendMessage("HideAndStop");
	}
	
	private void	MainMenu_GotToSubMenu(GameObject oSubMenu, MenuStatus eNewStatus)
	{
		m_scrGuiRoot.ResetForMenuChange();
		
		m_oMainMenuGUI.SetActive(false);
		
		// Show menu here
		Debug.Log("Sub menu = " + oSubMenu.name);
		oSubMenu.SendMessage("ShowAndActive");
	}
	
	/// <summary>
	/// True when the WorldMenu component on m_oWorldMenu reports its GUI as active.
	/// </summary>
	public bool IsWorldMenuActive {
		get {			
			if (m_oWorldMenu.GetComponent<WorldMenu>().IsWorldGUIActive)
			{
				return true;
			}
			
			return false;
		}
	}
	
	public MenuStatus eMenuStatus {
		
		get { return m_eMenuStatus; }
		
		// The value is written only when it differs from the current status.
		set {
			if (value != m_eMenuStatus)
			{
				m_eMenuStatus = value;
			}
		}
	}
}
