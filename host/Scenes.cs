// The scenes, as the engine's scene files would hold them: the objects the game's code finds by
// name, with the components and inspector values its jobs need, and each button's action.
using System;
using System.Linq;
using UnityEngine;
using static SceneKit;

/// <summary>
/// Builds each scene's objects through SceneKit, in an order that matters in three places.
/// Actions_LevelInterface must exist before the first Action call, because Action looks it up by
/// name. Advice must exist before Store, because Store fetches Advice_SharePanel by name. Localizer
/// must be checked for before Common creates it. Objects are registered by name, last one wins, so
/// names must stay unique within one scene.
/// </summary>
public static class Scenes
{
	/// <summary>Worlds of the level menu, and levels in each (LevelMenu sums ten a world).</summary>
	public const int mc_iWorlds = 3, mc_iLevelsInWorld = 10;

	/// <summary>A level's scene name: world and level counted from 1.</summary>
	public static string LevelName(int iWorld, int iLevel) { return "Box_" + iWorld + "_" + iLevel; }

	/// <summary>Builds the named scene (EngineLoop.SceneBuilder).</summary>
	public static void Build(string sScene)
	{
		// Drops the names of objects destroyed when the last scene was left. Kept objects stay
		// findable, so the Named checks below can tell a service that survived from one that must
		// still be built.
		ForgetDestroyed();
		// Any name not matched here only logs an error and builds nothing, so the frame loop goes
		// on with an empty scene.
		if (sScene == "_MainMenu") MainMenuScene();
		else if (sScene == "BB_MidLoading") Obj("MidLoading", null, true, typeof(MidLoading));
		else if (Level(sScene) != null) LevelScene(sScene);
		else Debug.LogError("Scene " + sScene + " is not among the scenes");
	}

	/// <summary>World and level (from 1) of a level scene name, or null.</summary>
	static int[] Level(string sScene)
	{
		// Finds a level by building every name and comparing, for at most 3 × 10 = 30 tries. For
		// "Box_2_7" it returns {2, 7}. "Box_4_1" and "Box_1_11" match nothing and give null.
		for (int w = 1; w <= mc_iWorlds; w++)
			for (int l = 1; l <= mc_iLevelsInWorld; l++)
				if (sScene == LevelName(w, l)) return new[] { w, l };
		return null;
	}

	#region Shared by every scene
	/// <summary>Cameras, the GUI root (with its loading screen), the services kept across scenes, the button target, Advice, store and sounds.</summary>
	static GameObject Common(out GameObject oStoreGUI)
	{
		// Host.Press looks for the GUICamera's tag first and falls back to the main camera, so a
		// pointer position comes from whichever of these two it finds.
		GameObject oCam = Obj("Main Camera", null, true, typeof(Camera), typeof(GUILayer), typeof(AudioSource), typeof(AudioFader));
		oCam.tag = "MainCamera";
		Obj("GUICamera", null, true, typeof(Camera)).tag = sBaseComponents.m_ksGUICameraTag;
		// Built only when no registered object has the name, so a Localizer or PGSDKManager left
		// from an earlier scene is reused rather than duplicated.
		if (Named("Localizer") == null) Obj("Localizer", null, true, typeof(Localizer));
		if (Named("PGSDKManager") == null) Obj("PGSDKManager", null, true, typeof(PGSDK));
		// Must precede AdviceDialogs and Store below. Every Action call finds its target with
		// Named("Actions_LevelInterface"), and would get null if this object did not exist yet.
		Obj("Actions_LevelInterface", null, true, typeof(Actions_LevelInterface));

		// The root carries sGUIRoot and LoadingScreen here. LevelScene later adds IngameInterface
		// and SuitLevelGiftManager to the same object.
		GameObject oRoot = Obj(SU_Objects.m_sGUIRoot, null, true, typeof(sGUIRoot), typeof(LoadingScreen));
		Set(oRoot.GetComponent<LoadingScreen>(), "m_oLoadingScreen", Obj("LoadingGUI", oRoot));
		// An empty array, so the loading screen has no object to tell when loading ends.
		Set(oRoot.GetComponent<LoadingScreen>(), "m_aoObjectToWarnAboutLoadingFinished", new GameObject[0]);

		GameObject oSound = Obj("SoundManager", null, true, typeof(SoundManager));
		Set(oSound.GetComponent<SoundManager>(), "m_oFinalJingle", Obj("Snd_FinalJingle", oSound, true, typeof(AudioSource)));
		Set(oSound.GetComponent<SoundManager>(), "m_oGiftOpen", Obj("Snd_GiftOpen", oSound, true, typeof(AudioSource)));
		Set(oSound.GetComponent<SoundManager>(), "m_oGiftNotify", Obj("Snd_GiftNotify", oSound, true, typeof(AudioSource)));
		Set(oSound.GetComponent<SoundManager>(), "m_oSheepDieOnSpike", Obj("Snd_SheepDieOnSpike", oSound, true, typeof(AudioSource)));
		// Seven sounds, Snd_PowerUp_0 to Snd_PowerUp_6. The count matches the seven power-up icons
		// in Store and the seven power-up buttons in Ingame.
		Set(oSound.GetComponent<SoundManager>(), "m_aoPowerUpSounds", Enumerable.Range(0, 7).Select(i => Obj("Snd_PowerUp_" + i, oSound, true, typeof(AudioSource))).ToArray());
		Set(oSound.GetComponent<SoundManager>(), "m_aoEnemySounds", new GameObject[0]);
		GameObject oSfx = Obj("Pfb_SfxManager", null, true, typeof(SfxManager));
		GameObject oDiamond = Obj("Sfx_FinalScreenDiamond", oSfx, true, typeof(SfxData), typeof(AudioSource));
		// The diamond effect is tagged SFX and typed FINAL_SCREEN_DIAMOND, with a count of one.
		oDiamond.tag = "SFX";
		Set(oDiamond.GetComponent<SfxData>(), "m_eEmitterType", SfxEnum.FINAL_SCREEN_DIAMOND);
		Set(oDiamond.GetComponent<SfxData>(), "m_iEmitterCount", 1);

		// Runs before Store, which attaches its two purchase buttons to Advice_SharePanel, found
		// by name.
		AdviceDialogs();
		oStoreGUI = Store();
		return oRoot;
	}

