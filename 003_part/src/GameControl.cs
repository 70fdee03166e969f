/*
 * Runs a single level as a Unity component found through a named scene object. It shows the start
 * screen and intro video, waits for a tap, times the match, and handles pausing, deaths, the
 * save-me and life purchase prompts, game over and the final screen. Other scripts reach it
 * through Instance. It drives the other systems through their singletons and through SendMessage
 * on objects looked up by name in Start. State lives in boolean flags such as m_bLoadingRequested,
 * m_bWaitingForTapOnScreen, m_bIsMatchStarted, m_bGamePaused, m_bLevelFinished and
 * m_bWaitingForLifeBuy, which Update and PauseGame check to decide what may run. Many steps finish
 * in callbacks from iTween fades, TimerUtils delays, advice and store dismissals, so the order of
 * calls matters.
 */
using UnityEngine;
using System;

public class GameControl : MonoBehaviour {

	public enum MenuStatus {
		StartScreen,
		Pause,
		Play,
		Store,
		FinalScreen,
		FortuneWheel,
		FreeCoins
	}
	
	const string m_sPauseAppearAnimation = "Ani_GUI_Advice_Appear";
	/// <summary>
	/// UnpauseGame plays this clip on the pause GUI. m_fUnpauseDisappearAnimTime sets how long it
	/// waits after starting it before ClosePauseAfterAnim resumes play.
	/// </summary>
	const string m_sUnpauseDisappearAnimation = "Ani_GUI_Advice_Disappear";

	public float m_fWaitSecAfterBackButtonPressed;
	
	public enum SpecialObjective {
		COLLECT_ALL_COINS,
		COUNT
	}
	
	/// <summary>
	/// Trophy index from Timer.GetSelectedTrophy for which the diamond final-screen sound is
	/// stopped when the store opens and restarted when it closes.
	/// </summary>
	const int m_kiDiamondTrophy = 2;

	//! Min coins to gift when going to the store at end world
	const int mc_MinCoinsToGiftEndWorld = 250;
	//! Min coins to gift when going to the store at end world (world 1 already completed)
	const int mc_MinCoinsToGiftEndWorldMoreThanFirst = 1000;
	/// <summary>
	/// Prefix of a PlayerPrefs key read in OnFinalScreen with the next world's index appended; a
	/// stored 1 counts as unlocked.
	/// </summary>
	const string mc_sWorldUnlocked = "Unlocked_World_";

	/// <summary>
	/// Seconds the save-me advice stays up before Update discards it and calls GameOver; also
	/// returned by GetTimeForSave.
	/// </summary>
	const float m_kfTimeForSave = 3.25f;
	/// <summary>
	/// Location name passed to both interstitial calls in PlayerLoseLive when the player has no
	/// stored lives.
	/// </summary>
	public const string m_ksInterstitialLocation = "after_death";

	/// <summary>
	/// Current screen, set by the menu and game flow methods; PauseGameFromNative reads it to skip
	/// pausing on the final screen.
	/// </summary>
	MenuStatus m_eMenuStatus;
	
//Singleton pattern
// http://wiki.unity3d.com/index.php/Singleton
	static GameControl m_scpInstance;
	/// <summary>
	/// Cached scene object named Pfb_GameControl and its GameControl component, filled lazily by
	/// LookForData.
	/// </summary>
	static GameObject m_oInstance;
	
	public static GameObject ObjectInstance{
		get
		{
			LookForData();
			return m_oInstance;			
		}
	}

	public static GameControl Instance{
		get
		{
			LookForData();
			return m_scpInstance;
		}
	}

	/// <summary>
	/// Searches the scene only while the cached GameObject is null. Unity's null comparison also
	/// treats a destroyed object as null, so after a scene change the next access finds the new
	/// instance. If no such object exists, m_scpInstance is left untouched, so Instance may return
	/// null.
	/// </summary>
	static void LookForData(){
		if( m_oInstance == null ) {
			m_oInstance = GameObject.Find("Pfb_GameControl");
			
			if(m_oInstance == null){
				return;
			}
			
			m_scpInstance = m_oInstance.GetComponent<GameControl>();
			
			if(m_scpInstance == null){
				return;
			}
		}
	}


	/// <summary>
	/// The constructor is private, so no other class can call new on this component.
	/// </summary>
	GameControl() {}
	
	/// <summary>
	/// The player's ball; its rigidbody is made kinematic to freeze it on pause, death and level
	/// end.
	/// </summary>
	[SerializeField]
	private GameObject m_oBall;

	void Awake() {
		// Creates the iTween fade overlay that GameOver, OnShowGameOver, JumpedOnFinalPlaftorm and
		// OnFinalScreen later fade in and out.
		iTween.CameraFadeAdd();
	}
	
	GameObject m_oInitialScreen;
	bool m_bIsSaveMeAdviceOut = false;
	float m_fTimeBeforeDiscardSaveMe;
	
	GameObject m_oBallControl;
	
	[SerializeField]
	private int m_uMaxPlayersLives = 3;	
	int m_uCurrentPlayerLives;

