using UnityEngine;

/// <summary>
/// Objectives.
/// </summary>
public class Objectives : MonoBehaviour {

	/// <summary>The objective type.</summary>
	public enum eObjectiveType {
		/// <summary>
		/// The enum value indexes ma_sObjectiveText, so the array must list its texts in this
		/// order. COUNT is not an objective, and IsObjectiveSuccessed returns false for it.
		/// </summary>
		BEAT_TIME = 0,					// 0
		COLLECT_ALL_COINS,				// 1
		USE_NO_MORE_FALL,				// 2
		USE_UNBEATABLE,					// 3
		USE_COLOR_HELP,					// 4
		USE_FREEZE_POWER,				// 5
		USE_PORTAL_HELP,				// 6
		DONT_DIE_IN_LEVEL,				// 7
		DONT_KILL_ENEMIES,				// 8
		CORRECT_POSRTALS_AT_FIRST_TIME,	// 9
		COUNT							// 10
	}
	
	/// <summary>The objective success.</summary>
	public enum eObjectiveSuccess {
		/// <summary>
		/// SECOND and THIRD mean only that one objective was met. ALL means both were.
		/// </summary>
		NONE = 0,				// 0
		SECOND,					// 1
		THIRD,					// 2
		ALL,					// 3
	}

	private static Objectives m_scpInstance = null;

	private static GameObject m_oInstance = null;

	public eObjectiveType m_eSecondObjective = eObjectiveType.BEAT_TIME;

	public eObjectiveType m_eThirdObjective = eObjectiveType.COLLECT_ALL_COINS;

	// time max to objective
	public int m_iTimeToBeat = 0;

	// correct portals to the objective
	public int m_iCorrectPortals = 0;
	
	// the objective strings definition
	public string[] ma_sObjectiveText;

	private Objectives() {
	}
	
	/// <summary> Unique instance propriety. </summary>
	public static GameObject ObjectInstance {
		get {
			LookForData();
			return m_oInstance;
		}
	}

	/// <summary> Unique instance propriety. </summary>
	public static Objectives Instance {
		get {
			LookForData();
			return m_scpInstance;
		}
	}

	/// <summary> Looks for a reference for the data object. </summary>
	private static void LookForData(){
		// The lookup runs only while m_oInstance is null. Unity's null check also treats a
		// destroyed object as null, so the lookup repeats after a scene change. Once the
		// GameObject is found, the component is never looked up again.
		if (m_oInstance == null) {
			m_oInstance = GameObject.Find("Pfb_GameControl");
			if (m_oInstance == null) {
				Debug.LogError("Objectives - Cannot Find GameControl inside the current scene.");
				return;
			}
			
			m_scpInstance = m_oInstance.GetComponent<Objectives>();
			if (m_scpInstance == null) {
				Debug.LogError("Objectives - Pfb_GameControl has no script attached.");
				return;
			}
			Debug.Log("Objectives - Pfb_GameControl correctly loaded.");
		}
	}



	// Use this for initialization
	void Start () {
      
	}
	
	// Update is called once per frame
	void Update () {

	}

	/// <summary>
	/// Gets the objective text.
	/// </summary>
	/// <returns>The objective text.</returns>
	/// <param name="iObjectiveIndex">Index 0 para segundo objetivo, 1 para terceiro objetivo.</param>
	/// <param name="fFontSize">Font size.</param>
	/// <param name="iLineSpacing">Line spacing.</param>
	public string GetObjectiveText(int iObjectiveIndex, out float fFontSize, out int iLineSpacing){
		// Index 0 selects the second objective and any other value the third. A type beyond the
		// text array yields an error text with zero font size and spacing.
		if (iObjectiveIndex == 0) {
			if (m_eSecondObjective < (eObjectiveType)ma_sObjectiveText.Length) {
				return GetTextOfObj(m_eSecondObjective, out fFontSize,out iLineSpacing);
			}
		} else {
			if (m_eThirdObjective < (eObjectiveType)ma_sObjectiveText.Length) {
				return GetTextOfObj(m_eThirdObjective, out fFontSize, out iLineSpacing);
			}
		}
		
		fFontSize = 0f;
		iLineSpacing = 0;
		return "ERROR OBJECTIVE TEXT";
	}
	