	/// <summary>Advice: the confirm, question, save-me, share and buy-item dialogs.</summary>
	static void AdviceDialogs()
	{
		GameObject oAdvice = Obj("Advice", null, true, typeof(Advice));
		// The dialog root and every panel start inactive. The host's tap command refuses their
		// buttons until Advice turns them on.
		GameObject oGUI = Obj("AdviceGUI", oAdvice, false);
		string[] asPanels = { "Confirm", "Question", "SaveMe", "Share", "BuyItem" };
		// Panel order fixes the indices used below: 0 Confirm, 1 Question, 2 SaveMe, 3 Share, 4
		// BuyItem. m_aoPanelLabels follows the same order, so label i belongs to panel i.
		GameObject[] aoPanels = asPanels.Select(s => Obj("Advice_" + s + "Panel", oGUI, false)).ToArray();
		Advice oScript = oAdvice.GetComponent<Advice>();
		Set(oScript, "m_oAdviceGUI", oGUI);
		Set(oScript, "m_oBackground", Image("Advice_Background", oGUI, false).gameObject);
		Set(oScript, "m_aoPanels", aoPanels);
		Set(oScript, "m_aoPanelLabels", asPanels.Select((s, i) => Label("Advice_" + s + "Text", aoPanels[i])).ToArray());
		Set(oScript, "m_oSaveMeBar", Obj("Advice_SaveMeBar", aoPanels[2]));
		Set(oScript, "m_oShareImage", Image("Advice_ShareImage", aoPanels[3]));
		Set(oScript, "m_oBuyItemQuantityLabel", Label("Advice_BuyItemQuantity", aoPanels[4]));
		// Each Action passes the Advice object as a GameObject parameter. SceneKit.Button sets the
		// parameter type to GAMEOBJECT for it, and the handler on Actions_LevelInterface receives
		// that object.
		Action("AdviceGUI_ButtonOk", aoPanels[0], "down", oAdvice);
		Action("AdviceGUI_ButtonYes", aoPanels[1], "down", oAdvice);
		Action("AdviceGUI_ButtonNo", aoPanels[1], "down", oAdvice);
		Action("AdviceGUI_SaveMeButton", aoPanels[2], "down", oAdvice);
		Action("AdviceGUI_SaveMe_NoButton", aoPanels[2], "down", oAdvice);
		Action("AdviceGUI_OkPurchaseButton", aoPanels[3], "down", oAdvice);
		foreach (string s in new[] { "Plus", "Minus", "Buy", "Close" }) Action("Advice_BuyItem_" + s, aoPanels[4], "down", oAdvice);
	}