	bool m_bExiting = false;
	bool m_bLevelFinished = false;
	bool m_bGamePaused = false;
	bool m_bCinematicStarted = false;
	
	bool m_bWaitingForTapOnScreen = false;
	
	/// <summary>
	/// Seconds of play counted by Update, shown through Timer, reset by GameOver and passed to the
	/// final screen.
	/// </summary>
	float m_fGameTimer   = 0f;
	
	bool m_bIsMatchStarted = false;
	
	/// <summary>
	/// Velocity saved by StartCinematic so StopCinematic can give the ball its motion back after a
	/// pause.
	/// </summary>
	Vector3 m_vBallVelocityWhenFreezed = Vector3.zero;
	
	/// <summary>
	/// Set while a respawn is under way. StopCinematic then leaves the ball kinematic instead of
	/// restoring the saved velocity, and Respawned clears it.
	/// </summary>
	bool m_bRespawnRequested = false;
	
	GameObject m_oPauseGUI;
	
	// variables used for FPS counter
	[SerializeField]
	float m_fUpdateInterval = 0.5f; // How often should the number update?
	double m_dLastInterval; // Last interval end time
	int m_iFrames = 0; // Frames over current interval
	float m_fFps; // Current FPS
	
	// Gui for final screen
	[SerializeField]
	GameObject[] m_aoFinalScreenButtons;

	public bool mb_IsLastWorldLevel = false;
	
	[SerializeField]
	string m_sNextLevelName = "Level_0";
	
	bool m_bLifeLost = false;
	
	GameObject m_oLoadingScreen;
	bool m_bLoadingRequested = false;
	
	public float m_fUnpauseDisappearAnimTime;

	/// <summary>
	/// Number of currently open trap doors, kept by TrapDoorOpened and TrapDoorClosed.
	/// </summary>
	int m_iNumOfOpenedTrapDoor = 0;
	
	[SerializeField]
	GameObject m_oAchievementsAdvice;
	[SerializeField]
	GameObject m_oAchievementsAdvice_Text;
	[SerializeField]
	GameObject m_oAchievementsAdvice_TextSmall;
	[SerializeField]
	string m_sAchievementTexture_iPad;
	[SerializeField]
	string m_sAchievementTexture_iPad3;
	[SerializeField]
	Font m_fntAchievementFont_iPad3;
	bool m_bAchAdviceVisible = false;
	/// <summary>
	/// How long the achievement advice has been shown, counted only while the game is not paused.
	/// </summary>
	float m_fAchievementAdivceOutTimeElapsed = 0.0f;
	const float mc_AchAdviceTimeElapsed = 3.5f;
	
	private sGUIRoot m_scrGuiRoot;
	
	TimerUtils m_oTimerUtils;
	float m_fFadeTime = 0.166f;
	
	bool m_bIsVideoPlaying = false;
	
	/// <summary>
	/// True while the life purchase prompt is open after the player ran out of lives. It blocks
	/// pausing, stops the save-me countdown and makes the store's back button return to that
	/// prompt.
	/// </summary>
	public bool m_bWaitingForLifeBuy = false;
	bool m_bUsedPowerUpToCompleteTheLevel = false;
	
	AudioFader m_oAudioFader;
	
	sGUIImage m_oVideoTarget;
//========= Callbacks ========

	public AudioSource m_oIntroAudioSource;
	
	void Start(){
		
		// Fills the singleton cache early so other scripts calling Instance find this object.
		LookForData();
		
		// Setup our audio
		m_oAudioFader = this.gameObject.AddComponent("AudioFader") as AudioFader;
		
		m_uCurrentPlayerLives = m_uMaxPlayersLives;
		
		// Starts the first FPS interval from real time.
		m_dLastInterval = Time.realtimeSinceStartup;
		
		m_oBallControl = GameObject.Find("Pfb_BallControl");
		
		// The loading screen and m_scrGuiRoot are the same named GUI root object; loading messages
		// such as Loading_LoadLevel and HideLoading are sent to it.
		m_oLoadingScreen = GameObject.Find(SU_Objects.m_sGUIRoot);
		
		m_oPauseGUI = GameObject.Find(SU_Objects.m_sPauseGUI);
		GameObject oVideoTarget = GameObject.Find(SU_Objects.m_sVideoTexture);
		// GetComponent is called without a null check, so the video texture object must exist in
		// the scene for Start to finish.
		m_oVideoTarget = oVideoTarget.GetComponent<sGUIImage>();
		
		if(m_oPauseGUI != null){
			m_oPauseGUI.SetActive(false);
		}else{
			Debug.LogError("GameControl - Start(). Cannot find " + SU_Objects.m_sPauseGUI + " gameobject.");
		}
		
		GameObject GUIRoot = GameObject.Find(SU_Objects.m_sGUIRoot);
		m_scrGuiRoot = GUIRoot.GetComponent<sGUIRoot>();
		
		m_oInitialScreen = GameObject.Find("StartInterface");
		if(m_oInitialScreen != null){
			m_eMenuStatus = MenuStatus.StartScreen;
			m_oInitialScreen.SetActive(true);
		}else{
			Debug.LogError("GameControl - Start(). Cannot find StartInterface gameobject.");
		}
		iTween.RotateBy(this.gameObject, iTween.Hash( "amount", new Vector3(0,0,0), "time", 1, "easeType", "easeInOutBack", "delay", 0.1));

		// The timer is added and then fetched, and its first job calls PlayIntroVideo one second
		// later.
		gameObject.AddComponent<TimerUtils>();
		m_oTimerUtils = this.gameObject.GetComponent<TimerUtils>();		
		
		m_oTimerUtils.Start(1.0f, PlayIntroVideo);
		
		m_scrGuiRoot.ResetForMenuChange();
		
		Statistics.ResetStatisticForNewLevel();

		
		// Preloads an interstitial so PlayerLoseLive can show it at once when the player has no
		// lives left.
		if(ChartBoostManager.Instance != null && !ChartBoostManager.Instance.HasCachedInterstitial())
		{
			ChartBoostManager.Instance.CacheInterstitial();
		}
	}

