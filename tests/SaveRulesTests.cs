// Rules of the save, the economy and the achievements: OptionController, Statistics and
// AchievementManager, StoreManager's coins, GiftManager's days and draw, SuitLevelGiftManager's bar.
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>
/// Tests that work on prefs directly and a few hand-built managers. Each starts from a fresh engine
/// and prefs file, zeroed Statistics statics and reset per-level statistics.
/// </summary>
public class SaveRulesTests
{
	public SaveRulesTests()
	{
		RulesRig.Fresh();
		// Statistics caches its lifetime totals in statics ("0 means not read yet").
		RulesRig.ZeroStatics(typeof(Statistics));
		// Resetting the level statistics too lets the immortality test begin from a level with no
		// life lost.
		Statistics.ResetStatisticForNewLevel();
	}

	#region OptionController
	[Fact]
	public void FirstTimeValues_AreWrittenOnlyOnce()
	{
		// First values are sensibility 0.5, music and sound on, and calibration z −1. A second
		// call after sensibility became 0.9 leaves 0.9, so saved values are not overwritten.
		OptionController.SetupFirstTimeValues();
		Assert.Equal(0.5f, OptionController.Sensibility);
		Assert.True(OptionController.MusicOn && OptionController.SoundOn);
		Assert.Equal(-1f, OptionController.GetCalibration().z);
		OptionController.Sensibility = 0.9f;
		OptionController.SetupFirstTimeValues();
		Assert.Equal(0.9f, OptionController.Sensibility);
	}

	[Fact]
	public void ResetSavegame_WipesProgress_WritesDefaultsAgain_KeepsTheLanguage()
	{
		// The language is moved to Italian first, so the test can show that ResetSavegame leaves
		// CurrentLanguage alone while points and sensibility return to 0 and 0.5.
		RulesRig.Loc().GoToNextLanguage();
		OptionController.SetupFirstTimeValues();
		OptionController.AddPoints(40);
		OptionController.Sensibility = 0.9f;
		OptionController.ResetSavegame();
		Assert.Equal(0, OptionController.TotalPoints);
		Assert.Equal(0.5f, OptionController.Sensibility);
		Assert.Equal("Italian", PlayerPrefs.GetString("CurrentLanguage"));
	}

	[Fact]
	public void AddPoints_Accumulates_AndIsSaved()
	{
		// 30 + 12 = 42 must still be there after EngineLoop.Reset, so AddPoints reached the prefs
		// file.
		OptionController.AddPoints(30);
		OptionController.AddPoints(12);
		EngineLoop.Reset();		// the prefs in memory are dropped: read back from the file
		Assert.Equal(42, OptionController.TotalPoints);
	}

	[Fact]
	public void UnlockNextLevel_OnlyFromTheHighestUnlockedLevel_OfTheCurrentWorld()
	{
		// In world 1, only finishing the highest unlocked level raises the count: level 1 gives 2
		// and level 2 gives 3. A replay of level 1 does not. The count is per world, so world 0
		// reads its starting 1.
		OptionController.CurrentWorld = 1;
		OptionController.CurrentLevel = 1;
		OptionController.UnlockNextLevel();
		Assert.Equal(2, OptionController.UnlockedLevels);
		OptionController.UnlockNextLevel();		// level 1 replayed
		Assert.Equal(2, OptionController.UnlockedLevels);
		OptionController.CurrentLevel = 2;
		OptionController.UnlockNextLevel();
		Assert.Equal(3, OptionController.UnlockedLevels);
		OptionController.CurrentWorld = 0;
		Assert.Equal(1, OptionController.UnlockedLevels);
	}

	[Fact]
	public void DiamondBox_IsKeyedByTheCurrentLevel_MedalTellsUnsetFromNone()
	{
		// The diamond flag is saved under the current level number, as Box_Finished_No_Die_3, and
		// not under 0. GetLevelMedal gives −1 when no Medal_Level key exists and 0 when 0 is
		// saved.
		OptionController.CurrentLevel = 3;
		Assert.Equal(-1, OptionController.SetBox_Finished_WithDiamond());
		Assert.Equal(1, PlayerPrefs.GetInt("Box_Finished_No_Die_3"));
		Assert.False(PlayerPrefs.HasKey("Box_Finished_No_Die_0"));
		Assert.Equal(-1, OptionController.GetLevelMedal(3));
		PlayerPrefs.SetInt("Medal_Level_3", 0);
		Assert.Equal(0, OptionController.GetLevelMedal(3));
	}