	/// <summary>The store and the free coins screen (StoreManager); the share dialog's buttons buy through it.</summary>
	static GameObject Store()
	{
		GameObject oStore = Obj("StoreManager", null, true, typeof(StoreManager));
		StoreManager oScript = oStore.GetComponent<StoreManager>();
		GameObject oGUI = Obj("StoreGUI", oStore);
		GameObject oFree = Obj("FreeCoinsGUI", oStore);
		// Section indices used below: 0 Coins, 1 Suits, 2 PowerUps, 3 Lifepacks.
		GameObject[] aoSections = new[] { "Coins", "Suits", "PowerUps", "Lifepacks" }.Select(s => Obj("Store_Section_" + s, oGUI)).ToArray();
		Set(oScript, "m_oStoreGUI", oGUI);
		Set(oScript, "m_oFreeCoinsGUI", oFree);
		Set(oScript, "m_aoSections", aoSections);
		Set(oScript, "m_aoCoinsLabels", new[] { Label("Store_CoinsLabel", oGUI), Label("FreeCoins_CoinsLabel", oFree) });
		// One Suit for each SuitId value that is not negative and not named COUNT. Its textures
		// are loaded from Suits/Suit_<name> and Suits/Suit_<name>_Icon.
		Set(oScript, "m_aoSuits", Enum.GetValues(typeof(SuitId)).Cast<SuitId>().Where(e => (int)e >= 0 && e.ToString() != "COUNT")
			.Select(e => new Suit { m_oSuiteTexture = Texture("Suits/Suit_" + e), m_oSuiteIconTexture = Texture("Suits/Suit_" + e + "_Icon") }).ToArray());
		Set(oScript, "m_aoSuitImages", new[] { Image("Store_SS_Image_0", aoSections[1]), Image("Store_SS_Image_1", aoSections[1]) });
		Set(oScript, "m_aoSuitPriceLabels", new[] { Label("Store_SS_Price_0", aoSections[1]), Label("Store_SS_Price_1", aoSections[1]) });
		Set(oScript, "m_oPowerUpImage", Image("Store_PU_Image", aoSections[2]));
		// Seven icons, PowerUps/Icon_0 to PowerUps/Icon_6.
		Set(oScript, "m_aoPowerUpIcons", Enumerable.Range(0, 7).Select(i => Texture("PowerUps/Icon_" + i)).ToArray());
		Set(oScript, "m_oPowerUpCountLabel", Label("Store_PU_Count", aoSections[2]));
		Set(oScript, "m_oPowerUpPriceLabel", Label("Store_PU_Price", aoSections[2]));
		// An "up" action whose argument is the StoreManager object. The same object is then given
		// the LifePackElement labels and set as both the element and its prefab.
		GameObject oPack = Action("Store_List_Lifepack_Element", aoSections[3], "up", oStore);
		LifePackElement oPackScript = oPack.AddComponent<LifePackElement>();
		Set(oPackScript, "m_oNumOfLifeLabel", Label("Lifepack_Lives", oPack));
		Set(oPackScript, "m_oCoinsCostLabel", Label("Lifepack_Cost", oPack));
		Set(oPackScript, "m_oDescriptionLabel", Label("Lifepack_Desc", oPack));
		Set(oScript, "m_oLifepackElement", oPack);
		Set(oScript, "m_oLifepackElement_Prefab", oPack);

		foreach (string s in new[] { "Store_List_Next", "Store_List_Prev" }) Action(s, oGUI, "down", oStore);
		Action("Store_GetMoreCoinsButton", oGUI, "up", oStore);
		// Store_GetCoins_0 to Store_GetCoins_4, five buttons in the Coins section.
		for (int i = 0; i < 5; i++) Action("Store_GetCoins_" + i, aoSections[0], "down", oStore);
		Action("Store_GetCoins_GetFreeCoins", aoSections[0], "down", oStore);
		Action("Store_RestoreButton_2", aoSections[0], "down", oStore);
		Action("Store_SS_SelectButton", aoSections[1], "up", oStore);
		Action("Store_SS_SelectButton_1", aoSections[1], "up", oStore);
		Action("Store_GetCoinsButton", aoSections[1], "up", oStore);
		Action("Store_PowerUp_Consumable", aoSections[2], "up", oStore);
		foreach (string s in new[] { "FBButton", "TwitterButton", "YouTubeButton", "OfferWall", "BackButton" }) Action("FreeCoins_" + s, oFree, "down", oStore);
		// Exists only because AdviceDialogs ran first in Common. Both share buttons call
		// Actions_LevelInterface handlers with the StoreManager object as argument.
		GameObject oShare = Named("Advice_SharePanel");
		Action("AdviceGUI_FacebookPurchaseButton", oShare, "down", oStore);
		Action("AdviceGUI_TwitterPurchaseButton", oShare, "down", oStore);
		// Returns StoreGUI, not the manager. Each scene hangs its own Store_BackButton on it:
		// MainMenu targets the menu, and a level uses the game-control action.
		return oGUI;
	}