	#region BUTTONS
	public void BackToMenuPressed(){
		// m_bLoadingRequested makes these buttons act only once: repeat taps do nothing, and
		// Update stops all play handling once it is set.
		if(!m_bLoadingRequested){
			m_oLoadingScreen.SendMessage("Loading_LoadMainMenu");
			SoundManager.Instance.StopFinalSounds();
			m_bLoadingRequested = true;
			Flurry.Instance.LogEvent("Back to menu pressed world_" + OptionController.CurrentWorld + "_Level_" + OptionController.CurrentLevel);
		}
	}
	public void FinalScreenFacebookPressed(){
		m_scrGuiRoot.ResetForMenuChange();
		// Stars: 3 when all objectives succeeded, 2 when some but not all did, 1 when none did.
		int iStarsEarned = 1;
		if(Objectives.Instance.GetObjectiveSuccess() == Objectives.eObjectiveSuccess.ALL){
			iStarsEarned = 3;
		}else if(Objectives.Instance.GetObjectiveSuccess() != Objectives.eObjectiveSuccess.NONE){
			iStarsEarned = 2;
		}
		// The world index is sent plus one, so world 0 is posted as world 1; the level index is
		// sent unchanged.
		FacebookCalls.PostLevel(FacebookAction.Completed, OptionController.CurrentWorld + 1, OptionController.CurrentLevel, iStarsEarned);
		Flurry.Instance.LogEvent("Facebook pressed on final screen world_" + OptionController.CurrentWorld + "_Level_" + OptionController.CurrentLevel);
	}
	public void FinalScreenTwitterPressed(){
		Flurry.Instance.LogEvent("Twitter pressed on final screen");
		m_scrGuiRoot.ResetForMenuChange();
		TwitterCalls.TweetLevelComplete((OptionController.CurrentWorld + 1), OptionController.CurrentLevel, Timer.Instance.GetTotalPoint());
	}
	
	public void ReplayPressed(){
		if(!m_bLoadingRequested){
			m_oLoadingScreen.SendMessage("Loading_LoadLevel", Application.loadedLevelName);
			SoundManager.Instance.StopFinalSounds();
			m_bLoadingRequested = true;
			Flurry.Instance.LogEvent("Replay pressed World_" + OptionController.CurrentWorld + "_Level_" + OptionController.CurrentLevel);
		}		
	}

	/// <summary>
	/// Runs after the fortune wheel closes. It loads without checking m_bLoadingRequested, since
	/// NextPressed already set that flag when it chose to show the wheel.
	/// </summary>
	public void BackFromWheel() {
		if(mb_IsLastWorldLevel) {
			m_oLoadingScreen.SendMessage("Loading_LoadMainMenu");
		}else{
			m_oLoadingScreen.SendMessage("Loading_LoadLevel", m_sNextLevelName);
			// Advances the saved current level after the load of m_sNextLevelName has been sent.
			OptionController.GoToNextLevel();
		}
		SoundManager.Instance.StopFinalSounds();
	}

	public void NextPressed(){
		if(!m_bLoadingRequested){
			Flurry.Instance.LogEvent("Pressed next on World_" + OptionController.CurrentWorld + "_Level_" + OptionController.CurrentLevel);
			// When the wheel is shown nothing is loaded here. The status becomes FortuneWheel and
			// BackFromWheel does the load later. Either way m_bLoadingRequested is set, so Next
			// cannot act twice.
			if(!FortuneWheel.Instance.CheckShowWheel()) {
				if(mb_IsLastWorldLevel) {
					m_oLoadingScreen.SendMessage("Loading_LoadMainMenu");
				}else{
					m_oLoadingScreen.SendMessage("Loading_LoadLevel", m_sNextLevelName);
					OptionController.GoToNextLevel();
				}
				SoundManager.Instance.StopFinalSounds();
			} else {
				Flurry.Instance.LogEvent("Show wheel world_" + OptionController.CurrentWorld + "_Level_" + OptionController.CurrentLevel);
				m_eMenuStatus = MenuStatus.FortuneWheel;
			}
			m_bLoadingRequested = true;
		}
	}