	/// <summary>
	/// Gets the text type of obj.
	/// </summary>
	/// <returns>The text type of obj.</returns>
	/// <param name="eObjective">E objective.</param>
	/// <param name="fFontSize">Font size.</param>
	/// <param name="iLineSpacing">Line spacing.</param>
	private string GetTextOfObj(eObjectiveType eObjective, out float fFontSize, out int iLineSpacing){
		switch (eObjective) {
			case eObjectiveType.BEAT_TIME:{ //0
				string sTxt = Localizer.Instance.GetText(ma_sObjectiveText[(int)eObjective], out fFontSize, out iLineSpacing);
				// [1] becomes m_iTimeToBeat as mm:ss, e.g. 75 gives "01:15".
				sTxt = sTxt.Replace("[1]", GetTimeString(m_iTimeToBeat, ":"));
				return sTxt;
			}
			case eObjectiveType.CORRECT_POSRTALS_AT_FIRST_TIME:{ //9
				string sTxt = Localizer.Instance.GetText(ma_sObjectiveText[(int)eObjective], out fFontSize, out iLineSpacing);
				// [1] becomes the required number of correct portals.
				sTxt = sTxt.Replace("[1]", "" + m_iCorrectPortals);
				return sTxt;
			}
			case eObjectiveType.USE_NO_MORE_FALL:{ //2
				string sTxt = Localizer.Instance.GetText(ma_sObjectiveText[(int)eObjective], out fFontSize, out iLineSpacing);
				// Each USE_* case puts its own fixed localized string in place of [1].
				sTxt = sTxt.Replace("[1]", Localizer.Instance.GetText(108));
				return sTxt;                
			}
			case eObjectiveType.USE_UNBEATABLE: {//3
				string sTxt = Localizer.Instance.GetText(ma_sObjectiveText[(int)eObjective], out fFontSize, out iLineSpacing);
				sTxt = sTxt.Replace("[1]", Localizer.Instance.GetText(105));
				return sTxt;
			}
			case eObjectiveType.USE_COLOR_HELP: { //4
				string sTxt = Localizer.Instance.GetText(ma_sObjectiveText[(int)eObjective], out fFontSize, out iLineSpacing);
				sTxt = sTxt.Replace("[1]", Localizer.Instance.GetText(111));
				return sTxt;
			}
			case eObjectiveType.USE_FREEZE_POWER: { //5
				string sTxt = Localizer.Instance.GetText(ma_sObjectiveText[(int)eObjective], out fFontSize, out iLineSpacing);
				sTxt = sTxt.Replace("[1]", Localizer.Instance.GetText(117));
				return sTxt;
			}
			case eObjectiveType.USE_PORTAL_HELP: { //6
				string sTxt = Localizer.Instance.GetText(ma_sObjectiveText[(int)eObjective], out fFontSize, out iLineSpacing);
				sTxt = sTxt.Replace("[1]", Localizer.Instance.GetText(114));
				return sTxt;                
			}
			default:{
				return Localizer.Instance.GetText(ma_sObjectiveText[(int)eObjective], out fFontSize, out iLineSpacing);
			}
		}
	}

	/// <summary>
	/// Gets the time string.
	/// </summary>
	/// <returns>The time string.</returns>
	/// <param name="fTime">F time.</param>
	/// <param name="sPoint">S point.</param>
	public string GetTimeString(float fTime, string sPoint){
		string sTxt = string.Empty;
		// Example: 75.4 gives iMin 1, iSec 15 and iTemp 5. iSec / 10 then gives 1, so the text is
		// "01:15". Minutes get a leading zero only below 10, and fractions never appear.
		int iMin = (int)(fTime/60);
		int iSec = (int)(fTime - (iMin*60));
		int iTemp = iSec%10;
		int iMil = (int)((fTime - (iMin*60) - iSec) * 100);
		iSec /= 10;
		iMil /= 10;
		
		sTxt = (iMin>9?string.Empty:"0") + iMin + sPoint + iSec + iTemp;
		
		return sTxt;
	}