	/// <summary>The options (OptionManager) under a parent: sound, music, control, sensibility, calibration, lives and coins.</summary>
	static void Options(GameObject oParent)
	{
		// The OptionManager is reused when an earlier scene left one. Each call still makes new
		// images, labels and buttons under the given parent, and rebinds the manager's fields to
		// them.
		GameObject oOptions = Named("OptionManager") ?? Obj("OptionManager", null, true, typeof(OptionManager));
		OptionManager oScript = oOptions.GetComponent<OptionManager>();
		Set(oScript, "m_oSoundOffImage", Image("Options_SoundOff", oParent));
		Set(oScript, "m_oMusicOffImage", Image("Options_MusicOff", oParent));
		Set(oScript, "m_oTapSelectedImage", Image("Options_TapSelected", oParent));
		Set(oScript, "m_oTiltSelectedImage", Image("Options_TiltSelected", oParent));
		Set(oScript, "m_oSensibilityKnob", Obj("Options_SensibilityKnob", oParent));
		Set(oScript, "m_oSliderStart", Obj("Options_SliderStart", oParent));
		Set(oScript, "m_oSliderEnd", Obj("Options_SliderEnd", oParent));
		// World positions give the slider a vertical span of 0.4, from y −0.2 to y +0.2.
		Named("Options_SliderStart").transform.position = new Vector3(0, -0.2f, 0);
		Named("Options_SliderEnd").transform.position = new Vector3(0, 0.2f, 0);
		// The calibration panel starts inactive, so its two buttons cannot be tapped until the
		// panel is shown.
		GameObject oCalibrate = Obj("Options_CalibratePanel", oParent, false);
		Set(oScript, "m_oCalibratePanel", oCalibrate);
		Set(oScript, "m_oCalibrateLabel", Label("Options_CalibrateText", oCalibrate));
		Set(oScript, "m_oLifeLabel", Label("Options_LifeLabel", oParent));
		Set(oScript, "m_oCoinsLabel", Label("Options_CoinsLabel", oParent));
		foreach (string s in new[] { "PauseMenu_Sound_Button", "PauseMenu_Music_Button", "PauseMenu_Tap_Button", "PauseMenu_Tilt_Button",
			"PauseMenu_MinusButton", "PauseMenu_PlusButton", "Pause_CalibrateButton" })
			Action(s, oParent, "down", oOptions);
		// Built as an "up" action, so release calls PauseMenu_SensibilityButton_OnMouseUp. The
		// drag method is then added to the same button. The host's drag command sends OnMouseDrag
		// on each of five frames before the final OnMouseUp.
		GameObject oSlider = Action("PauseMenu_SensibilityButton", oParent, "up", oOptions);
		Set(oSlider.GetComponent<sGUIButton>(), "m_sOnMouseDragMethod", "PauseMenu_SensibilityButton_OnMouseDrag");
		Action("AdviceGUI_ButtonCalibrate", oCalibrate, "down", oOptions);
		Action("AdviceGUI_BackCalibrate", oCalibrate, "down", oOptions);
		// No argument, so the parameter type is left at the button's default and GoToNextLanguage
		// is called on the Localizer.
		Button("PauseMenu_LanguageButton", oParent, Named("Localizer"), "down", "GoToNextLanguage");
	}

	/// <summary>
	/// A thin wrapper so that asset paths read as plain calls above.
	/// </summary>
	static Texture Texture(string sPath) { return (Texture)Resources.Load(sPath, typeof(Texture)); }
	#endregion