	/// <summary>
	/// Opens the store from either the pause menu or the final screen; m_bLevelFinished tells the
	/// two apart.
	/// </summary>
	public void ShowStorePressed() {

		m_scrGuiRoot.ResetForMenuChange();

		m_oPauseGUI.SetActive(false);
		if(!m_bLevelFinished) {
			Flurry.Instance.LogEvent("Store pressed from pause menu");
		} else {
			Timer.Instance.ShowInterface(false);
			if(Timer.Instance.GetSelectedTrophy() == m_kiDiamondTrophy) {
				SfxManager.Instance.Stop(SfxEnum.FINAL_SCREEN_DIAMOND, 0);
			}
			Flurry.Instance.LogEvent("Store pressed from Final Screen");
		}
		StoreManager.Instance.Show();

		m_eMenuStatus = MenuStatus.Store;

	}

	public void BackFromStorePressed() {
		m_scrGuiRoot.ResetForMenuChange();
		// Returns to one of three screens. During play it goes back to the pause menu. If the
		// store was opened from the life purchase prompt, it reopens that prompt. After the level
		// ended it goes to the final screen, refreshing coins and resuming the diamond sound.
		if(!m_bLevelFinished && !m_bWaitingForLifeBuy) {
			m_oPauseGUI.SetActive(true);
			OptionManager.Instance.UpdateLifeAndCoins();
		} else {
			if(m_bWaitingForLifeBuy) {
				StoreManager.Instance.BuyMoreLifeForSave(AdviceBuyLifePackClosed);
			}else{
				Timer.Instance.ShowInterface(true);
				Timer.Instance.UpdateCoinsOwned();
				if(Timer.Instance.GetSelectedTrophy() == m_kiDiamondTrophy) {
					SfxManager.Instance.Play(SfxEnum.FINAL_SCREEN_DIAMOND);
				}
			}
		}
		
		StoreManager.Instance.Hide();
		
		if(!m_bLevelFinished) {
			m_eMenuStatus = MenuStatus.Pause;
		} else {
			m_eMenuStatus = MenuStatus.FinalScreen;
		}
	}
	
	/// <summary>
	/// Closes the store and resumes play directly, skipping the pause menu.
	/// </summary>
	public void SuitSelected_BackToGame() {
		StoreManager.Instance.Hide();
		m_scrGuiRoot.ResetForMenuChange();
		UnpauseGame();
	}
	
	/// <summary>
	/// Counts frames and, each time more than m_fUpdateInterval seconds of real time have passed,
	/// divides them by the elapsed time; for example 31 frames over 0.52 s gives about 59.6 FPS.
	/// Real time keeps the value independent of Time.timeScale.
	/// </summary>
	void UpdateFPS() {
		// FPS counter
			m_iFrames++;
			float timeNow = Time.realtimeSinceStartup;
			if (timeNow > m_dLastInterval + m_fUpdateInterval) {
				m_fFps = (float)(m_iFrames / (timeNow - m_dLastInterval));
				m_iFrames = 0;
				m_dLastInterval = timeNow;
			}
	}
	#endregion