	[Fact]
	public void SetLevelStars_KeepsTheBestOfTheLoadedLevel()
	{
		// Stars are saved for the loaded scene's name, so an empty Box_1_2 is loaded first. 2 then
		// 1 keeps 2, 3 raises it to 3, and Box_1_1 stays 0.
		RulesRig.LoadEmptyScene("Box_1_2");
		OptionController.SetLevelStars(2);
		OptionController.SetLevelStars(1);
		Assert.Equal(2, OptionController.GetLevelStars("Box_1_2"));
		OptionController.SetLevelStars(3);
		Assert.Equal(3, OptionController.GetLevelStars("Box_1_2"));
		Assert.Equal(0, OptionController.GetLevelStars("Box_1_1"));
	}
	#endregion

	#region Statistics and achievements
	[Fact]
	public void Jumps_AreSavedAndCheckedEveryTenth_SuperJumpAt1000()
	{
		// From 990, nine jumps leave the saved total at 990. The tenth saves 1000 and unlocks
		// SuperJump but not MegaJump.
		PlayerPrefs.SetInt("TotalJumps", 990);
		for (int i = 0; i < 9; i++) Statistics.AddJump();
		Assert.Equal(990, PlayerPrefs.GetInt("TotalJumps"));
		Assert.False(AchievementManager.IsAchievementDone(AchievementType.SuperJump));
		Statistics.AddJump();
		Assert.Equal(1000, PlayerPrefs.GetInt("TotalJumps"));
		Assert.True(AchievementManager.IsAchievementDone(AchievementType.SuperJump));
		Assert.False(AchievementManager.IsAchievementDone(AchievementType.MegaJump));
	}

	[Fact]
	public void SuitsBought_RadicalSheepAt10_FashionAt20()
	{
		// 9 + 1 = 10 suits reach RadicalSheep; FashionStylesheep needs 20.
		PlayerPrefs.SetInt("SuitsBought", 9);
		Statistics.AddSheepSuit();
		Assert.Equal(10, PlayerPrefs.GetInt("SuitsBought"));
		Assert.True(AchievementManager.IsAchievementDone(AchievementType.RadicalSheep));
		Assert.False(AchievementManager.IsAchievementDone(AchievementType.FashionStylesheep));
	}

	[Fact]
	public void StarAchievements_At30_60_90()
	{
		// 59 stars pass 30 only, 60 reaches ShiningStar, and SuperStar needs 90.
		Statistics.CheckStarsAchievement(59);
		Assert.True(AchievementManager.IsAchievementDone(AchievementType.Star));
		Assert.False(AchievementManager.IsAchievementDone(AchievementType.ShiningStar));
		Statistics.CheckStarsAchievement(60);
		Assert.True(AchievementManager.IsAchievementDone(AchievementType.ShiningStar));
		Assert.False(AchievementManager.IsAchievementDone(AchievementType.SuperStar));
	}

	[Fact]
	public void FinishingTheLastLevelWithoutALifeLost_MakesTheWorldImmortal()
	{
		RulesRig.Add<GameControl>("Pfb_GameControl");
		RulesRig.Add<Timer>("Timer");
		OptionController.CurrentWorld = 0;		// stored one-based
		OptionController.CurrentLevel = 10;
		// Keys add 1 to the world, so LevelImmortality_1_1 through _1_9 cover the nine levels
		// before 10. The first finish, with a life lost, earns nothing. After the per-level reset,
		// the second finish sets WorldImmortality_1; HalfImmortal stays undone.
		for (int i = 1; i < 10; i++) PlayerPrefs.SetInt("LevelImmortality_1_" + i, 1);
		Statistics.LifeLost();
		Statistics.UpdateAtFinishedLevel();
		Assert.False(AchievementManager.IsAchievementDone(AchievementType.TheWayToImmortality));
		Statistics.ResetStatisticForNewLevel();
		Statistics.UpdateAtFinishedLevel();
		Assert.Equal(1, PlayerPrefs.GetInt("WorldImmortality_1"));
		Assert.True(AchievementManager.IsAchievementDone(AchievementType.TheWayToImmortality));
		Assert.False(AchievementManager.IsAchievementDone(AchievementType.HalfImmortal));
	}
	#endregion