	#region _MainMenu
	/// <summary>
	/// Builds the main menu, options, credits, level and world menus, and the daily gift.
	/// </summary>
	static void MainMenuScene()
	{
		// A new session: the boot, which is not among these parts, asks for the daily gift check.
		if (Named("Localizer") == null) PlayerPrefs.SetInt("GameSessionGift", 1);
		// Common also returns StoreGUI through this variable, and the menu's Store_BackButton is
		// attached to it.
		GameObject oStoreGUI;
		Common(out oStoreGUI);
		GameObject oMusic = Obj("MenuMusic", null, true, typeof(AudioSource), typeof(AudioFader));
		GameObject oMenu = Obj("MainMenu", null, true, typeof(MainMenu));
		MainMenu oScript = oMenu.GetComponent<MainMenu>();
		GameObject oDog = Obj("Dog", null, true, typeof(AnimChangeByDifferentSpawn));

		// Named by SU_Objects.m_sMainMenuGUI. The six main buttons all call methods on the
		// MainMenu object, with no argument.
		GameObject oMain = Obj(SU_Objects.m_sMainMenuGUI);
		Button("MainMenu_PlayButton", oMain, oMenu, "down", "PlayButton_Pressed");
		Button("MainMenu_StoreButton", oMain, oMenu, "down", "MainMenu_ShowStorePressed");
		Button("MainMenu_OptionsButton", oMain, oMenu, "down", "OptionMenuPressed");
		Button("MainMenu_AchievementButton", oMain, oMenu, "down", "AchievementButtonPressed");
		Button("MainMenu_FBLikeButton", oMain, oMenu, "down", "FacebookButton_Pressed");
		Button("MainMenu_Twitter", oMain, oMenu, "down", "TwitterButton_Pressed");
		Button("Store_BackButton", oStoreGUI, oMenu, "down", "BackFromStorePressed");

		// Options are placed under OptionMenu here. LevelScene places them under the pause menu.
		GameObject oOptions = Obj("OptionMenu");
		Options(oOptions);
		Button("OptionMenu_BackButton", oOptions, oMenu, "down", "BackFromOptionPressed");
		Button("OptionMenu_CreditsButton", oOptions, oMenu, "down", "CreditsPressed");
		Button("OptionMenu_ResetGameButton", oOptions, oMenu, "down", "ResetPressed");
		GameObject oCredits = Obj("CreditsGUI");
		Button("CreditsGUI_BackButton", oCredits, oMenu, "down", "BackFromCreditsPressed");
		Button("CreditsGUI_Logo", oCredits, oMenu, "down", "LantaRaLogo_Pressed");

		Set(oScript, "m_oOptionMenu", oOptions);
		Set(oScript, "m_oCredits", oCredits);
		Set(oScript, "m_oCreditsLabel", Label("CreditsLabel", oCredits).gameObject);
		Set(oScript, "m_fCreditsVelocity", 0.5f);
		// Empty arrays, so the menu has no extra buttons and no back-hiding objects to handle.
		Set(oScript, "m_aoMenuButtons", new GameObject[0]);
		Set(oScript, "m_oHideBack", new GameObject[0]);
		// Carries sGUIButton but no BoxCollider or action, unlike the buttons made by Button.
		Set(oScript, "m_oGameCenterButton", Obj("GameCenterButton", oMain, true, typeof(sGUIButton)));
		Set(oScript, "m_oAnimatedDog", oDog);
		Set(oScript, "m_oStoreGUI", oStoreGUI);

		// Built after the main menu fields are set, then the gift, which needs the Dog object made
		// above.
		LevelMenuAndWorlds(oMenu);
		Gift(oDog);
	}

