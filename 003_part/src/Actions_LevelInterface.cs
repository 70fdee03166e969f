/*
 * Forwards input actions to game logic. Each public method takes a GameObject, fetches a handler
 * component from it by the component's type name, and calls one method on that component, so the
 * caller needs no typed reference to the handler. A lazily created singleton gives static access
 * to one instance of this class. The methods that pass an integer argument (a coin tier or a suit
 * index) read it from hidden fields on that singleton rather than from the instance that received
 * the call. Calls do not depend on one another; the only shared state is the singleton reference
 * and those integer fields.
 */
using UnityEngine;

/// <summary>
/// Every method is a one-step forwarder with no branching. A new action is added the same way:
/// fetch the handler component from obj and call its method.
/// </summary>
public class Actions_LevelInterface : MonoBehaviour {
	
	/// <summary>
	/// Cached singleton reference; it stays null until instance is first read.
	/// </summary>
	static Actions_LevelInterface	s_Instance = null;
	/// <summary>
	/// The first read searches the loaded scenes with FindObjectOfType. If no instance exists, it
	/// creates a GameObject named "Actions_LevelInterface" and adds this component to it. Unity's
	/// overloaded == reports a destroyed component as null, so a reference whose object was
	/// destroyed is replaced by a fresh search on the next read.
	/// </summary>
	public static Actions_LevelInterface instance { 
		get {
			if( s_Instance == null ) {
				s_Instance = FindObjectOfType( typeof( Actions_LevelInterface ) ) as Actions_LevelInterface;
			}
			// This is a separate check rather than an else branch, so a search that found nothing
			// falls through to creating the object.
			if (s_Instance == null) { 
				GameObject obj = new GameObject("Actions_LevelInterface"); 
				s_Instance = obj.AddComponent(typeof(Actions_LevelInterface)) as Actions_LevelInterface;
			}
			return s_Instance;
		}
	}
	
	/// <summary>
	/// Drops the static reference at quit, so a later read of instance searches or creates again
	/// instead of reusing the old object.
	/// </summary>
	void OnApplicationQuit() {
		s_Instance = null;
	}

	/// <summary>
	/// These are integer arguments for the forwarders that need one. Being public, Unity still
	/// serializes them even though they are hidden from the Inspector. An int that is never
	/// assigned stays 0, so its handler then receives 0.
	/// </summary>
	[HideInInspector]
	public int 	iStore_GetCoins_0_OnMouseDown_iCoinTire_par0;
	[HideInInspector]
	public int 	iStore_GetCoins_1_OnMouseDown_iCoinTire_par0;
	[HideInInspector]
	public int 	iStore_GetCoins_2_OnMouseDown_iCoinTire_par0;
	[HideInInspector]
	public int 	iStore_GetCoins_3_OnMouseDown_iCoinTire_par0;
	/// <summary>
	/// Suit index passed by Store_SS_SelectButton_1_OnMouseUp; the field below serves
	/// Store_SS_SelectButton_OnMouseUp.
	/// </summary>
	[HideInInspector]
	public int 	iStore_SS_SelectButton_1_OnMouseUp_iSuitIndex_par0;
	[HideInInspector]
	public int 	iStore_SS_SelectButton_OnMouseUp_iSuitIndex_par0;
	/// <summary>
	/// Coin tier for Store_GetCoins_4_OnMouseDown. It is declared after the suit fields but is used
	/// the same way as the other four coin fields.
	/// </summary>
	[HideInInspector]
	public int 	iStore_GetCoins_4_OnMouseDown_iCoinTire_par0;

	/// <summary>
	/// obj must carry a GameControl component, looked up by its type name, and the result is used
	/// with no null check. Every method below follows this pattern with the component type it
	/// names.
	/// </summary>
	public void FinalScreen_MenuButton_OnMouseDown( GameObject obj ) {
		GameControl m_gameControl = (obj.GetComponent("GameControl") as GameControl);
		m_gameControl.BackToMenuPressed();
	}