	void Update () {
		
		if(m_bIsVideoPlaying){
			if(Input.GetKeyDown("mouse 0")){
			}
			return;
		}
		
		// Nothing below runs once a scene load has been requested, nor before the game is either
		// waiting for a tap or playing.
		if(m_bLoadingRequested || (!m_bWaitingForTapOnScreen && !m_bIsMatchStarted)){
			return;			
		}
		
		UpdateFPS();
		
		
		// WAITING FOR TAP ON SCREEN
		if(m_bWaitingForTapOnScreen && !m_bIsMatchStarted){
			if(Input.GetKeyDown("mouse 0")){
				StartGame();				
			}
			return;
		}
		
		// Save-me countdown, held while the purchase prompt is open. After m_kfTimeForSave seconds
		// (3.25) without a choice, the advice is removed and the run ends as if the player had
		// declined.
		if(m_bIsSaveMeAdviceOut && !m_bWaitingForLifeBuy){
			m_fTimeBeforeDiscardSaveMe += Time.deltaTime;
			if(m_fTimeBeforeDiscardSaveMe >= m_kfTimeForSave){

				Advice.Instance.StopSaveMeBarAnim();
				Advice.Instance.DiscardAdvice();
				
				m_bIsSaveMeAdviceOut = false;
				GameOver();
				m_bLifeLost = false;
			}
		}
		
		// if match over, stop timer!
		if(!m_bLevelFinished && m_bIsMatchStarted && !m_bGamePaused){
			if(!m_bIsSaveMeAdviceOut){
				m_fGameTimer += Time.deltaTime;
				Timer.Instance.UpdateIngameTimer(m_fGameTimer);
			}
				
		}
		
		// After 3.5 unpaused seconds the achievement advice slides below the screen;
		// OnAdviceOutFinished runs when the tween ends.
		if(m_bAchAdviceVisible && !m_bGamePaused){
			m_fAchievementAdivceOutTimeElapsed += Time.deltaTime;
			if(m_fAchievementAdivceOutTimeElapsed >= mc_AchAdviceTimeElapsed){
				Vector3 vPos = new Vector3(0.5f, -0.2f, -11.0f);
				iTween.MoveTo( m_oAchievementsAdvice, iTween.Hash( "position", vPos, "time", 0.2, "EaseType", "easeInBack", "oncomplete", "OnAdviceOutFinished", "oncompletetarget", this.gameObject));
				m_bAchAdviceVisible = false;
			}
		}
	}


public void StartGame(){
	// Start the cam at position!
	m_oBallControl.SendMessage("StartGame");

	// Hide the menu
	m_oInitialScreen.SetActive(false);

	m_bWaitingForTapOnScreen = false;	

	m_eMenuStatus = MenuStatus.Play;
	
}

void EnableVideoDiscard(){
	m_bIsVideoPlaying = true;
}

/// <summary>
/// The full-screen intro plays only in level Box_1_1 outside the editor, and input can cancel it.
/// In every other case this just closes the loading screen.
/// </summary>
void PlayIntroVideo(){
	if(Application.loadedLevelName == "Box_1_1" && !Application.isEditor){
		// If we are in the first level lets play an intro video.
		Handheld.PlayFullScreenMovie("SheepUp_Intro_Audio.mp4", Color.black, FullScreenMovieControlMode.CancelOnInput);
		m_oLoadingScreen.SendMessage("HideLoading");
		m_bWaitingForTapOnScreen = true;
	}else{
		m_oLoadingScreen.SendMessage("CloseLoading");
	}
}

/// <summary>
/// Hides the video texture and arms the tap-to-start wait in Update.
/// </summary>
public void OnLoadingFinished(){
	m_oVideoTarget.gameObject.SetActive(false);
	m_bWaitingForTapOnScreen = true;
}



/// <summary>
/// Turns the camera's GUILayer off once the achievement advice has left the screen, unless the
/// level is over and the final screen needs it.
/// </summary>
void OnAdviceOutFinished(){

	if(!m_bLevelFinished){
		GUILayer oGuiLayer = (GUILayer)Camera.mainCamera.GetComponent("GUILayer");
		oGuiLayer.enabled = false;
	}

}

	/// <summary>
	/// Pause request from outside the scene code; it asks for the pause menu and is ignored on the
	/// final screen.
	/// </summary>
	void PauseGameFromNative(){
		if(m_eMenuStatus != MenuStatus.FinalScreen){
			PauseGame(true);
		}
	}


/// <summary>
/// Does nothing while already paused, after the level ends, while the life purchase prompt is open
/// or before the tap that starts the game. Passing false freezes play without showing the pause
/// menu.
/// </summary>
public void PauseGame(bool bShowPauseMenu = true){
		
	if(m_bGamePaused || m_bLevelFinished || m_bWaitingForLifeBuy || m_bWaitingForTapOnScreen){
		return;
	}
	  
	if (!m_bGamePaused) {
		FloorControl.Instance.OnPause();
		// Freezes the ball and stores its velocity for StopCinematic.
		StartCinematic();
				
		// Lets the device sleep again while paused; MatchStarted and ClosePauseAfterAnim set
		// NeverSleep for play.
		Screen.sleepTimeout = SleepTimeout.SystemSetting;
		m_bGamePaused = true;
		SoundManager.Instance.PauseEnemySounds();

		m_scrGuiRoot.ResetForMenuChange();
		
		if(bShowPauseMenu){
			m_oPauseGUI.SetActive(true);
			
			m_eMenuStatus = MenuStatus.Pause;
			
			OptionManager.Instance.ShowOptions();
			m_oPauseGUI.transform.localScale = Vector3.one;
		}

		PauseInGameMusic();
		
		m_oBallControl.SendMessage("Pause");
	}
}

public void MatchStarted(){
	m_bIsMatchStarted = true;
	
	// Security
	Screen.sleepTimeout = SleepTimeout.NeverSleep;
		FloorControl.Instance.OnGameStart();
		
		GUILayer oGuiLayer = (GUILayer)Camera.mainCamera.GetComponent("GUILayer");
		oGuiLayer.enabled = true;
		IngameInterface.Instance.Show();
		
		Flurry.Instance.LogEvent("Started_World_" + OptionController.CurrentWorld + "_Level_" + OptionController.CurrentLevel);
    }

	/// <summary>
	/// Ends a run with no lives and no revival. The ball is frozen and moved 100 units along x,
	/// music stops, and the screen fades to half. OnShowGameOver continues once the fade ends, and
	/// the timer and collected coins reset here.
	/// </summary>
	void GameOver(){

		m_oBall.rigidbody.isKinematic = true;
		m_oBall.transform.Translate(new Vector3(100.0f,0.0f,0.0f));
		
		// Clearing this makes Update stop counting time.
		m_bIsMatchStarted = false;
		
		FloorControl.Instance.OnPause();

		GameControl.Instance.StopInGameMusic();

		GUILayer oGuiLayer = (GUILayer)Camera.mainCamera.GetComponent("GUILayer");
		oGuiLayer.enabled = true;
		
		iTween.CameraFadeTo(iTween.Hash( "amount", 0.5f, "time", 0.33, "oncomplete", "OnShowGameOver", "oncompletetarget", this.gameObject));

		m_fGameTimer = 0;
		Timer.Instance.UpdateIngameTimer(m_fGameTimer);
		IngameInterface.Instance.ResetCoins();
	}
	