	/// <summary>The world menu's stamps and the level menu's boxes.</summary>
	static void LevelMenuAndWorlds(GameObject oMenu)
	{
		// The boxes come first in the scene, so that they start (LevelBox.Start) before LevelMenu.Start hides them.
		GameObject oLevelGUI = Obj("LevelMenuGUI", null, true, typeof(Swipe));
		// Box_0 to Box_9, each an "up" button passing its index 0 to 9 to BoxPressed. The target
		// is null for now, because LevelMenu must be created after the boxes.
		GameObject[] aoBoxes = Enumerable.Range(0, mc_iLevelsInWorld).Select(i =>
		{
			GameObject oBox = Button("Box_" + i, oLevelGUI, null, "up", "BoxPressed", i);
			// Three star images per box, e.g. Box_3_Star_1 to Box_3_Star_3.
			Set(oBox.AddComponent<LevelBox>(), "m_aoStars", Enumerable.Range(1, 3).Select(s => Image("Box_" + i + "_Star_" + s, oBox)).ToArray());
			return oBox;
		}).ToArray();
		GameObject oLevels = Obj("LevelMenu", null, true, typeof(LevelMenu));
		// Now that LevelMenu exists, the target left null above is set on every box.
		foreach (GameObject oBox in aoBoxes) Set(oBox.GetComponent<sGUIButton>(), "m_oTarget", oLevels);
		LevelMenu oLevelMenu = oLevels.GetComponent<LevelMenu>();
		Set(oLevelMenu, "m_aoLevelBox", aoBoxes);
		Set(oLevelMenu, "m_oLevelMenuGUI", oLevelGUI);
		// The same object serves as both the level menu GUI and the swipe manager, since
		// LevelMenuGUI carries the Swipe component.
		Set(oLevelMenu, "m_oSwipeManager", oLevelGUI);
		Set(oLevelMenu, "m_aoLevelMenusBackgrounds", Enumerable.Range(1, mc_iWorlds).Select(w => Texture("LevelMenu/Background_" + w)).ToArray());
		Set(oLevelMenu, "m_oLevelBackgroundImage", Image("LevelMenu_Background", oLevelGUI));
		// World w lists Box_w_1 to Box_w_10, the scene names that Level recognizes. For example,
		// world 2 covers Box_2_1 to Box_2_10.
		Set(oLevelMenu, "m_aoLevelsGroups", Enumerable.Range(1, mc_iWorlds).Select(w => new LevelMenu.LevelsGroup
			{ m_asWorld_AssociatedLevels = Enumerable.Range(1, mc_iLevelsInWorld).Select(l => LevelName(w, l)).ToArray() }).ToArray());
		Button("Level_BackButton", oLevelGUI, oLevels, "down", "Hide");

		GameObject oWorld = Obj(SU_Objects.m_sWorldMenu, null, true, typeof(WorldMenu));
		// The world menu GUI starts inactive. Its stamp locks and buttons are children of it.
		GameObject oWorldGUI = Obj("WorldMenuGUI", oWorld, false);
		Set(oWorld.GetComponent<WorldMenu>(), "m_oWorldGUI", oWorldGUI);
		Set(oWorld.GetComponent<WorldMenu>(), "m_oLevelMenu", oLevels);
		Set(oWorld.GetComponent<WorldMenu>(), "m_aoStampLocks", Enumerable.Range(1, mc_iWorlds).Select(w => Obj("WorldMenu_Stamp_" + w + "_Lock", oWorldGUI)).ToArray());
		// Each stamp passes w − 1, so stamp 1 sends 0 and stamp 3 sends 2.
		for (int w = 1; w <= mc_iWorlds; w++) Button("WorldMenu_Stamp_" + w + "_Button", oWorldGUI, oWorld, "up", "StampPressed", w - 1);
		Button("World_BackButton", oWorldGUI, oMenu, "down", "MainMenu_BackPressed");
	}

	/// <summary>The daily gift box.</summary>
	static void Gift(GameObject oDog)
	{
		GameObject oGift = Obj("GiftManager", null, true, typeof(GiftManager));
		GiftManager oScript = oGift.GetComponent<GiftManager>();
		GameObject oGUI = Obj("GiftGUI", oGift);
		// The gift box button calls OpenGift on GiftManager. It gets an Animation component, as do
		// the power-up buttons and the gray suit image.
		GameObject oBox = Button("GiftGUI_SelectionButton", oGUI, oGift, "down", "OpenGift");
		oBox.AddComponent<Animation>();
		Set(oScript, "m_oGiftGUI", oGUI);
		Set(oScript, "m_oGiftSelectionButton", oBox);
		Set(oScript, "m_oGiftLabel", Label("GiftGUI_Label", oGUI));
		Set(oScript, "m_oGiftOpenTexture", Texture("Gift/GiftOpen"));
		Set(oScript, "m_oAnimatedDog", oDog);
		Set(oScript, "m_oCoinGiftImage", Image("GiftGUI_CoinImage", oGUI).gameObject);
		Set(oScript, "m_oSuitGiftImage", Image("GiftGUI_SuitImage", oGUI));
	}
	#endregion