	public void FinalScreen_ReplayButton_OnMouseDown( GameObject obj ) {
		GameControl m_gameControl = (obj.GetComponent("GameControl") as GameControl);
		m_gameControl.ReplayPressed();
	}

	public void FinalScreen_NextLevelButton_OnMouseDown( GameObject obj ) {
		GameControl m_gameControl = (obj.GetComponent("GameControl") as GameControl);
		m_gameControl.NextPressed();
	}

	/// <summary>
	/// The pause menu and the final screen (above) both reach BackToMenuPressed. Likewise, the two
	/// replay forwarders both reach ReplayPressed.
	/// </summary>
	public void Pause_MenuButton_OnMouseDown( GameObject obj ) {
		GameControl m_gameControl = (obj.GetComponent("GameControl") as GameControl);
		m_gameControl.BackToMenuPressed();
	}

	public void Pause_ReplayButton_OnMouseDown( GameObject obj ) {
		GameControl m_gameControl = (obj.GetComponent("GameControl") as GameControl);
		m_gameControl.ReplayPressed();
	}

	/// <summary>
	/// Passes true to PauseGame. Resuming goes through Pause_ResumeButton_2_OnMouseDown, which
	/// calls UnpauseGame instead.
	/// </summary>
	public void Ingame_PauseButton_OnMouseDown( GameObject obj ) {
		GameControl m_gameControl = (obj.GetComponent("GameControl") as GameControl);
		m_gameControl.PauseGame(true);
	}

	/// <summary>
	/// FinalScreen_StoreButton_OnMouseDown calls the same ShowStorePressed.
	/// </summary>
	public void Pause_StoreButton_OnMouseDown( GameObject obj ) {
		GameControl m_gameControl = (obj.GetComponent("GameControl") as GameControl);
		m_gameControl.ShowStorePressed();
	}

	/// <summary>
	/// Store_GetCoinsButton_OnMouseUp calls the same GetMoreCoinsPressed.
	/// </summary>
	public void Store_GetMoreCoinsButton_OnMouseUp( GameObject obj ) {
		StoreManager m_storeManager = (obj.GetComponent("StoreManager") as StoreManager);
		m_storeManager.GetMoreCoinsPressed();
	}

	/// <summary>
	/// The tier is read through instance, not this. If two of these components exist, the value
	/// comes from whichever one the singleton holds. Example: with
	/// iStore_GetCoins_0_OnMouseDown_iCoinTire_par0 set to 2 on the singleton, this calls
	/// BuyCoinsPressed(2).
	/// </summary>
	public void Store_GetCoins_0_OnMouseDown( GameObject obj ) {
		StoreManager m_storeManager = (obj.GetComponent("StoreManager") as StoreManager);
		m_storeManager.BuyCoinsPressed ( Actions_LevelInterface.instance.iStore_GetCoins_0_OnMouseDown_iCoinTire_par0 );
	}

	/// <summary>
	/// Same as tier 0, but reads the field for tier 1. Tiers 2 to 4 below follow suit.
	/// </summary>
	public void Store_GetCoins_1_OnMouseDown( GameObject obj ) {
		StoreManager m_storeManager = (obj.GetComponent("StoreManager") as StoreManager);
		m_storeManager.BuyCoinsPressed ( Actions_LevelInterface.instance.iStore_GetCoins_1_OnMouseDown_iCoinTire_par0 );
	}

	public void Store_GetCoins_2_OnMouseDown( GameObject obj ) {
		StoreManager m_storeManager = (obj.GetComponent("StoreManager") as StoreManager);
		m_storeManager.BuyCoinsPressed ( Actions_LevelInterface.instance.iStore_GetCoins_2_OnMouseDown_iCoinTire_par0 );
	}

	public void Store_GetCoins_3_OnMouseDown( GameObject obj ) {
		StoreManager m_storeManager = (obj.GetComponent("StoreManager") as StoreManager);
		m_storeManager.BuyCoinsPressed ( Actions_LevelInterface.instance.iStore_GetCoins_3_OnMouseDown_iCoinTire_par0 );
	}

