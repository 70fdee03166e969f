using UnityEngine;
using System.Collections;

/* This class is responsible of loading methods and its implies an UI screen that gets visible when a level ir reloaded. 
 * It may also change the music state secult to what we need.
 * */

public class LoadingScreen : MonoBehaviour 
{
	
	public GameObject 		m_oLoadingScreen;
	public bool				m_bVisibleAtLoad;

	public bool 			m_bUseMusic = true;
	
	// Specifically used for when a level is ended and back to the level menu. Makes the loading screen visible.
	public bool 			m_bIsInLevelMenu = false;
	
	public GameObject[]     m_aoObjectToWarnAboutLoadingFinished;
	
	public bool				m_bIsMidLoading = false;
	
	private TimerUtils		m_oTimer;
	private bool			m_bMustWarnForExit;
	
	private GameObject 		m_oMenuMusic = null;
	
	// Use this for initialization
	void Start () 
	{
		m_oMenuMusic = GameObject.Find("MenuMusic");
		
		// In the mid-loading scene the real target, stored by Loading_LoadLevel, is loaded right
		// away. A level change therefore goes through BB_MidLoading first.
		if (m_bIsMidLoading == true)
		{
			Application.LoadLevel(OptionController.LevelToLoad);
		}
		
		if (m_bIsInLevelMenu==true)
		{
			// In the level menu the screen starts visible only when arriving from a game level.
			m_bVisibleAtLoad = OptionController.IsFromGameLevel;
		}
		
		if (m_bIsMidLoading==true)
		{
			m_bVisibleAtLoad = true;
		}
		
		// HideLoading uses this timer, so it cannot run before Start.
		gameObject.AddComponent<TimerUtils>();
		m_oTimer = gameObject.GetComponent<TimerUtils>();
		
		if (m_bVisibleAtLoad==false
			&& m_bIsMidLoading==false)
		{
			m_oLoadingScreen.SetActive(false);			
		}		
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}
	
	/* Call back methods*/
	private void Loading_LoadLevel(string s_NextLevel)
	{
		// The mid-loading instance reads this back in its Start.
		OptionController.LevelToLoad = s_NextLevel;
		
		Loading_Enter();
	}
	
	private void Loading_LoadMainMenu()
	{
		Loading_LoadLevel("_MainMenu");	
	}
	
	private void HideLoading()
	{
		// Hides after a 0.33 s delay, not at once.
		m_oTimer.Start(0.33f, HideMe, false);
	}
	
	//Finally the screen/ui gonna be invisible again.
	private void HideMe()
	{
		m_oLoadingScreen.SetActive(false);
	}
	
	//Usually this method is called via message from another class. The sent objects defined into the array are used to message the
	//Loading_Finished method so the external object will receive the calling and maybe it will do something.
	private void CloseLoading()
	{
		// Null entries are skipped. Each other object gets Loading_Finished by SendMessage, which
		// logs an error if nothing receives it.
		for ( int i = 0 ; i < m_aoObjectToWarnAboutLoadingFinished.Length ; i++)
		{
			if (m_aoObjectToWarnAboutLoadingFinished[i] != null)
			{
				m_aoObjectToWarnAboutLoadingFinished[i].SendMessage("Loading_Finished");
		
			}
		}
		
		if (GameControl.ObjectInstance != null)
		{
			GameControl.ObjectInstance.SendMessage("OnLoadingFinished");
		}
		
		m_oLoadingScreen.SetActive(false);
	}
	
	private IEnumerator Loading_LoadAsynch()
	{
		//medium scene = mid loading
		AsyncOperation async = Application.LoadLevelAsync("BB_MidLoading");
		async.priority = 1;
		while (!async.isDone)
		{
			yield return false;
		}
		yield return true;
	}
	
	
	private void Loading_Enter()
	{
		if (m_bUseMusic == true
			&& m_oMenuMusic
			&& OptionController.MusicOn)
		{			
			m_oMenuMusic.SendMessage("AudioFader_Play");
		}
		
		// Shown before the async load starts, so it covers the switch to BB_MidLoading.
		m_oLoadingScreen.SetActive(true);
		
		StartCoroutine(Loading_LoadAsynch());		
	}
	
	private void Loading_Exit()
	{
		if (m_bUseMusic == true
			&& m_oMenuMusic
			&& OptionController.MusicOn)
		{
			m_oMenuMusic.SendMessage("AudioFader_Stop");
		}		
	}

}