	#region Store coins
	[Fact]
	public void BuyingWithCoins_SpendsPriceTimesQuantity_AndAddsTheItem()
	{
		RulesRig.Economy();
		// 2000 coins, and two plus presses make the quantity 3. Ending at 500 means 1500 = 3 × 500
		// per golden key. OK calls back true and saves 3 under the power-up key plus the type
		// number.
		StoreManager.Instance.AddCoins(2000);
		bool? bBought = null;
		StoreManager.Instance.ShowBuyPowerUpInGame((int)PowerUpType.GOLDEN_KEY, b => bBought = b);
		Advice.Instance.PlusButtonPressed();
		Advice.Instance.PlusButtonPressed();
		Advice.Instance.OkButtonPressed();
		Assert.True(bBought);
		Assert.Equal(500, StoreManager.GetCoins());
		Assert.Equal(3, PlayerPrefs.GetInt(StoreManager.m_ksPowerUpSave + (int)PowerUpType.GOLDEN_KEY));
	}

	[Fact]
	public void BuyingWithoutEnoughCoins_IsRefusedWithTheAdvice()
	{
		RulesRig.Economy();
		// 120 coins are not enough for 2 × 100. The confirm panel shows the message, and the
		// callback waits for that panel's OK before getting false. Coins and stock stay as they
		// were.
		StoreManager.Instance.AddCoins(120);
		bool? bBought = null;
		StoreManager.Instance.ShowBuyPowerUpInGame((int)PowerUpType.UNBEATABLE, b => bBought = b);
		Advice.Instance.PlusButtonPressed();	// 2 x 100
		Advice.Instance.OkButtonPressed();
		Assert.Equal("Not enough coins.", RulesRig.AdviceLabel(0).text);
		Assert.Null(bBought);
		Advice.Instance.OkButtonPressed();
		Assert.False(bBought);
		Assert.Equal(120, StoreManager.GetCoins());
		Assert.Equal(0, PlayerPrefs.GetInt(StoreManager.m_ksPowerUpSave + (int)PowerUpType.UNBEATABLE));
	}

	[Fact]
	public void SuitButton_OnAnOwnedSuit_WearsIt_ForNoCoins()
	{
		RulesRig.Economy();
		StoreManager.Instance.AddCoins(600);
		// Suit 1 is marked owned before its button is pressed, so the press only wears it and the
		// 600 coins stay.
		StoreManager.Instance.SetSuitBuyed(1);
		StoreManager.Instance.SuitButtonPressed(1);
		Assert.Equal(1, PlayerPrefs.GetInt(StoreManager.m_ksWornSuit));
		Assert.Equal(600, StoreManager.GetCoins());
	}

	[Fact]
	public void CoinPurchase_AnsweredUnpaid_AddsNothing()
	{
		RulesRig.Economy();
		// Left at its default, billing answers unpaid, so tier 1 adds no coins, leaves double
		// coins off and puts the message on the confirm panel.
		StoreManager.Instance.BuyCoinsPressed(1);
		Assert.Equal(0, StoreManager.GetCoins());
		Assert.False(StoreManager.Instance.DoubleCoinsActive());
		Assert.Equal("The purchase was not completed.", RulesRig.AdviceLabel(0).text);
	}