	void OnShowGameOver(){
		// Fades back in and sends the floors back to the checkpoint floor.
		iTween.CameraFadeTo(iTween.Hash( "amount", 0.0f, "time", 0.33));
		FloorControl.Instance.BackToCheckPointFloor();		
	}
	
	public void BackToFirstFloorFinished(){
		m_bRespawnRequested = true;
		FloorControl.Instance.RespawnBall();
		m_bIsMatchStarted = true;
		
		// A restart after game over gives a single life, not m_uMaxPlayersLives.
		m_uCurrentPlayerLives = 1;

		if(!m_bAchAdviceVisible){			
			GUILayer oGuiLayer = (GUILayer)Camera.mainCamera.GetComponent("GUILayer");
			oGuiLayer.enabled = true;
		}
		
		PlayInGameMusic();
		
		Statistics.ResetStatisticForRestartFromBegin();
	}

	public int GetTrapDoorOpened() {
		return m_iNumOfOpenedTrapDoor;
	}

	public void TrapDoorOpened(){
		m_iNumOfOpenedTrapDoor++;
	}
	public void TrapDoorClosed(){
		m_iNumOfOpenedTrapDoor--;
		// Clamped at zero, so closing more doors than were opened leaves the count at 0 rather
		// than negative.
		if(m_iNumOfOpenedTrapDoor < 0){
			m_iNumOfOpenedTrapDoor = 0;
		}
	}

	/// <summary>
	/// Handles a death. With lives left the ball respawns at once. With none, the stored life count
	/// in PlayerPrefs decides: 0 shows an interstitial and opens the purchase prompt, while more
	/// shows the save-me advice that Update times out. With three lives, for example, the third
	/// death reaches the stored-life branch.
	/// </summary>
	public void PlayerLoseLive() {
		m_oBall.rigidbody.isKinematic = true;
		
		m_bLifeLost = true;
		m_uCurrentPlayerLives--;

		Statistics.LifeLost();
		
		PauseInGameMusic();
		
		if(m_uCurrentPlayerLives > 0){
			m_bRespawnRequested = true;
			FloorControl.Instance.RespawnBall();
		}else{
			int iLifeNum = PlayerPrefs.GetInt(StoreManager.m_ksTotalLife, 0);
			if(iLifeNum == 0){
				if(PGSDK.Instance != null)
				{
					PGSDK.Instance.PostInterstitialMessage(m_ksInterstitialLocation, 20);
				}
				if(ChartBoostManager.Instance != null && ChartBoostManager.Instance.HasCachedInterstitial())
				{
					ChartBoostManager.Instance.ShowInterstitial(m_ksInterstitialLocation);
				}

				StoreManager.Instance.BuyMoreLifeForSave(AdviceBuyLifePackClosed);
				m_bWaitingForLifeBuy = true;
			}
			else{
				Advice.Instance.ShowSaveMeAdvice(Advice.AdviceType.CONFIRM, ""+iLifeNum, SaveTheSheep_Pressed);
				m_fTimeBeforeDiscardSaveMe = 0.0f;
				m_bIsSaveMeAdviceOut = true;
			}
		}
	}

	public float GetTimeForSave() {
		return m_kfTimeForSave;
	}

	/// <summary>
	/// Callback of the save-me advice. OK or YES spends one stored life (2 stored leaves 1) and
	/// revives with one life; if the stored count is already 0 it opens the purchase prompt
	/// instead. Any other result ends the run through GameOver.
	/// </summary>
	public void SaveTheSheep_Pressed( Advice.AdviceDismissedResult eDismissResult ){
		if(eDismissResult == Advice.AdviceDismissedResult.OK || eDismissResult == Advice.AdviceDismissedResult.YES){
			// The stored count is read again here rather than taken from the advice.
			int iLifeNum = PlayerPrefs.GetInt(StoreManager.m_ksTotalLife, 0);
			Advice.Instance.StopSaveMeBarAnim();
			if(iLifeNum > 0){
				m_uCurrentPlayerLives = 1;
				m_bRespawnRequested = true;
				m_bIsSaveMeAdviceOut = false;
				FloorControl.Instance.RespawnBall();
				PlayInGameMusic();
				
				iLifeNum--;
				
				PlayerPrefs.SetInt(StoreManager.m_ksTotalLife, iLifeNum);
				// Save writes the new count to disk right away.
				PlayerPrefs.Save();
			}
			else{
				Advice.Instance.DiscardAdvice();
				Advice.Instance.ShowBackground();
				
				StoreManager.Instance.BuyMoreLifeForSave(AdviceBuyLifePackClosed);
				m_bWaitingForLifeBuy = true;
			}
			
			Flurry.Instance.LogEvent("Save Me Pressed");
			Flurry.Instance.LogEvent("Save Me Pressed World_" + OptionController.CurrentWorld + "_Level_" + OptionController.CurrentLevel);
			
		} else{
			m_bIsSaveMeAdviceOut = false;
			Advice.Instance.StopSaveMeBarAnim();
			GameOver();
		}
		m_bLifeLost = false;
	}
	
