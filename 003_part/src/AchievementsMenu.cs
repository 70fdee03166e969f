/*
 * Shows the achievements screen when the main menu hands control to it, and hides it when the back
 * button is pressed. Activation registers this object with the back button, enables every slot,
 * shows only the icons of finished achievements and turns on swiping. m_bMenuActivated ignores
 * button touches until then; the back button reverses each of those steps.
 */
using UnityEngine;

public class AchievementsMenu : MonoBehaviour 
{
	public MainMenu						mo_MainMenu;
	
	public GameObject					m_oBackButton;
	public GUITexture[]					mao_AchievementsSlots;
	public GUITexture[]					mao_AchievementIcon;
	
	// Local
	private bool						m_bMenuActivated = false;	// Pour savoir si le menu est actif
	
	// Use this for initialization
	void Start () 
	{
	}
	// Update is called once per frame
	void Update ()
	{
	
	}
	
	private void MenuManager_ActivateWithMainMenu(GameObject oMainMenu)
	{
		m_oBackButton.SendMessage("MenuButton_Enable", -1);
		m_oBackButton.SendMessage("MenuButton_SetMenuManager", this.gameObject);
		
		// Activation de tous les slots achievement
		for(int i=0;i<mao_AchievementsSlots.Length;++i)
		{
			mao_AchievementsSlots[i].enabled = true;
		}
		
		// Activation des achievements terminés
		for(int i=0;i<mao_AchievementIcon.Length;++i)
		{
			// Icon index i is cast to AchievementType, so the icon array must follow the enum's
			// order; icons of unfinished achievements are left as they are.
			if(AchievementManager.IsAchievementDone((AchievementType)i))
			{
				mao_AchievementIcon[i].enabled = true;
			}
		}
		
		gameObject.SendMessage("Swipe_Enable", true);
		
		m_bMenuActivated = true;
	}
	
	private void MenuManager_ButtonTouched_Wait()
	{
	}
	
	private void MenuButton_SwitchToLang(int iLang)
	{
		for(int i=0;i<mao_AchievementsSlots.Length;++i)
		{
			mao_AchievementsSlots[i].SendMessage("TextureLocalizer_SwitchToLang", iLang);
		}
	}
	
	// Appelé par les button pressed
	private void MenuManager_ButtonTouched(int _iButtonId)
	{
		if(!m_bMenuActivated)
			return;
		
		// -1 is the id this menu gave the back button when enabling it.
		if(_iButtonId == -1)
		{
			mo_MainMenu.SendMessage("MainMenu_BackPressed");
			m_bMenuActivated = false;
			gameObject.SendMessage("Swipe_Disable");
			
			for(int i=0;i<mao_AchievementsSlots.Length;++i)
			{
				mao_AchievementsSlots[i].enabled = false;
			}
			
			for(int i=0;i<mao_AchievementIcon.Length;++i)
			{
				mao_AchievementIcon[i].enabled = false;
			}
		}
	}
}