	[Fact]
	public void CoinPurchase_AnsweredPaid_AddsTheTiersCoins()
	{
		RulesRig.Economy();
		// finally turns the paid answer off even if the purchase throws, so later tests get the
		// unpaid default. Tier 2 adds 7000 coins and turns on double coins.
		StoreBilling.AnswerPaidForTests(true);
		try { StoreManager.Instance.BuyCoinsPressed(2); }
		finally { StoreBilling.AnswerPaidForTests(false); }
		Assert.Equal(7000, StoreManager.GetCoins());
		Assert.True(StoreManager.Instance.DoubleCoinsActive());
	}
	#endregion

	#region Gifts
	/// <summary>The gift manager after Start, with iGiven gifts already given (so day iGiven + 1).</summary>
	static GiftManager Gifts(int iGiven)
	{
		// Gift_Gived is the number of gifts already given. The four GUI references are made by
		// hand, and one Step runs Start.
		RulesRig.Economy();
		PlayerPrefs.SetInt("Gift_Gived", iGiven);
		GiftManager g = RulesRig.Add<GiftManager>("GiftManager");
		RulesRig.Set(g, "m_oGiftGUI", new GameObject("GiftGUI"));
		RulesRig.Set(g, "m_oGiftLabel", RulesRig.Add<sGUILabel>("GiftLabel"));
		RulesRig.Set(g, "m_oCoinGiftImage", new GameObject("CoinGiftImage"));
		RulesRig.Set(g, "m_oSuitGiftImage", RulesRig.Add<sGUIImage>("SuitGiftImage"));
		EngineLoop.Step();
		return g;
	}

	[Fact]
	public void GiftDay_IsReadFromTheShippedXml_ByTheZeroBasedCount()
	{
		// One gift given means day 2, read as entry 1 of the zero-based list: 100 coins at ratio
		// 0.8 and suit 2 at 0.2.
		GiftManager g = Gifts(1);
		var aGifts = RulesRig.Get<IList>(g, "m_oDayPossibleGift").Cast<GiftManager.GiftInfo>()
			.Select(x => (x.m_eType, x.m_iMisc, x.m_fRatio)).ToArray();
		Assert.Equal(new[] { (GiftManager.ePossibleGifts.COINS, 100, 0.8f), (GiftManager.ePossibleGifts.SUIT, 2, 0.2f) }, aGifts);
		Assert.True(g.WillTomorroHaveAGift());
	}

	[Fact]
	public void GiftDraw_FollowsTheCumulativeRatios_AnOwnedSuitGives200Coins()
	{
		GiftManager g = Gifts(1);		// day 2: 100 coins at 80 %, suit 2 at 20 %
		// The draw follows cumulative ratios, 0.8 then 1.0, so a first roll up to 0.8 gives coins
		// and above it gives the suit. Drawing the suit twice gives the suit first. The second
		// time suit 2 is owned, so 200 coins come instead, taking 100 to 300.
		int iLow = Seed(r => r <= 0.8f), iHigh = Seed(r => r > 0.8f);
		Draw(g, iLow);
		Assert.Equal(100, StoreManager.GetCoins());
		Assert.Equal("You got 100 coins!", RulesRig.Get<sGUILabel>(g, "m_oGiftLabel").text);
		Assert.False(StoreManager.Instance.IsSuiteBuyed(2));
		Draw(g, iHigh);
		Assert.True(StoreManager.Instance.IsSuiteBuyed(2));
		Assert.Equal(100, StoreManager.GetCoins());
		Draw(g, iHigh);
		Assert.Equal(300, StoreManager.GetCoins());
	}

	/// <summary>A seed whose first roll satisfies the test.</summary>
	static int Seed(Func<float, bool> fTest)
	{
		// There is no upper bound: a test that no roll in [0, 1] passes would never return.
		for (int s = 0; ; s++) { UnityEngine.Random.seed = s; if (fTest(UnityEngine.Random.value)) return s; }
	}

	static void Draw(GiftManager g, int iSeed)
	{
		UnityEngine.Random.seed = iSeed;
		// The seed is set right before the call, so the draw's first roll is the one Seed checked.
		// SelectDayGift is reached by name through RulesRig.Call.
		RulesRig.Call(g, "SelectDayGift");
	}

