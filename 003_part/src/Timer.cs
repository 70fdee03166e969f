using UnityEngine;

/// <summary>
/// The level clock and the final screen: trophy from the level time, stars from the objectives,
/// points, and what the end of a level saves.
/// </summary>
public class Timer : MonoBehaviour
{
	#region Singleton
	static Timer m_scpInstance;
	static GameObject m_oInstance;

	public static Timer Instance { get { LookForData(); return m_scpInstance; } }

	static void LookForData()
	{
		if(m_oInstance == null)
		{
			m_oInstance = GameObject.Find("Timer");
			if(m_oInstance == null) return;
			m_scpInstance = m_oInstance.GetComponent<Timer>();
		}
	}
	#endregion

	#region Constants
	const int mc_iDiamondTrophy = 2;
	/// <summary>Running total of the best stars of every level, for the star achievements.</summary>
	const string mk_sTotalStars = "TotalStars";
	#endregion

	#region Inspector
	[SerializeField] sGUILabel m_oIngameTimeLabel;
	[SerializeField] GameObject m_oFinalScreenGUI;
	[SerializeField] sGUILabel m_oFinalTimeLabel;
	[SerializeField] sGUILabel m_oPointsLabel;
	[SerializeField] sGUILabel m_oCoinsLabel;
	/// <summary>The three stars, the first N shown.</summary>
	[SerializeField] GameObject[] m_aoStars;
	/// <summary>Trophy images, by trophy (2 the diamond).</summary>
	[SerializeField] GameObject[] m_aoTrophies;
	/// <summary>Most seconds allowed, from the lowest trophy up: each limit met is one trophy more.</summary>
	[SerializeField] float[] m_afTrophyMaxTime = { 120.0f, 60.0f };
	[SerializeField] int m_iPointsPerStar = 100;
	[SerializeField] int m_iPointsPerCoin = 10;
	[SerializeField] int m_iPointsPerTrophy = 250;
	#endregion

	int m_iSelectedTrophy = -1;
	int m_iTotalPoint = 0;
	TimerUtils m_oTimerUtils;

	void Start()
	{
		m_oTimerUtils = gameObject.AddComponent<TimerUtils>();
	}

	public void UpdateIngameTimer(float fTime)
	{
		m_oIngameTimeLabel.text = Objectives.Instance.GetTimeString(fTime, ":");
	}

	public void ShowInterface(bool bShow)
	{
		m_oFinalScreenGUI.SetActive(bShow);
	}

	public void UpdateCoinsOwned()
	{
		m_oCoinsLabel.text = "" + StoreManager.GetCoins();
	}

	public int GetSelectedTrophy()
	{
		return m_iSelectedTrophy;
	}

	public int GetTotalPoint()
	{
		return m_iTotalPoint;
	}

	/// <summary>The level is won in fTime seconds.</summary>
	public void ShowFinalScreen(float fTime)
	{
		// A level finished with the golden key earns the lowest trophy.
		m_iSelectedTrophy = 0;
		if(!GameControl.Instance.UsedPowerUpToCompleteTheLevel())
			foreach(float fMaxTime in m_afTrophyMaxTime)
				if(fTime <= fMaxTime) m_iSelectedTrophy++;

		// Stars counted as GameControl.FinalScreenFacebookPressed posts them.
		Objectives.eObjectiveSuccess eSuccess = Objectives.Instance.GetObjectiveSuccess();
		int iStars = (eSuccess == Objectives.eObjectiveSuccess.ALL) ? 3 : ((eSuccess == Objectives.eObjectiveSuccess.NONE) ? 1 : 2);
		int iCoins = IngameInterface.Instance.CollectedCoins;
		m_iTotalPoint = iStars * m_iPointsPerStar + iCoins * m_iPointsPerCoin + m_iSelectedTrophy * m_iPointsPerTrophy;

		ShowInterface(true);
		m_oFinalTimeLabel.text = Objectives.Instance.GetTimeString(fTime, ":");
		m_oPointsLabel.text = "" + m_iTotalPoint;
		UpdateCoinsOwned();
		for(int i = 0; i < m_aoStars.Length; i++)
			m_aoStars[i].SetActive(i < iStars);
		for(int i = 0; i < m_aoTrophies.Length; i++)
			m_aoTrophies[i].SetActive(i == m_iSelectedTrophy);

		int iBestStars = OptionController.GetLevelStars(Application.loadedLevelName);
		OptionController.SetLevelStars(iStars);
		if(iStars > iBestStars)
			PlayerPrefs.SetInt(mk_sTotalStars, PlayerPrefs.GetInt(mk_sTotalStars, 0) + iStars - iBestStars);
		Statistics.CheckStarsAchievement(PlayerPrefs.GetInt(mk_sTotalStars, 0));
		OptionController.UnlockNextLevel();
		OptionController.AddPoints(m_iTotalPoint);
		Statistics.SendEndLevelData(Objectives.Instance.GetTimeString(fTime, ":"), iStars, iCoins);

		if(m_iSelectedTrophy == mc_iDiamondTrophy)
		{
			SfxManager.Instance.Play(SfxEnum.FINAL_SCREEN_DIAMOND);
			OptionController.SetBox_Finished_WithDiamond();
		}

		// GameControl calls SuitLevelGiftManager.Setup right after this: the gift bar fills from the
		// next frame on.
		m_oTimerUtils.Start(0.0f, SuitLevelGiftManager.Instance.CheckNextSuitUnlock);
	}
}