	#region Levels
	/// <summary>
	/// Level scenes reach here only after Build's Level check has passed, so aiLevel is never null.
	/// </summary>
	static void LevelScene(string sScene)
	{
		int[] aiLevel = Level(sScene);
		GameObject oStoreGUI;
		GameObject oRoot = Common(out oStoreGUI);
		// Moved after Common has created the camera. Only level scenes set this position.
		Named("Main Camera").transform.position = new Vector3(0, 1, -10);
		Obj("ChartBoostManager", null, true, typeof(ChartBoostManager));
		Obj("PowerUpManager", null, true, typeof(PowerUpManager));

		GameObject oGame = Obj("Pfb_GameControl", null, true, typeof(GameControl), typeof(Objectives));
		// Host's collide command builds its Collision from the object named BouncingBall, so this
		// name must stay.
		GameObject oBall = Obj("BouncingBall", null, true, typeof(Rigidbody), typeof(Renderer));
		oBall.transform.position = new Vector3(0, 1, 0);
		Set(oGame.GetComponent<GameControl>(), "m_oBall", oBall);
		Set(oGame.GetComponent<GameControl>(), "m_fUnpauseDisappearAnimTime", 0.3f);
		// For the tenth level of a world, e.g. Box_2_10, the flag is true and the next name is
		// Box_2_11, which Level does not match. For Box_2_9 the flag is false and the next name is
		// Box_2_10.
		Set(oGame.GetComponent<GameControl>(), "mb_IsLastWorldLevel", aiLevel[1] == mc_iLevelsInWorld);
		Set(oGame.GetComponent<GameControl>(), "m_sNextLevelName", LevelName(aiLevel[0], aiLevel[1] + 1));
		Set(oGame.GetComponent<Objectives>(), "m_iTimeToBeat", 60);
		// Ten objective keys, each prefixed LT_OBJ_, e.g. LT_OBJ_BEAT_TIME.
		Set(oGame.GetComponent<Objectives>(), "ma_sObjectiveText", new[] { "BEAT_TIME", "COLLECT_ALL_COINS", "USE_NO_MORE_FALL", "USE_UNBEATABLE",
			"USE_COLOR_HELP", "USE_FREEZE_POWER", "USE_PORTAL_HELP", "DONT_DIE_IN_LEVEL", "DONT_KILL_ENEMIES", "CORRECT_PORTALS" }.Select(s => "LT_OBJ_" + s).ToArray());
		Obj("Pfb_BallControl", null, true, typeof(BallControl));
		Floors();

		Obj("StartInterface");
		Image(SU_Objects.m_sVideoTexture, oRoot);
		// Must run before FinalScreen, which fetches the Timer by name, and Ingame is where the
		// Timer is created.
		Ingame(oRoot, oGame);
		GameObject oPause = Obj(SU_Objects.m_sPauseGUI, oRoot, true, typeof(Animation));
		// Pause actions pass the GameControl object as their argument.
		foreach (string s in new[] { "Pause_ResumeButton_2", "Pause_MenuButton", "Pause_ReplayButton", "Pause_StoreButton" }) Action(s, oPause, "down", oGame);
		Options(oPause);
		// In a level, StoreGUI's back button calls Actions_LevelInterface with GameControl, not
		// MainMenu.
		Action("Store_BackButton", oStoreGUI, "down", oGame);
		FinalScreen(oRoot, oGame);
	}

	/// <summary>Two floors: the first is the checkpoint, with a platform, a spike and two coins.</summary>
	static void Floors()
	{
		// Builds floor objects named Floor_0 and Floor_1.
		GameObject oControl = Obj("FloorControl", null, true, typeof(FloorControl));
		GameObject[] aoFloors = new GameObject[2];
		for (int f = 0; f < aoFloors.Length; f++)
		{
			aoFloors[f] = Obj("Floor_" + f, null, true, typeof(Floor));
			// Floors stand at y 0 and y −3. With the spawn point at local y 1, the two spawns land
			// at world y 1 and y −2.
			aoFloors[f].transform.position = new Vector3(0, -3 * f, 0);
			GameObject oSpawn = Obj("SpawnPoint_" + f, aoFloors[f], true, typeof(SpawnPoint));
			oSpawn.transform.localPosition = new Vector3(0, 1, 0);
			Set(aoFloors[f].GetComponent<Floor>(), "m_oSpawnPoint", oSpawn);
			GameObject oPlatform = Obj("Platform_" + f + "_0", aoFloors[f], true, typeof(BoxCollider), typeof(BouncingFloorElement));
			// Floor 0 holds a platform, a spike and two coins. Floor 1 holds only its platform, so
			// Spike_0, Coin_0 and Coin_1 appear once per scene.
			GameObject[] aoElements = f > 0 ? new[] { oPlatform } : new[] { oPlatform, Obj("Spike_0", aoFloors[f], true, typeof(BoxCollider), typeof(Spike)),
				Obj("Coin_0", aoFloors[f], true, typeof(BoxCollider), typeof(Renderer), typeof(Coin)), Obj("Coin_1", aoFloors[f], true, typeof(BoxCollider), typeof(Renderer), typeof(Coin)) };
			Set(aoFloors[f].GetComponent<Floor>(), "m_aoElements", aoElements);
		}
		Set(oControl.GetComponent<FloorControl>(), "m_aoFloors", aoFloors);
	}