	/// <summary>
	/// Gets the objective success in level.
	/// </summary>
	/// <returns>The objective success.</returns>
	public eObjectiveSuccess GetObjectiveSuccess(){
		// The second objective is checked first. ALL needs both to be met.
		eObjectiveSuccess iSuccess = eObjectiveSuccess.NONE;
		if (IsObjectiveSuccessed(m_eSecondObjective)) {
			iSuccess = eObjectiveSuccess.SECOND;
			if (IsObjectiveSuccessed(m_eThirdObjective))
				iSuccess = eObjectiveSuccess.ALL;
		} else if (IsObjectiveSuccessed(m_eThirdObjective)) {
			iSuccess = eObjectiveSuccess.THIRD;
		}
		
		return iSuccess;
	}
	
	/// <summary>
	/// Determines if the objective has succeed in this level.
	/// </summary>
	/// <returns><c>true</c> if is objective successed the specified eObj; otherwise, <c>false</c>.</returns>
	/// <param name="eObj">E object.</param>
	private bool IsObjectiveSuccessed(eObjectiveType eObj){
		switch (eObj) {
		// Finishing exactly at m_iTimeToBeat still counts.
		case eObjectiveType.BEAT_TIME:return (GameControl.Instance.LevelTime() <= m_iTimeToBeat); //0
		case eObjectiveType.COLLECT_ALL_COINS:{ //1
			// With double coins active each pickup counts twice, so the total to match doubles
			// too.
			if (StoreManager.Instance.DoubleCoinsActive())
				return (IngameInterface.Instance.CollectedCoins) == (FloorControl.Instance.GetTotalCollectablesInLevel()*2);
			else 
				return (IngameInterface.Instance.CollectedCoins) == FloorControl.Instance.GetTotalCollectablesInLevel();
		}
		case eObjectiveType.USE_NO_MORE_FALL:return Statistics.NumOfPowerUpUsed(PowerUpType.NO_MORE_FALL) > 0; //2
		case eObjectiveType.USE_UNBEATABLE:return Statistics.NumOfPowerUpUsed(PowerUpType.UNBEATABLE) > 0; //3
		case eObjectiveType.USE_COLOR_HELP:return Statistics.NumOfPowerUpUsed(PowerUpType.COLOR_MEMORY) > 0; //4
		case eObjectiveType.USE_FREEZE_POWER:return Statistics.NumOfPowerUpUsed(PowerUpType.FREEZING_TIMER) > 0; //5
		case eObjectiveType.USE_PORTAL_HELP:return Statistics.NumOfPowerUpUsed(PowerUpType.TAP_PORTALS) > 0; //6
		case eObjectiveType.DONT_DIE_IN_LEVEL:return Statistics.GetLifeLost() == 0; //7
		case eObjectiveType.DONT_KILL_ENEMIES:return !Statistics.HaveKilledEnemyInLevel(); //8
		// Reaching m_iCorrectPortals right portals or more passes.
		case eObjectiveType.CORRECT_POSRTALS_AT_FIRST_TIME:return Statistics.GetRightPortalInLevel() >= m_iCorrectPortals; //9
		default:return false;

		}
	}
	
	/// <summary>
	/// Is the objective a power up.
	/// </summary>
	/// <returns><c>true</c> if is power up objective the specified eOType; otherwise, <c>false</c>.</returns>
	/// <param name="eOType">E Objective type.</param>
	public bool IsPowerUpObjective(eObjectiveType eOType){
		// These are the five types whose success IsObjectiveSuccessed judges by a power-up use
		// count.
		if (eOType == eObjectiveType.USE_COLOR_HELP || eOType == eObjectiveType.USE_FREEZE_POWER || eOType == eObjectiveType.USE_NO_MORE_FALL || eOType == eObjectiveType.USE_PORTAL_HELP || eOType == eObjectiveType.USE_UNBEATABLE)
			return true;
		return false;
	}

}
