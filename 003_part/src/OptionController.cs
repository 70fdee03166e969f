using UnityEngine;
using System;

/// <summary>
/// Option controller.
/// </summary>
public class OptionController : MonoBehaviour {

	// - PlayerPrefs.GetInt save parameters
	// ####################################

	// the medal of the level X
	private const string mc_sLevelMedal							= "Medal_Level_";
	// 0 -> no medal
	// 1 -> bronze medal
	// 3 -> silver medal
	// 7 -> gold medal

	private const string mc_sSesibility							= "Sensibility"; // scale: 0.0 -> 1.0

	/// <summary>
	/// These strings are the keys already stored in players' saves, spelling included. Renaming one
	/// drops the stored value.
	/// </summary>
	private const string mc_sCalibrationX						= "Caliration_X";
	private const string mc_sCalibrationY						= "Caliration_Y";

	private const string mc_sCalibrationZ						= "Caliration_Z";

	// false -> music off
	// true  -> music on
	private const string mc_sMusic								= "MusicActive";

	// false -> sound off
	// true  -> sound on
	private const string mc_sSound								= "SoundActive";

	// total points the player has
	private const string mc_sPoints								= "TotalPoints";

	// last world unlocked
	private const string mc_sLevelsUnlocked						= "NumOfLevelUnlocked_World";

	// stars on level X
	// scale: 0-3
	private const string mc_sLevelMaxStars						= "_Stars";

	// the current language
	private const string mc_sLanguage							= "Language";

	/// <summary> Is the BOX object finished without dying</summary>
	private const string mc_sFinished_With_No_Die					= "Box_Finished_No_Die_";

	/// <summary>The total number of unlocked boxes.</summary>
	private const string mc_sTotalMatch = "TotalMatch";

	/// <summary> was the player in the level menu? </summary>
	private static bool ms_bWasOnLevelMenu = false;
	/// <summary> the initial hight of the level menu</summary>
	private static float ms_fLevelMenuHight = 0f;

	/// <summary> is the player going to a game level? </summary>
	private static bool ms_bFromGameLevel = false;

	/// <summary> the current loaded level id  </summary>
	private static int ms_iCurrentLevel = 0;

	/// <summary> the current loaded world  </summary>
	private static int ms_iCurrentWorld = 0;
	
	/// <summary> list of Strings of language extensions (for prefab resource load)  </summary>
	private static string[] ms_asLang = new string[]{string.Empty,"_ita"};

	/// <summary> current selected language (default)  </summary>
	private static int ms_iCurrLang = -1;

	/// <summary>The name of the next level to load.</summary>
	private static string ms_sNextLevelToLoad = string.Empty;

	/// <summary> Is the loaded level the last of his world? is the loaded world a bonus world? </summary>
	private static bool ms_bLastLevelInWorld = false;

	/// <summary>The total number of boxes.</summary>
	private static int ms_iTotalNumOfBoxes = 20;

	/// <summary>The bounce factor of the ball object.</summary>
	public static float ms_fBounceFactor = 1f;


	// Use this for initialization
	void Start () {
		// -1 marks the language as not yet read, so the next Language or LanguagePrefix access
		// reloads it from PlayerPrefs.
		ms_iCurrLang = -1;
	}


	/// <summary> Sets the box as finished with diamond.</summary>
	public static int SetBox_Finished_WithDiamond(){
		// Keyed by the current level id. The count below reads keys 0 to ms_iTotalNumOfBoxes - 1.
		PlayerPrefs.SetInt(mc_sFinished_With_No_Die+ms_iCurrentLevel, 1);
		int iNoticeIndex = -1;
		int iboxFinished = 0;
		for (int i = 0; i < ms_iTotalNumOfBoxes; ++i) {
			if (PlayerPrefs.GetInt(mc_sFinished_With_No_Die + i, 0)==1){
				iboxFinished++;
			}
		}
		SaveSettings();
		return iNoticeIndex;
	}
	
	/// <summary> Adds the specified points to the current points.</summary>
	/// <param name="iPoints">Points.</param>
	public static void AddPoints(int iPoints){
		// A missing key reads as 0, so the first call stores iPoints.
		int iPointsCur = PlayerPrefs.GetInt (mc_sPoints) + iPoints;
		PlayerPrefs.SetInt (mc_sPoints, iPointsCur);
		SaveSettings ();
	}
	
	/// <summary> Resets the save parameters and initialize them.</summary>
	public static void ResetSavegame(){
		// DeleteAll also removes "AllreadyPlayed", which lets SetupFirstTimeValues write the
		// defaults again. Keep this order.
		PlayerPrefs.DeleteAll();
		SetupFirstTimeValues();
		Localizer.Instance.ResetSave();
	}
	
	/// <summary> Unlock the next level in the world.</summary>
	public static void UnlockNextLevel(){
		// Only finishing the highest unlocked level unlocks another. For example, CurrentLevel 3
		// with 3 unlocked stores 4, while replaying level 2 changes nothing.
		if (CurrentLevel == UnlockedLevels) {
			PlayerPrefs.SetInt (mc_sLevelsUnlocked + ms_iCurrentWorld, CurrentLevel + 1);
			SaveSettings ();
		}
	}
	