	public void Store_GetCoinsButton_OnMouseUp( GameObject obj ) {
		StoreManager m_storeManager = (obj.GetComponent("StoreManager") as StoreManager);
		m_storeManager.GetMoreCoinsPressed();
	}

	/// <summary>
	/// The three Advice buttons map one-to-one onto NoButtonPressed, OkButtonPressed and
	/// YesButtonPressed.
	/// </summary>
	public void AdviceGUI_ButtonNo_OnMouseDown( GameObject obj ) {
		Advice m_advice = (obj.GetComponent("Advice") as Advice);
		m_advice.NoButtonPressed();
	}

	public void AdviceGUI_ButtonOk_OnMouseDown( GameObject obj ) {
		Advice m_advice = (obj.GetComponent("Advice") as Advice);
		m_advice.OkButtonPressed();
	}

	public void AdviceGUI_ButtonYes_OnMouseDown( GameObject obj ) {
		Advice m_advice = (obj.GetComponent("Advice") as Advice);
		m_advice.YesButtonPressed();
	}

	/// <summary>
	/// This maps to OkButtonPressed, the same handler as AdviceGUI_ButtonOk and Advice_BuyItem_Buy.
	/// </summary>
	public void AdviceGUI_SaveMeButton_OnMouseDown( GameObject obj ) {
		Advice m_advice = (obj.GetComponent("Advice") as Advice);
		m_advice.OkButtonPressed();
	}

	/// <summary>
	/// The four option forwarders call OptionManager methods that take no argument, so any state
	/// they change is held by OptionManager.
	/// </summary>
	public void PauseMenu_Sound_Button_OnMouseDown( GameObject obj ) {
		OptionManager m_optionManager = (obj.GetComponent("OptionManager") as OptionManager);
		m_optionManager.SoundButtonPressed();
	}

	public void PauseMenu_Music_Button_OnMouseDown( GameObject obj ) {
		OptionManager m_optionManager = (obj.GetComponent("OptionManager") as OptionManager);
		m_optionManager.MusicButtonPressed();
	}

	public void PauseMenu_Tap_Button_OnMouseDown( GameObject obj ) {
		OptionManager m_optionManager = (obj.GetComponent("OptionManager") as OptionManager);
		m_optionManager.TapControlPressed();
	}

	public void PauseMenu_Tilt_Button_OnMouseDown( GameObject obj ) {
		OptionManager m_optionManager = (obj.GetComponent("OptionManager") as OptionManager);
		m_optionManager.TitlControlPressed();
	}

	/// <summary>
	/// Both close forwarders call CloseAdvice, so they behave the same.
	/// </summary>
	public void Advice_ControlSelection_Close_OnMouseDown( GameObject obj ) {
		Advice m_advice = (obj.GetComponent("Advice") as Advice);
		m_advice.CloseAdvice();
	}

	public void Advice_BuyItem_Close_OnMouseDown( GameObject obj ) {
		Advice m_advice = (obj.GetComponent("Advice") as Advice);
		m_advice.CloseAdvice();
	}

	public void Pause_ResumeButton_2_OnMouseDown( GameObject obj ) {
		GameControl m_gameControl = (obj.GetComponent("GameControl") as GameControl);
		m_gameControl.UnpauseGame();
	}

	/// <summary>
	/// Reads the suit index from the singleton, as the coin forwarders do. An unset field passes 0.
	/// </summary>
	public void Store_SS_SelectButton_1_OnMouseUp( GameObject obj ) {
		StoreManager m_storeManager = (obj.GetComponent("StoreManager") as StoreManager);
		m_storeManager.SuitButtonPressed ( Actions_LevelInterface.instance.iStore_SS_SelectButton_1_OnMouseUp_iSuitIndex_par0 );
	}

	public void Store_SS_SelectButton_OnMouseUp( GameObject obj ) {
		StoreManager m_storeManager = (obj.GetComponent("StoreManager") as StoreManager);
		m_storeManager.SuitButtonPressed ( Actions_LevelInterface.instance.iStore_SS_SelectButton_OnMouseUp_iSuitIndex_par0 );
	}