	[Fact]
	public void SuitGiftBar_FillsALevelAtATime_AndGivesTheSuitWhenFull()
	{
		RulesRig.Economy();
		SuitLevelGiftManager m = RulesRig.Add<SuitLevelGiftManager>("SGUI_Root");
		GameObject oBar = new GameObject("SuitBar"), oStar = new GameObject("SuitStar");
		RulesRig.Add<ParticleSystem>("StarParticles", oStar);
		sGUIImage oGray = RulesRig.Add<sGUIImage>("GraySuit");
		oGray.gameObject.AddComponent<Animation>();
		RulesRig.Set(m, "m_oSuitUnlockBar", oBar);
		RulesRig.Set(m, "m_oStar", oStar);
		RulesRig.Set(m, "m_oGraySuitImage", oGray);
		EngineLoop.Step();
		// Each CheckNextSuitUnlock plus 1 s fills one third of the bar. After one level, the scale
		// is 1/3 and the bar and star x are a third of the way between their end values, e.g.
		// Lerp(−0.29, −0.055, 1/3) ≈ −0.2117. After three, the bar is full and suit 1 owned, and
		// one more second brings up panel 3.
		m.Setup();		// first gift: the first suit not owned (1), after 3 levels
		Assert.Equal(0f, oBar.transform.localScale.x);
		m.CheckNextSuitUnlock();
		EngineLoop.Run(1f);
		Assert.Equal(1f / 3f, oBar.transform.localScale.x, 4);
		Assert.Equal(Mathf.Lerp(-0.29f, -0.055f, 1f / 3f), oBar.transform.position.x, 4);
		Assert.Equal(-0.2784777f + (0.1758003f + 0.2784777f) / 3f, oStar.transform.position.x, 4);
		Assert.False(StoreManager.Instance.IsSuiteBuyed(1));
		for (int i = 0; i < 2; i++) { m.Setup(); m.CheckNextSuitUnlock(); EngineLoop.Run(1f); }
		Assert.Equal(1f, oBar.transform.localScale.x, 4);
		Assert.True(StoreManager.Instance.IsSuiteBuyed(1));
		EngineLoop.Run(1f);
		Assert.True(RulesRig.Get<GameObject[]>(Advice.Instance, "m_aoPanels")[3].activeSelf);	// share panel
		m.Setup();		// the next gift starts empty, toward suit 2
		Assert.Equal(0f, oBar.transform.localScale.x);
		// Once suit 1 is given, the next suit to gift is saved as 2.
		Assert.Equal(2, PlayerPrefs.GetInt("NextSuitToGiftWithLevel"));
	}
	#endregion
}

/// <summary>What the rules tests share: a fresh world, objects, private fields, small rigs.</summary>
static class RulesRig
{
	/// <summary>
	/// DeclaredOnly limits each lookup to one type's own fields, so Field walks the base types
	/// itself to reach inherited ones.
	/// </summary>
	const BindingFlags mk_eAll = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly;

	/// <summary>Forgets the world and points the prefs at a new empty file; online.</summary>
	public static void Fresh()
	{
		// Clearing GAME_OFFLINE means a test is online unless it sets the variable again.
		EngineLoop.Reset();
		Environment.SetEnvironmentVariable("GAME_PREFS", Path.GetTempFileName());
		Environment.SetEnvironmentVariable("GAME_OFFLINE", null);
	}

	public static T Add<T>(string sName, GameObject oParent = null, bool bActive = true) where T : Component
	{
		// The parent and the active flag are set before the component is added.
		GameObject go = new GameObject(sName);
		if (oParent != null) go.transform.parent = oParent.transform;
		go.SetActive(bActive);
		return go.AddComponent<T>();
	}

	static FieldInfo Field(Type t, string sName)
	{
		// Checks the type, then each base type, until one declares the field. A name found nowhere
		// throws ArgumentException.
		for (; t != null; t = t.BaseType)
			if (t.GetField(sName, mk_eAll) is FieldInfo f) return f;
		throw new ArgumentException("no field " + sName);
	}

	/// <summary>
	/// Both use the runtime type of o, so fields of the concrete class and its bases are found. Set
	/// returns o so calls can chain.
	/// </summary>
	public static T Set<T>(T o, string sField, object oValue) { Field(o.GetType(), sField).SetValue(o, oValue); return o; }
	public static V Get<V>(object o, string sField) => (V)Field(o.GetType(), sField).GetValue(o);