	/// <summary> Go to the next level.</summary>
	public static void GoToNextLevel(){
		CurrentLevel += 1;
	}

	/// <summary> Gets the level medal.</summary>
	/// <returns>The level medal. -1 if is no available.</returns>
	/// <param name="iLevel">The id of the level. </param>
	public static int GetLevelMedal(int iLevel){
		string sLevel = mc_sLevelMedal + iLevel;
		// A missing key returns -1, which tells "never set" apart from 0 (no medal).
		if (PlayerPrefs.HasKey(sLevel)){
			return PlayerPrefs.GetInt(sLevel);
		}
		return -1;
	}
	
	/// <summary> Setups the first time values.</summary>
	public static void SetupFirstTimeValues(){
		// Runs once per save, because the "AllreadyPlayed" key written below stops later calls.
		if (!IsFirstTimePlay)
			return;

		PlayerPrefs.SetFloat(mc_sSesibility, 0.5f);
		PlayerPrefs.SetInt(mc_sPoints, 0);
		
		PlayerPrefs.SetInt(mc_sMusic, 1);
		PlayerPrefs.SetInt(mc_sSound, 1);
		PlayerPrefs.SetFloat(mc_sCalibrationX, 0f);
		PlayerPrefs.SetFloat(mc_sCalibrationY, 0f);
		// GetCalibration falls back to 0 for z only when no key exists. This sets -1 on first
		// play.
		PlayerPrefs.SetFloat(mc_sCalibrationZ, -1f);
		
		PlayerPrefs.SetInt(mc_sLanguage, 0);

		PlayerPrefs.SetInt("AllreadyPlayed", 1);

		SaveSettings();
	}

	/// <summary>Sets the calibration values.</summary>
	/// <param name="vCalib">V calib.</param>
	public static void SetCalibration(Vector3 vCalib) {
		PlayerPrefs.SetFloat(mc_sCalibrationX, vCalib.x);
		PlayerPrefs.SetFloat(mc_sCalibrationY, vCalib.y);
		PlayerPrefs.SetFloat(mc_sCalibrationZ, vCalib.z);
		SaveSettings();
	}
	
	/// <summary> Gets the calibration values.</summary>
	public static Vector3 GetCalibration() {
		Vector3 vCalib = new Vector3();
		vCalib.x = PlayerPrefs.GetFloat(mc_sCalibrationX, 0);
		vCalib.y = PlayerPrefs.GetFloat(mc_sCalibrationY, 0);
		vCalib.z = PlayerPrefs.GetFloat(mc_sCalibrationZ, 0);
		return vCalib;
	}


	/// <summary> Save the settings in the current Save file.</summary>
	public static void SaveSettings() {
		PlayerPrefs.Save();
	}
	
	/// <summary> The name of the level to load.</summary>
	public static string LevelToLoad {
		get { return ms_sNextLevelToLoad; }
		set { ms_sNextLevelToLoad = value; }
	}

	/// <summary> Adds the totalmatch before win box. </summary>
	public static void AddTotalMatch() {
		// Starts from 0 when the key is missing.
		int iMatch = PlayerPrefs.GetInt(mc_sTotalMatch, 0);
		iMatch += 1;
		PlayerPrefs.SetInt(mc_sTotalMatch, iMatch);
		SaveSettings();
	}
	
	/// <summary> Gets the total match.</summary>
	/// <returns>The total match.</returns>
	public static int GetTotalMatch() {
		int iMatch = PlayerPrefs.GetInt(mc_sTotalMatch, 0);
		return iMatch;
	}

	/// <summary> current selected language id </summary>.
	public static int Language {
		get { 
			if (ms_iCurrLang == -1){		
				// Read lazily. The value stays cached until Start resets it to -1.
				ms_iCurrLang = PlayerPrefs.GetInt(mc_sLanguage);
			}
			return ms_iCurrLang;
		}
		set { ms_iCurrLang = value; 
			// Written but not flushed here. It persists on the next PlayerPrefs.Save or when Unity
			// saves on quit.
			PlayerPrefs.SetInt(mc_sLanguage, ms_iCurrLang);
		}
	}

	/// <summary> prefix of the current language </summary>
	public static string LanguagePrefix {
		get { 
			if (ms_iCurrLang == -1){
				ms_iCurrLang = PlayerPrefs.GetInt(mc_sLanguage);
			}
			// The stored language must be 0 or 1, because any other index throws.
			return ms_asLang[ms_iCurrLang];
		}
	}

	/// <summary> the current loaded world  </summary>
	public static int CurrentWorld {
		get {return ms_iCurrentWorld;} 
		set {ms_iCurrentWorld = value;}
	}

	/// <summary> total points the player has  </summary>
	public static int TotalPoints {
		get { return PlayerPrefs.GetInt(mc_sPoints);}
	}