	/// <summary>
	/// Next and previous call separate StoreManager methods, and neither passes a section number.
	/// </summary>
	public void Store_List_Next_OnMouseDown( GameObject obj ) {
		StoreManager m_storeManager = (obj.GetComponent("StoreManager") as StoreManager);
		m_storeManager.GoToNextStoreSection();
	}

	public void Store_List_Prev_OnMouseDown( GameObject obj ) {
		StoreManager m_storeManager = (obj.GetComponent("StoreManager") as StoreManager);
		m_storeManager.GoToPrevStoreSection();
	}

	/// <summary>
	/// This and Store_PowerUpButton_WithTire_OnMouseUp both call PowerUpButtonPressed with no
	/// argument. Any difference between the two items must be handled inside StoreManager.
	/// </summary>
	public void Store_PowerUp_Consumable_OnMouseUp( GameObject obj ) {
		StoreManager m_storeManager = (obj.GetComponent("StoreManager") as StoreManager);
		m_storeManager.PowerUpButtonPressed();
	}

	public void Store_PowerUpButton_WithTire_OnMouseUp( GameObject obj ) {
		StoreManager m_storeManager = (obj.GetComponent("StoreManager") as StoreManager);
		m_storeManager.PowerUpButtonPressed();
	}

	public void FinalScreen_StoreButton_OnMouseDown( GameObject obj ) {
		GameControl m_gameControl = (obj.GetComponent("GameControl") as GameControl);
		m_gameControl.ShowStorePressed();
	}

	/// <summary>
	/// The in-game forwarders below target IngameInterface, so obj must carry that component rather
	/// than GameControl.
	/// </summary>
	public void Ingame_DogBell_OnMouseDown( GameObject obj ) {
		IngameInterface m_ingameInterface = (obj.GetComponent("IngameInterface") as IngameInterface);
		m_ingameInterface.DogBellPressed();
	}

	public void Ingame_GoldenKey_OnMouseDown( GameObject obj ) {
		IngameInterface m_ingameInterface = (obj.GetComponent("IngameInterface") as IngameInterface);
		m_ingameInterface.GoldenKeyPressed();
	}

	public void Store_List_Lifepack_Element_OnMouseUp( GameObject obj ) {
		StoreManager m_storeManager = (obj.GetComponent("StoreManager") as StoreManager);
		m_storeManager.LifepackButtonPressed();
	}

	/// <summary>
	/// This maps to NoButtonPressed, the same handler as AdviceGUI_ButtonNo.
	/// </summary>
	public void AdviceGUI_SaveMe_NoButton_OnMouseDown( GameObject obj ) {
		Advice m_advice = (obj.GetComponent("Advice") as Advice);
		m_advice.NoButtonPressed();
	}

	/// <summary>
	/// Each power-up forwarder calls its own IngameInterface method, with no shared argument.
	/// </summary>
	public void Ingame_PU_Color_OnMouseDown( GameObject obj ) {
		IngameInterface m_ingameInterface = (obj.GetComponent("IngameInterface") as IngameInterface);
		m_ingameInterface.Color_PU_Pressed();
	}

	public void Ingame_PU_NoMoreFall_OnMouseDown( GameObject obj ) {
		IngameInterface m_ingameInterface = (obj.GetComponent("IngameInterface") as IngameInterface);
		m_ingameInterface.NoMoreFall_PU_Pressed();
	}

	public void Ingame_PU_Portal_OnMouseDown( GameObject obj ) {
		IngameInterface m_ingameInterface = (obj.GetComponent("IngameInterface") as IngameInterface);
		m_ingameInterface.Portal_PU_Pressed();
	}

	public void Ingame_PU_TimeFreeze_OnMouseDown( GameObject obj ) {
		IngameInterface m_ingameInterface = (obj.GetComponent("IngameInterface") as IngameInterface);
		m_ingameInterface.TimeFreeze_PU_Pressed();
	}

	public void Ingame_PU_Unbeatable_OnMouseDown( GameObject obj ) {
		IngameInterface m_ingameInterface = (obj.GetComponent("IngameInterface") as IngameInterface);
		m_ingameInterface.Unbeatable_PU_Pressed();
	}