	/// <summary>
	/// Takes the first instance method, public or not, with that name and argument count. Overloads
	/// with the same count are not told apart, and no match makes First throw
	/// InvalidOperationException.
	/// </summary>
	public static object Call(object o, string sMethod, params object[] aArgs) => o.GetType()
		.GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance)
		.First(m => m.Name == sMethod && m.GetParameters().Length == aArgs.Length).Invoke(o, aArgs);

	public static void ZeroStatics(Type t)
	{
		// Sets each non-public static value-type field to its default (0, false or a zeroed
		// struct). Constants and reference-type fields are left alone.
		foreach (FieldInfo f in t.GetFields(BindingFlags.NonPublic | BindingFlags.Static))
			if (!f.IsLiteral && f.FieldType.IsValueType) f.SetValue(null, Activator.CreateInstance(f.FieldType));
	}

	/// <summary>Loads a scene with nothing in it (Application.loadedLevelName becomes its name).</summary>
	public static void LoadEmptyScene(string sName)
	{
		// The builder is swapped for one that adds nothing and restored in finally, so a failed
		// load does not leave later loads building empty scenes.
		Action<string> oBuilder = EngineLoop.SceneBuilder;
		EngineLoop.SceneBuilder = s => { };
		try { EngineLoop.LoadScene(sName); }
		finally { EngineLoop.SceneBuilder = oBuilder; }
	}

	public static Camera MainCamera()
	{
		// Tagged MainCamera, so Camera.main finds it.
		GameObject go = new GameObject("Main Camera") { tag = "MainCamera" };
		return go.AddComponent<Camera>();
	}

	public static Localizer Loc()
	{
		Add<Localizer>("Localizer");
		return Localizer.Instance;
	}

	/// <summary>The dialogs: panels in Advice's order (confirm, question, save-me, share, buy-item).</summary>
	public static Advice AdviceBox()
	{
		Advice a = Add<Advice>("Advice");
		// Five panels, each with one child label. Tests read index 0, the confirm panel, for
		// messages, and index 3 for the share panel.
		var aoPanels = new GameObject[5];
		var aoLabels = new sGUILabel[5];
		for (int i = 0; i < 5; i++) { aoPanels[i] = new GameObject("AdvicePanel" + i); aoLabels[i] = Add<sGUILabel>("AdviceLabel" + i, aoPanels[i]); }
		Set(a, "m_oAdviceGUI", new GameObject("AdviceGUI"));
		Set(a, "m_oBackground", new GameObject("AdviceBackground"));
		Set(a, "m_aoPanels", aoPanels);
		Set(a, "m_aoPanelLabels", aoLabels);
		Set(a, "m_oSaveMeBar", new GameObject("SaveMeBar").transform);
		Set(a, "m_oShareImage", Add<sGUIImage>("ShareImage"));
		Set(a, "m_oBuyItemQuantityLabel", Add<sGUILabel>("QuantityLabel"));
		return a;
	}

	public static sGUILabel AdviceLabel(int iPanel) => Get<sGUILabel[]>(Advice.Instance, "m_aoPanelLabels")[iPanel];

	/// <summary>Localizer, Advice and StoreManager (with every suit), after their Start.</summary>
	public static void Economy()
	{
		// All three components are added first, then the single Step runs their Start together.
		Loc();
		AdviceBox();
		StoreManager s = Add<StoreManager>("StoreManager");
		Set(s, "m_oStoreGUI", new GameObject("StoreGUI"));
		Set(s, "m_oFreeCoinsGUI", new GameObject("FreeCoinsGUI"));
		Set(s, "m_aoCoinsLabels", new sGUILabel[0]);
		// One default Suit for every id from 0 to SuitId.COUNT − 1.
		Set(s, "m_aoSuits", Enumerable.Range(0, (int)SuitId.COUNT).Select(i => new Suit()).ToArray());
		EngineLoop.Step();
	}
}
