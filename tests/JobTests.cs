/*
 * Drives the whole game end to end through Host. Each test points the prefs at a new temporary
 * file, resets EngineLoop, seeds saved ints, starts the host, and feeds it text commands: tap,
 * wait, key, collide, touch and send. It then checks scene objects, label texts, saved prefs and
 * the captured console output. The constructor and Dispose bracket every test: Console.Out is
 * redirected into m_oOut so logged lines can be asserted, then put back. Every test begins with
 * Play, directly or through StartFirstLevel, so prefs are seeded before Host.Start; later steps go
 * through Run on the running host.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// One test a job, run as the player runs it: the host's scenes and commands, from _MainMenu.
/// </summary>
public class JobTests : IDisposable
{
	/// <summary>
	/// Gathers everything written to Console.Out during one test. Checks such as "Box_1 takes no
	/// press" and "ShowOfferwall" search its whole text, which is never cleared within a test.
	/// </summary>
	readonly StringWriter m_oOut = new StringWriter();
	/// <summary>
	/// Field initializers run before the constructor body, so this is the real console, captured
	/// before the redirect, for Dispose to restore.
	/// </summary>
	readonly TextWriter m_oConsole = Console.Out;

	public JobTests()
	{
		// A new temporary file per test keeps saved values from one test out of the next.
		Environment.SetEnvironmentVariable("GAME_PREFS", Path.GetTempFileName());
		EngineLoop.Reset();
		// A new process starts with the menu flags clear; earlier tests left them set.
		OptionController.IsFromMenuLevel = false;
		// Redirected after the reset, so what the game logs from here on lands in m_oOut.
		Console.SetOut(m_oOut);
	}

	public void Dispose()
	{
		Console.SetOut(m_oConsole);
		// The paid answer is set through a static call; setting it back to false keeps a test that
		// turned it on from affecting later tests.
		StoreBilling.AnswerPaidForTests(false);
	}

	/// <summary>Starts the game with these saved values, then runs the commands.</summary>
	void Play(string sPrefs, params string[] asCommands)
	{
		// sPrefs is a comma separated list of key=value pairs, for example "TotalCoins=300" gives
		// key "TotalCoins" and 300. Empty entries are dropped, so "" seeds nothing. Keys are
		// trimmed. An entry without '=' throws IndexOutOfRangeException, and a value that is not
		// an integer throws FormatException.
		foreach (string s in sPrefs.Split(',', StringSplitOptions.RemoveEmptyEntries))
			PlayerPrefs.SetInt(s.Split('=')[0].Trim(), int.Parse(s.Split('=')[1]));
		// The seeded values are already saved when the host starts.
		Host.Start();
		Run(asCommands);
	}

	static void Run(params string[] asCommands)
	{
		// Each command goes to Host.Execute in order. A "wait n" entry is just another command, so
		// the caller spells out the timing between taps.
		foreach (string s in asCommands) Host.Execute(s);
	}

	/// <summary>
	/// Uses activeInHierarchy, so an object counts as hidden when it or any parent is inactive.
	/// </summary>
	static bool Shown(string sName) { return SceneKit.Named(sName).activeInHierarchy; }
	static string Text(string sName) { return SceneKit.Named(sName).GetComponent<sGUILabel>().text; }
	/// <summary>
	/// Missing keys read as 0, so an unset pref and a stored 0 look the same here.
	/// </summary>
	static int Pref(string sKey) { return PlayerPrefs.GetInt(sKey, 0); }

	/// <summary>Goes from the main menu into the first level and taps to start.</summary>
	void StartFirstLevel(string sPrefs = "")
	{
		// The route is: Play, one second for the world menu, the world 1 stamp, the first box,
		// three seconds for the load, then a touch to start. The assertion makes each level test
		// fail early if the route into Box_1_1 breaks.
		Play(sPrefs, "tap MainMenu_PlayButton", "wait 1", "tap WorldMenu_Stamp_1_Button", "tap Box_0", "wait 3", "touch", "wait 1");
		Assert.Equal("Box_1_1", Application.loadedLevelName);
	}

	[Fact]
	public void MainMenu_DailyGiftThenPlayOpensWorldAndLevelMenusAndLoadsTheLevel()
	{
		// Nothing is seeded, so this is a first launch, and two seconds in the daily gift question
		// is expected.
		Play("", "wait 2");
		Assert.Equal("A gift for you! Tap the box to open it.", Text("GiftGUI_Label"));
		Run("tap GiftGUI_SelectionButton", "wait 1");
		Assert.StartsWith("You got", Text("GiftGUI_Label"));
		// The gift is either coins or one of the suits SuitBuyed_2 or SuitBuyed_5, so a change in
		// either counts.
		Assert.True(Pref(IngameInterface.mk_TotalCoins) > 0 || Pref("SuitBuyed_2") + Pref("SuitBuyed_5") > 0);

		// Escape on the main menu asks to quit. Answering No must leave the main menu up with no
		// quit requested.
		Run("key escape");
		Assert.Equal("Do you want to quit the game?", Text("Advice_QuestionText"));
		Run("tap AdviceGUI_ButtonNo", "wait 0.5");
		Assert.True(Shown(SU_Objects.m_sMainMenuGUI) && !Shown("AdviceGUI") && !EngineLoop.QuitRequested);

		// Escape on the world menu is expected to keep the world menu up without the quit
		// question.
		Run("tap MainMenu_PlayButton", "wait 1", "key escape");
		Assert.True(Shown("WorldMenuGUI"));
		Assert.False(Shown(SU_Objects.m_sMainMenuGUI) || Shown("AdviceGUI"));
		Run("tap WorldMenu_Stamp_1_Button");
		Assert.True(Shown("LevelMenuGUI"));
		// On a fresh save Box_1 is not open yet, and the host logs that it takes no press instead
		// of loading.
		Run("tap Box_1");
		Assert.Contains("Box_1 takes no press", m_oOut.ToString());
		Run("tap Box_0", "wait 3");
		Assert.Equal("Box_1_1", Application.loadedLevelName);
		// Box_0 opens level 1, so CurrentLevel is one-based here.
		Assert.Equal(1, OptionController.CurrentLevel);
	}

	[Fact]
	public void Store_WorldBoughtWithCoinsAndRefusedWithout()
	{
		// With no coins, buying the second world is refused and its key Unlocked_World_1 stays 0.
		// The world number in the key is one less than the stamp's.
		Play("", "tap MainMenu_PlayButton", "wait 1", "tap WorldMenu_Stamp_2_Button", "tap AdviceGUI_ButtonYes");
		Assert.Equal("Not enough coins.", Text("Advice_ConfirmText"));
		Assert.Equal(0, Pref("Unlocked_World_1"));
		Run("tap AdviceGUI_ButtonOk");

		// Coins are written straight to prefs between commands; the next taps are expected to see
		// them.
		PlayerPrefs.SetInt(IngameInterface.mk_TotalCoins, 5000);
		Run("tap WorldMenu_Stamp_2_Button", "tap AdviceGUI_ButtonYes");
		Assert.Equal(1, Pref("Unlocked_World_1"));
		// The price is read from StoreManager, so this holds for any world price up to 5000.
		Assert.Equal(5000 - StoreManager.Instance.GetWorldPrice(1), Pref(IngameInterface.mk_TotalCoins));
		Assert.True(Shown("LevelMenuGUI"));
	}

	[Fact]
	public void Store_FreeCoinsAreRewardedOnceAndTheOfferWallAsksTheService()
	{
		Play("", "tap MainMenu_StoreButton", "tap Store_GetCoins_GetFreeCoins");
		Assert.True(Shown("FreeCoinsGUI"));
		Run("tap FreeCoins_FBButton", "tap AdviceGUI_ButtonOk");
		int iCoins = Pref(IngameInterface.mk_TotalCoins);
		Assert.True(iCoins > 0);
		// A second press must not pay again: coins are compared with the count after the first
		// reward.
		Run("tap FreeCoins_FBButton", "tap FreeCoins_OfferWall");
		Assert.Equal(iCoins, Pref(IngameInterface.mk_TotalCoins));
		// The offer wall shows up as a logged ShowOfferwall line in the captured output.
		Assert.Contains("ShowOfferwall", m_oOut.ToString());
	}

	[Fact]
	public void Options_SoundLanguageAndResetGameWithTwoQuestions()
	{
		// One tap on the sound button turns sound off, and one language tap gives Italian.
		Play("TotalCoins=300", "tap MainMenu_OptionsButton", "tap PauseMenu_Sound_Button");
		Assert.False(OptionController.SoundOn);
		Run("tap PauseMenu_LanguageButton");
		Assert.Equal("Italian", PlayerPrefs.GetString("CurrentLanguage"));
		Run("tap OptionMenu_ResetGameButton");
		// The reset asks twice. The first Yes only swaps in a different question, so coins are
		// still 300. The second Yes wipes the save and turns sound back on.
		string sQuestion = Text("Advice_QuestionText");
		Run("tap AdviceGUI_ButtonYes", "wait 0.5");
		Assert.NotEqual(sQuestion, Text("Advice_QuestionText"));
		Assert.Equal(300, Pref(IngameInterface.mk_TotalCoins));
		Run("tap AdviceGUI_ButtonYes", "wait 0.5");
		Assert.Equal(0, Pref(IngameInterface.mk_TotalCoins));
		Assert.True(OptionController.SoundOn);
		// Back on the main menu, escape then Yes sets QuitRequested.
		Run("tap OptionMenu_BackButton", "key escape", "tap AdviceGUI_ButtonYes", "wait 0.5");
		Assert.True(EngineLoop.QuitRequested);
	}

	[Fact]
	public void Level_PauseResumeSpikeRespawnAndLastLifeEndsInGameOverAtTheCheckpoint()
	{
		StartFirstLevel();
		Run("tap Ingame_PauseButton");
		Assert.True(GameControl.Instance.IsPaused && Shown(SU_Objects.m_sPauseGUI));
		Run("tap Pause_ResumeButton_2", "wait 1");
		Assert.False(GameControl.Instance.IsPaused || Shown(SU_Objects.m_sPauseGUI));

		// Coin_0 is hit twice but counts once, so the label reads 2 for three hits. The repeat is
		// logged as "takes no hit".
		Run("collide Coin_0", "collide Coin_0", "collide Coin_1");
		Assert.Equal("2", Text("Ingame_CoinsLabel"));
		Assert.Contains("Coin_0 takes no hit", m_oOut.ToString());

		// The first two spike hits each put the ball back at SpawnPoint_0. The third opens the
		// buy-item panel and logs the interstitial call for the game's location.
		Run("collide Spike_0", "wait 0.5", "collide Spike_0", "wait 0.5");
		Assert.Equal(SceneKit.Named("SpawnPoint_0").transform.position, SceneKit.Named("BouncingBall").transform.position);
		Run("collide Spike_0", "wait 0.5");
		Assert.True(Shown("Advice_BuyItemPanel"));
		Assert.Contains("showInterstitial location " + GameControl.m_ksInterstitialLocation + ": the blank ad is shown", m_oOut.ToString());
		// Closing the offer restarts at the checkpoint. The ball is no longer kinematic, it sits
		// at the spawn point, Coin_0 can be taken again, and the two coins taken are kept in
		// TotalCoins.
		Run("tap Advice_BuyItem_Close", "wait 2");
		Assert.False(SceneKit.Named("BouncingBall").rigidbody.isKinematic);
		Assert.Equal(SceneKit.Named("SpawnPoint_0").transform.position, SceneKit.Named("BouncingBall").transform.position);
		Assert.True(SceneKit.Named("Coin_0").collider.enabled);
		Assert.Equal(2, Pref(IngameInterface.mk_TotalCoins));

		// The second Replay tap comes after the first has left the pause menu, so the host reports
		// the button is not on screen. No line of the whole run may contain "Error".
		Run("tap Ingame_PauseButton", "tap Pause_ReplayButton", "tap Pause_ReplayButton");
		Assert.Contains("Pause_ReplayButton is not on screen", m_oOut.ToString());
		Assert.DoesNotContain("Error", m_oOut.ToString());
	}

	[Fact]
	public void Level_TheBallWearsTheWornSuit_OnePickedInThePauseStoreAtOnce()
	{
		// Suit 1 is owned and worn, so the ball starts in its texture. Picking the store's next
		// entry wears it at once, closes the store and resumes play.
		StartFirstLevel("SuitBuyed_1=1," + StoreManager.m_ksWornSuit + "=1");
		Assert.Equal("Suit_BLACK_FACE", SceneKit.Named("BouncingBall").renderer.material.mainTexture.name);
		Run("tap Ingame_PauseButton", "tap Pause_StoreButton", "tap Store_List_Next", "tap Store_SS_SelectButton", "wait 1");
		Assert.Equal("Suit_CLASSIC", SceneKit.Named("BouncingBall").renderer.material.mainTexture.name);
		Assert.False(GameControl.Instance.IsPaused || Shown("StoreGUI"));
	}

	[Fact]
	public void Level_SavedLifeIsOfferedBySaveMe()
	{
		// With two saved lives, the third spike brings the save-me panel instead of the buy-item
		// offer. Using it spends one saved life and closes the dialogs.
		StartFirstLevel(StoreManager.m_ksTotalLife + "=2");
		Run("collide Spike_0", "wait 0.5", "collide Spike_0", "wait 0.5", "collide Spike_0", "wait 0.5");
		Assert.True(Shown("Advice_SaveMePanel"));
		Run("tap AdviceGUI_SaveMeButton", "wait 0.5");
		Assert.Equal(1, Pref(StoreManager.m_ksTotalLife));
		Assert.False(Shown("AdviceGUI"));
	}

	[Fact]
	public void FinalScreen_GoldenKeyFinishesTheLevelKeepsStarsUnlocksAndAddsPoints()
	{
		// One golden key is owned. Using it after one of the level's two coins ends the level with
		// two stars, unlocks level 2 and uses up the key.
		StartFirstLevel("PowerUp_5=1");
		Run("collide Coin_0", "tap Ingame_GoldenKey", "wait 2");
		Assert.True(Shown("FinalScreenGUI"));
		Assert.Equal(2, OptionController.GetLevelStars("Box_1_1"));		// one coin of two: not all coins
		Assert.Contains("CoinsEarned=1", m_oOut.ToString());
		Assert.Equal(2, OptionController.UnlockedLevels);
		Assert.True(OptionController.TotalPoints > 0);
		Assert.Equal("" + OptionController.TotalPoints, Text("FinalScreen_PointsLabel"));
		Assert.Equal(0, Pref("PowerUp_5"));
	}

	[Fact]
	public void Wheel_NextShowsTheOwedSpinItsPrizeIsKeptAndAnotherSpinIsBought()
	{
		StartFirstLevel("TotalCoins=1000");
		// The level is ended by sending JumpedOnFinalPlaftorm to the game control object. Next
		// then shows the fortune wheel before level 2 loads.
		Run("send Pfb_GameControl JumpedOnFinalPlaftorm", "wait 2", "tap FinalScreen_NextLevelButton", "wait 1");
		Assert.True(Shown("FortuneWheelGUI"));
		// The whole prefs file is compared before and after the spin, so a saved prize of any kind
		// counts.
		string sBefore = PrefsSnapshot();
		Run("tap FinalScreen_Wheel", "wait 4");
		Assert.StartsWith("You won: ", Text("FortuneWheel_PrizeLabel"));
		Assert.NotEqual(sBefore, PrefsSnapshot());
		int iCoins = Pref(IngameInterface.mk_TotalCoins);
		Run("tap FortuneWheel_BuyNewSpin", "wait 4");
		// A bought spin costs 100 coins, so after minus (before minus 100) is the coin prize. For
		// example, 1000 before, 900 after paying, and 950 after winning 50 gives 50. It must be
		// one of 0, 25, 50, 100 or 250, where 0 covers prizes that are not coins.
		Assert.Contains(Pref(IngameInterface.mk_TotalCoins) - (iCoins - 100), new[] { 0, 25, 50, 100, 250 });
		Run("tap FortuneWheel_BackButton", "wait 3");
		Assert.Equal("Box_1_2", Application.loadedLevelName);
	}

	/// <summary>
	/// Reads the saved prefs file as raw text for whole-save comparisons.
	/// </summary>
	static string PrefsSnapshot() { return File.ReadAllText(EngineLoop.PrefsFile); }
}