	public void FinalScreen_FacebookButton_OnMouseDown( GameObject obj ) {
		GameControl m_gameControl = (obj.GetComponent("GameControl") as GameControl);
		m_gameControl.FinalScreenFacebookPressed();
	}

	/// <summary>
	/// Plus and minus call separate Advice methods. Any count they adjust is kept inside Advice.
	/// </summary>
	public void Advice_BuyItem_Plus_OnMouseDown( GameObject obj ) {
		Advice m_advice = (obj.GetComponent("Advice") as Advice);
		m_advice.PlusButtonPressed();
	}

	public void Advice_BuyItem_Minus_OnMouseDown( GameObject obj ) {
		Advice m_advice = (obj.GetComponent("Advice") as Advice);
		m_advice.MinusButtonPressed();
	}

	/// <summary>
	/// The calibrate flow uses three OptionManager calls: CalibratePressed, then Calibration or
	/// BackFromCalibrate from the two forwarders that follow.
	/// </summary>
	public void Pause_CalibrateButton_OnMouseDown( GameObject obj ) {
		OptionManager m_optionManager = (obj.GetComponent("OptionManager") as OptionManager);
		m_optionManager.CalibratePressed();
	}

	public void AdviceGUI_BackCalibrate_OnMouseDown( GameObject obj ) {
		OptionManager m_optionManager = (obj.GetComponent("OptionManager") as OptionManager);
		m_optionManager.BackFromCalibrate();
	}

	public void AdviceGUI_ButtonCalibrate_OnMouseDown( GameObject obj ) {
		OptionManager m_optionManager = (obj.GetComponent("OptionManager") as OptionManager);
		m_optionManager.Calibration();
	}

	public void AdviceGUI_FacebookPurchaseButton_OnMouseDown( GameObject obj ) {
		StoreManager m_storeManager = (obj.GetComponent("StoreManager") as StoreManager);
		m_storeManager.ShareFacebookSuit();
	}

	/// <summary>
	/// This maps to OkButtonPressed, not a dedicated buy method.
	/// </summary>
	public void Advice_BuyItem_Buy_OnMouseDown( GameObject obj ) {
		Advice m_advice = (obj.GetComponent("Advice") as Advice);
		m_advice.OkButtonPressed();
	}

	/// <summary>
	/// obj must carry a FortuneWheel component for this forwarder and the two other wheel
	/// forwarders.
	/// </summary>
	public void FinalScreen_Wheel_OnMouseDown( GameObject obj ) {
		FortuneWheel m_fortuneWheel = (obj.GetComponent("FortuneWheel") as FortuneWheel);
		m_fortuneWheel.StartTouchingWheel();
	}

	public void AdviceGUI_TwitterPurchaseButton_OnMouseDown( GameObject obj ) {
		StoreManager m_storeManager = (obj.GetComponent("StoreManager") as StoreManager);
		m_storeManager.ShareTwitterSuit();
	}

	public void Store_BackButton_OnMouseDown( GameObject obj ) {
		GameControl m_gameControl = (obj.GetComponent("GameControl") as GameControl);
		m_gameControl.BackFromStorePressed();
	}

	/// <summary>
	/// Passes true to HideWheel.
	/// </summary>
	public void FortuneWheel_BackButton_OnMouseDown( GameObject obj ) {
		FortuneWheel m_fortuneWheel = (obj.GetComponent("FortuneWheel") as FortuneWheel);
		m_fortuneWheel.HideWheel(true);
	}

	/// <summary>
	/// This maps to YesButtonPressed, unlike AdviceGUI_ButtonOk, which maps to OkButtonPressed.
	/// </summary>
	public void AdviceGUI_OkPurchaseButton_OnMouseDown( GameObject obj ) {
		Advice m_advice = (obj.GetComponent("Advice") as Advice);
		m_advice.YesButtonPressed();
	}

	public void FortuneWheel_BuyNewSpin_OnMouseDown( GameObject obj ) {
		FortuneWheel m_fortuneWheel = (obj.GetComponent("FortuneWheel") as FortuneWheel);
		m_fortuneWheel.BuyMoreSpinPressed();
	}