	/// <summary>Sets the level stars.     </summary>
	/// <param name="iStars">I stars.If new, update in savegame.</param>
	public static void SetLevelStars(int iStars) {
		// Keyed by the loaded scene name. Only a higher star count overwrites the stored best.
		int iCurrentStars = PlayerPrefs.GetInt(Application.loadedLevelName + mc_sLevelMaxStars, 0);
		if (iStars > iCurrentStars) {
			PlayerPrefs.SetInt(Application.loadedLevelName + mc_sLevelMaxStars, iStars);
			PlayerPrefs.Save();
		}
	}

	/// <summary> Gets the stars for the level with the specified name. </summary>
	/// <returns>The level stars.</returns>
	/// <param name="sLevelName">S level name.</param>
	public static int GetLevelStars(string sLevelName) {
		return PlayerPrefs.GetInt(sLevelName + mc_sLevelMaxStars, 0);
	}

	/// <summary>The number of level unlocked for the current world.     </summary>
	public static int UnlockedLevels {
		get { //current world
			// Stored per world, e.g. world 2 uses "NumOfLevelUnlocked_World2". A missing key means
			// only level 1 is unlocked.
			return PlayerPrefs.GetInt(mc_sLevelsUnlocked + ms_iCurrentWorld, 1); //default first level
		}
	}

	/// <summary> The id of the current level       </summary>
	public static int CurrentLevel {
		get {return ms_iCurrentLevel;} 
		set {ms_iCurrentLevel = value;}
	}

	/// <summary>Is the player going to a game level?       </summary>
	public static bool IsFromGameLevel {
		get {return ms_bFromGameLevel;} 
		set {
			ms_bFromGameLevel = value; 
		}
	}

	/// <summary> Was the player in the level menu?       </summary>
	public static bool IsFromMenuLevel {
		get {return ms_bWasOnLevelMenu;} 
		set { ms_bWasOnLevelMenu = value;}
	}

	/// <summary> the initial hight of the level menu       </summary>
	public static float InitialHightLevelMenu {
		get {return ms_fLevelMenuHight;} 
		set { ms_fLevelMenuHight = value;}
	}

	/// <summary> Is the first time the game is played? </summary>
	private static bool IsFirstTimePlay {
		// Checks only whether the key exists, not its value.
		get { return !PlayerPrefs.HasKey("AllreadyPlayed");}
	}
	
    /// <summary>The tilt sensibility.</summary>
    public static float Sensibility {
        // Returns 0 when the key is missing.
        get { return PlayerPrefs.GetFloat(mc_sSesibility); }
        set { 
			PlayerPrefs.SetFloat(mc_sSesibility, value);
			SaveSettings();
		}
    }

    /// <summary>The last level in the current world / is the loaded world a bonus world? </summary>
    public static bool LastLevelInWorld {
        get { return ms_bLastLevelInWorld; }
        set {
            if (value != ms_bLastLevelInWorld) {
                ms_bLastLevelInWorld = value;
            }
        }
    }

    /// <summary>Is music on?</summary>
    public static bool MusicOn {
        // Any stored value other than 1, including a missing key, reads as off.
        get { if (PlayerPrefs.GetInt(mc_sMusic) == 1) { return true; } else { return false; } }
        set { if (value) { PlayerPrefs.SetInt(mc_sMusic, 1); } else { PlayerPrefs.SetInt(mc_sMusic, 0); } PlayerPrefs.Save(); }
    }

    /// <summary>Is sound on?</summary>
    public static bool SoundOn {
        get { if (PlayerPrefs.GetInt(mc_sSound) == 1) { return true; } else { return false; } }
        set { if (value) { PlayerPrefs.SetInt(mc_sSound, 1); } else { PlayerPrefs.SetInt(mc_sSound, 0); } PlayerPrefs.Save(); }
    }

	/// <summary> Convert Acceleration(ms-2) to angles(degrees).</summary>
	/// <returns>The in angles.</returns>
	/// <param name="vAcceleration">V acceleration.</param>
	private static Vector3 ConvertAccInAngles( Vector3 vAcceleration )
	{
		Vector3 vAngles = Vector3.zero;

		float fCachedZ = vAcceleration.z;

		// prevent from diving by zero.
		if ( Mathf.Abs( vAcceleration.z ) < 0.1f )
		{
			if ( vAcceleration.z < 0 )
			{
				vAcceleration.z = -0.1f;
			}
			else
			{
				vAcceleration.z = 0.1f;
			}
		}
		
		vAngles.y = Mathf.Atan2(Vector3.Dot(Vector3.right, Vector3.Cross(vAcceleration, Vector3.up)), Vector3.Dot(vAcceleration, Vector3.up)) * 57.29578f;
		vAcceleration.z = fCachedZ;
		vAcceleration.y = 0f;
		vAngles.x = Mathf.Atan2(Vector3.Dot(Vector3.up, Vector3.Cross(vAcceleration, Vector3.forward)), Vector3.Dot(vAcceleration, Vector3.forward)) * 57.29578f;
		
		return vAngles;
	}
}