	/// <summary>The in-game interface on the GUI root: pause, coins, time and the power-up buttons.</summary>
	static void Ingame(GameObject oRoot, GameObject oGame)
	{
		// IngameInterface is added to the GUI root, not to a new object. The power-up buttons
		// below pass that root as their argument.
		IngameInterface oScript = oRoot.AddComponent<IngameInterface>();
		GameObject oIngame = Obj("IngameGUI", oRoot);
		Set(oScript, "m_oIngameInterfaceContaier", oIngame);
		Set(oScript, "m_oCoinsLabel", Label("Ingame_CoinsLabel", oIngame));
		Set(Obj("Timer", null, true, typeof(Timer)).GetComponent<Timer>(), "m_oIngameTimeLabel", Label("Ingame_TimeLabel", oIngame));
		Action("Ingame_PauseButton", oIngame, "down", oGame);
		// Seven entries, in one order. Index i names the same power-up in the buttons, lights,
		// count labels and positions arrays.
		string[] asPowerUps = { "Ingame_PU_Unbeatable", "Ingame_PU_NoMoreFall", "Ingame_PU_Color", "Ingame_PU_TimeFreeze", "Ingame_PU_Portal", "Ingame_GoldenKey", "Ingame_DogBell" };
		GameObject[] aoButtons = asPowerUps.Select(s => Action(s, oIngame, "down", oRoot)).ToArray();
		foreach (GameObject o in aoButtons) o.AddComponent<Animation>();
		Set(oScript, "m_aoPUButtons", aoButtons);
		Set(oScript, "m_aoPULights", asPowerUps.Select(s => Obj(s + "_Light", oIngame)).ToArray());
		Set(oScript, "m_aoPULabels", asPowerUps.Select(s => Label(s + "_Count", oIngame)).ToArray());
		// The field name is spelt this way in IngameInterface, and Set finds fields only by exact
		// name.
		Set(oScript, "m_aoPU_ButtonsPositoin", asPowerUps.Select(s => Obj(s + "_Position", oIngame)).ToArray());
	}

	/// <summary>The final screen (Timer), the suit gift bar and the fortune wheel.</summary>
	static void FinalScreen(GameObject oRoot, GameObject oGame)
	{
		// Relies on Ingame having created the Timer earlier in this scene.
		Timer oTimer = Named("Timer").GetComponent<Timer>();
		// The final screen starts inactive. Its six buttons pass GameControl as their argument.
		GameObject oFinal = Obj("FinalScreenGUI", oRoot, false);
		Set(oTimer, "m_oFinalScreenGUI", oFinal);
		Set(oTimer, "m_oFinalTimeLabel", Label("FinalScreen_TimeLabel", oFinal));
		Set(oTimer, "m_oPointsLabel", Label("FinalScreen_PointsLabel", oFinal));
		Set(oTimer, "m_oCoinsLabel", Label("FinalScreen_CoinsLabel", oFinal));
		Set(oTimer, "m_aoStars", Enumerable.Range(1, 3).Select(i => Image("FinalScreen_Star_" + i, oFinal).gameObject).ToArray());
		// Three trophies in order: 0, 1 and Diamond.
		Set(oTimer, "m_aoTrophies", new[] { "0", "1", "Diamond" }.Select(s => Image("FinalScreen_Trophy_" + s, oFinal).gameObject).ToArray());
		foreach (string s in new[] { "Menu", "Replay", "NextLevel", "Store", "Facebook", "Twitter" }) Action("FinalScreen_" + s + "Button", oFinal, "down", oGame);

		SuitLevelGiftManager oGift = oRoot.AddComponent<SuitLevelGiftManager>();
		Set(oGift, "m_oSuitUnlockBar", Obj("FinalScreen_SuitBar", oFinal));
		// An Animation component is added to the gray suit image, and its object is what gets
		// stored.
		Set(oGift, "m_oGraySuitImage", Image("FinalScreen_GraySuit", oFinal).gameObject.AddComponent<Animation>().gameObject);
		GameObject oStar = Obj("FinalScreen_SuitStar", oFinal);
		Obj("FinalScreen_SuitStarParticles", oStar, true, typeof(ParticleSystem));
		Set(oGift, "m_oStar", oStar);

		GameObject oWheel = Obj("FortuneWheel", null, true, typeof(FortuneWheel));
		GameObject oWheelGUI = Obj("FortuneWheelGUI", oWheel, false);
		Set(oWheel.GetComponent<FortuneWheel>(), "m_oWheelGUI", oWheelGUI);
		// The wheel button is itself m_oWheel. Its down action and the two below pass the
		// FortuneWheel object as their argument.
		Set(oWheel.GetComponent<FortuneWheel>(), "m_oWheel", Action("FinalScreen_Wheel", oWheelGUI, "down", oWheel));
		Set(oWheel.GetComponent<FortuneWheel>(), "m_oPrizeLabel", Label("FortuneWheel_PrizeLabel", oWheelGUI));
		Action("FortuneWheel_BuyNewSpin", oWheelGUI, "down", oWheel);
		Action("FortuneWheel_BackButton", oWheelGUI, "down", oWheel);
	}
	#endregion
}