	public void FinalScreen_TwitterButton_OnMouseDown( GameObject obj ) {
		GameControl m_gameControl = (obj.GetComponent("GameControl") as GameControl);
		m_gameControl.FinalScreenTwitterPressed();
	}

	/// <summary>
	/// The free-coin forwarders all target StoreManager. BackFromGetFreeCoinsPressed is the exit
	/// from that set.
	/// </summary>
	public void Store_GetCoins_GetFreeCoins_OnMouseDown( GameObject obj ) {
		StoreManager m_storeManager = (obj.GetComponent("StoreManager") as StoreManager);
		m_storeManager.GetFreeCoinsPressed();
	}

	public void FreeCoins_YouTubeButton_OnMouseDown( GameObject obj ) {
		StoreManager m_storeManager = (obj.GetComponent("StoreManager") as StoreManager);
		m_storeManager.SubscribeYouTubePressed();
	}

	public void FreeCoins_BackButton_OnMouseDown( GameObject obj ) {
		StoreManager m_storeManager = (obj.GetComponent("StoreManager") as StoreManager);
		m_storeManager.BackFromGetFreeCoinsPressed();
	}

	/// <summary>
	/// Fifth coin tier, read from the singleton like the other four.
	/// </summary>
	public void Store_GetCoins_4_OnMouseDown( GameObject obj ) {
		StoreManager m_storeManager = (obj.GetComponent("StoreManager") as StoreManager);
		m_storeManager.BuyCoinsPressed ( Actions_LevelInterface.instance.iStore_GetCoins_4_OnMouseDown_iCoinTire_par0 );
	}

	public void FreeCoins_TwitterButton_OnMouseDown( GameObject obj ) {
		StoreManager m_storeManager = (obj.GetComponent("StoreManager") as StoreManager);
		m_storeManager.FreeCoinsFollowOnTwitterPressed();
	}

	public void FreeCoins_FBButton_OnMouseDown( GameObject obj ) {
		StoreManager m_storeManager = (obj.GetComponent("StoreManager") as StoreManager);
		m_storeManager.FreeCoinsFBPressed();
	}

	public void FreeCoins_OfferWall_OnMouseDown( GameObject obj ) {
		StoreManager m_storeManager = (obj.GetComponent("StoreManager") as StoreManager);
		m_storeManager.OfferWallPressed();
	}

	/// <summary>
	/// Calls RestoreStorePressed with no argument.
	/// </summary>
	public void Store_RestoreButton_2_OnMouseDown( GameObject obj ) {
		StoreManager m_storeManager = (obj.GetComponent("StoreManager") as StoreManager);
		m_storeManager.RestoreStorePressed();
	}

	/// <summary>
	/// Releasing this control calls UpdateSensibility, while dragging it (below) calls
	/// DragSensibility. Neither forwarder passes a position or value.
	/// </summary>
	public void PauseMenu_SensibilityButton_OnMouseUp( GameObject obj ) {
		OptionManager m_optionManager = (obj.GetComponent("OptionManager") as OptionManager);
		m_optionManager.UpdateSensibility();
	}

	public void PauseMenu_SensibilityButton_OnMouseDrag( GameObject obj ) {
		OptionManager m_optionManager = (obj.GetComponent("OptionManager") as OptionManager);
		m_optionManager.DragSensibility();
	}

	/// <summary>
	/// The minus and plus steps call separate methods, so any step size or limit is kept in
	/// OptionManager.
	/// </summary>
	public void PauseMenu_MinusButton_OnMouseDown( GameObject obj ) {
		OptionManager m_optionManager = (obj.GetComponent("OptionManager") as OptionManager);
		m_optionManager.MinusSensibilityStep();
	}

	public void PauseMenu_PlusButton_OnMouseDown( GameObject obj ) {
		OptionManager m_optionManager = (obj.GetComponent("OptionManager") as OptionManager);
		m_optionManager.PlusSensibilityStep();
	}
}