	/// <summary>
	/// Callback of the life purchase prompt. After a purchase, one stored life is spent on this
	/// revival, as in SaveTheSheep_Pressed; otherwise the run ends. Both paths leave
	/// m_bWaitingForLifeBuy and m_bLifeLost false.
	/// </summary>
	public void AdviceBuyLifePackClosed(bool bLifeBuyed){
		if(bLifeBuyed){
			int iLifeNum = PlayerPrefs.GetInt(StoreManager.m_ksTotalLife, 0);
			
			m_uCurrentPlayerLives = 1;
			m_bRespawnRequested = true;
			m_bIsSaveMeAdviceOut = false;
			FloorControl.Instance.RespawnBall();
			PlayInGameMusic();
			
			iLifeNum--;
			
			PlayerPrefs.SetInt(StoreManager.m_ksTotalLife, iLifeNum);
			PlayerPrefs.Save();
		}else{
			m_bIsSaveMeAdviceOut = false;
			GameOver();
		}
		
		IngameInterface.Instance.UpdatePostPause();
		m_bWaitingForLifeBuy = false;
		m_bLifeLost = false;
	}
	
	/// <summary>
	/// Called when the respawn completes; until then StopCinematic keeps the ball frozen.
	/// </summary>
	public void Respawned() {
		m_bRespawnRequested = false;
		m_bLifeLost = false;
	}
	
	/// <summary>
	/// Only sets m_bLevelFinished, which stops the Update timer and blocks PauseGame.
	/// </summary>
	public void StopTimer() {
		m_bLevelFinished = true;
	}
	
	public void FreezeForLevelShake() {
		m_bLevelFinished = true;
		m_oBall.rigidbody.isKinematic = true;
	}
	
	
	/// <summary>
	/// Records that a power-up finished the level, readable through UsedPowerUpToCompleteTheLevel,
	/// then runs the normal finish.
	/// </summary>
	public void FinishLevelWithPowerup(){
		m_bUsedPowerUpToCompleteTheLevel = true;
		JumpedOnFinalPlaftorm();
	}
	
	public bool UsedPowerUpToCompleteTheLevel(){
		return m_bUsedPowerUpToCompleteTheLevel;
	}
	
	/// <summary>
	/// Freezes the ball, fades the screen to half and hands over to OnFinalScreen when the fade
	/// ends. It also hides the in-game interface and plays the final jingle.
	/// </summary>
	public void JumpedOnFinalPlaftorm() {
		// Stop player movement and handling
		m_bLevelFinished = true;
		m_oBall.rigidbody.isKinematic = true;
		
		iTween.CameraFadeTo(iTween.Hash( "amount", 0.5f, "time", 0.33, "oncomplete", "OnFinalScreen", "oncompletetarget", this.gameObject));
		
		Camera.mainCamera.SendMessage("AudioFader_Stop");
		
		GUILayer oGuiLayer = (GUILayer)Camera.mainCamera.GetComponent("GUILayer");
		oGuiLayer.enabled = true;
		
		SoundManager.Instance.PlayFinalJingle();

		IngameInterface.Instance.LevelFinished();
		IngameInterface.Instance.Hide();
	}	

	
	void OnFinalScreen() {
		iTween.CameraFadeTo(iTween.Hash( "amount", 0.0f, "time", 0.33));
		m_eMenuStatus = MenuStatus.FinalScreen;
		
		Timer.Instance.ShowFinalScreen(m_fGameTimer);
		SuitLevelGiftManager.Instance.Setup();
		if(mb_IsLastWorldLevel){
			FacebookCalls.PublishWorld(FacebookAction.Completed, OptionController.CurrentWorld+1);
			
			OptionController.LastLevelInWorld = true;
			
			// The key defaults to 1 and is set to 0 at once, so the gift is given only the first
			// time each world's last level is finished.
			bool bFirstTimeFinishedWorld = PlayerPrefs.GetInt("FirstTimeFinishedWorld_" + OptionController.CurrentWorld, 1) == 1;
			if(bFirstTimeFinishedWorld) {
				PlayerPrefs.SetInt("FirstTimeFinishedWorld_" + OptionController.CurrentWorld, 0);
				int iSavedCoins = PlayerPrefs.GetInt(IngameInterface.mk_TotalCoins, 0);
				int iWorldPrice = StoreManager.Instance.GetWorldPrice(OptionController.CurrentWorld + 1);
				// With the starting 500, the gift changes only when the next world is already
				// unlocked: to 250 after world 0 and to 1000 after any later world.
				int iCoinsToGift = 500;
				bool bWorldUnlocked = PlayerPrefs.GetInt(mc_sWorldUnlocked + (OptionController.CurrentWorld + 1), 0) == 1;
				if(iCoinsToGift < mc_MinCoinsToGiftEndWorld || bWorldUnlocked) {
					if(OptionController.CurrentWorld == 0) {
						iCoinsToGift = mc_MinCoinsToGiftEndWorld;
					} else {
						iCoinsToGift = mc_MinCoinsToGiftEndWorldMoreThanFirst;
					}
				}
				StoreManager.Instance.ShowCoinsGiftWorld(iCoinsToGift);
				Timer.Instance.UpdateCoinsOwned();
			}
		}
		
		
		Statistics.UpdateAtFinishedLevel();
	}

	void StartCinematic() {
		// Runs only once per freeze, so a second call does not overwrite the saved velocity with
		// that of the already kinematic ball.
		if (!m_bCinematicStarted) {
			m_vBallVelocityWhenFreezed = m_oBall.rigidbody.velocity;
			m_oBall.rigidbody.isKinematic = true;
			
			m_bCinematicStarted = true;
		}			
	}
	
	void StopCinematic() {
		if (m_bCinematicStarted) {
			if(!m_bRespawnRequested){
				m_oBall.rigidbody.isKinematic = false;
				m_oBall.rigidbody.velocity = m_vBallVelocityWhenFreezed;
			}
			m_bCinematicStarted = false;
		}		
	}
	
	/// <summary>
	/// Clears the pause flags without restoring ball physics, hiding the pause GUI or resuming
	/// music.
	/// </summary>
	public void StartTiltTest() {
		if (m_bGamePaused) {
			m_bCinematicStarted = false;
			m_bGamePaused = false;
			Screen.sleepTimeout = SleepTimeout.NeverSleep;
		}		
	}
	
	public bool IsLevelFinished(){
		return m_bLevelFinished;
	}
	
	public void PlayInGameMusic() {
		// These three music methods do nothing when music is off; otherwise they fade the main
		// camera's AudioSource through the AudioFader added in Start.
		if(OptionController.MusicOn) {
			AudioSource oAudioToFade = Camera.mainCamera.GetComponent("AudioSource") as AudioSource;
			m_oAudioFader.AudioFader_Play(oAudioToFade);
		}
	}
	
	public void PauseInGameMusic() {
		if(OptionController.MusicOn) {
			AudioSource oAudioToFade = Camera.mainCamera.GetComponent("AudioSource") as AudioSource;
			m_oAudioFader.AudioFader_Pause(oAudioToFade);
		}
	}
	
	public void StopInGameMusic() {
		if(OptionController.MusicOn) {
			AudioSource oAudioToFade = Camera.mainCamera.GetComponent("AudioSource") as AudioSource;
			m_oAudioFader.AudioFader_Stop(oAudioToFade);
		}
	}
	
	/// <summary>
	/// Starts the pause GUI's disappear animation and the music at once, but play really resumes
	/// only in ClosePauseAfterAnim after m_fUnpauseDisappearAnimTime. m_bGamePaused stays true
	/// until then, so a pause request during the animation is ignored.
	/// </summary>
	public void UnpauseGame(){
		
		if (m_bGamePaused) {
			m_oTimerUtils.Start(m_fUnpauseDisappearAnimTime, ClosePauseAfterAnim);

			m_oPauseGUI.animation.Play(m_sUnpauseDisappearAnimation);

			SoundManager.Instance.UnpauseEnemySounds();
			
			m_eMenuStatus = MenuStatus.Play;
			
			PlayInGameMusic();
			IngameInterface.Instance.UpdatePostPause();
		}
	}
	
	/// <summary>
	/// Restores the ball's motion, clears the pause flag, keeps the screen awake and removes the
	/// pause GUI and options.
	/// </summary>
	void ClosePauseAfterAnim() {
		FloorControl.Instance.OnResume();
		StopCinematic();
		m_bGamePaused = false;
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		
		m_oBallControl.SendMessage("Unpause");
		m_scrGuiRoot.ResetForMenuChange();

		m_oPauseGUI.SetActive(false);
		OptionManager.Instance.HideOptions();
		Debug.Log("Unpause in gamemanager..");
	}
	
	void OnGUI () {
		if (Event.current.type.Equals(EventType.Repaint))
		{
		}
	}
	
	public int LevelTime() {
		// Whole seconds, truncated: 12.9 s returns 12.
		return (int)m_fGameTimer;
	}
	
	//*********** PROPERTIES ************
	public bool IsPaused{
		get{
			return m_bGamePaused;
		}
	}
	
	public bool IsExiting{
		get{
			return m_bExiting;
		}
		set{
			if(m_bExiting != value){
				m_bExiting = value;
			}
		}
	}
	
	/// <summary>
	/// True from a death until the ball respawns or the save-me or purchase decision is handled.
	/// </summary>
	public bool IsLifeLost {
		get {
			return m_bLifeLost;
		}
	}
	
	public MenuStatus eMenuStatus {
		get {
			return m_eMenuStatus;
		}
		set {
			if(value != m_eMenuStatus) {
				m_eMenuStatus = value;
			}
		}
	}
}
