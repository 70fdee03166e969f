using UnityEngine;

/// <summary>
/// Launches the power-ups. The stored count (StoreManager.m_ksPowerUpSave + index) is read here and
/// spent by the caller (IngameInterface), which also plays the launch sound.
/// </summary>
public class PowerUpManager : MonoBehaviour
{
	#region Singleton
	static PowerUpManager m_scpInstance;
	static GameObject m_oInstance;

	public static PowerUpManager Instance { get { LookForData(); return m_scpInstance; } }

	static void LookForData()
	{
		if(m_oInstance == null)
		{
			m_oInstance = GameObject.Find("PowerUpManager");
			if(m_oInstance == null) return;
			m_scpInstance = m_oInstance.GetComponent<PowerUpManager>();
		}
	}
	#endregion

	/// <summary>Seconds the ball stays unbeatable (game time, paused time not counted).</summary>
	[SerializeField] float m_fUnbeatableTime = 5.0f;

	float m_fUnbeatableTimeLeft = 0.0f;

	public bool IsPowerUpAvailable(PowerUpType eType)
	{
		return PlayerPrefs.GetInt(StoreManager.m_ksPowerUpSave + (int)eType, 0) > 0;
	}

	/// <summary>Not once the level is over, and not while the ball is dead.</summary>
	public bool IsPowerUpLaunchable(PowerUpType eType)
	{
		return !GameControl.Instance.IsLevelFinished() && !GameControl.Instance.IsLifeLost;
	}

	public void Launch(PowerUpType eType)
	{
		Statistics.UsedPowerUp(eType);
		if(eType == PowerUpType.UNBEATABLE)
		{
			m_fUnbeatableTimeLeft = m_fUnbeatableTime;
			SetUnbeatable(true);
		}
		else if(eType == PowerUpType.GOLDEN_KEY)
		{
			GameControl.Instance.FinishLevelWithPowerup();
		}
	}

	void Update()
	{
		if(m_fUnbeatableTimeLeft <= 0.0f || GameControl.Instance.IsPaused) return;
		m_fUnbeatableTimeLeft -= Time.deltaTime;
		if(m_fUnbeatableTimeLeft <= 0.0f)
			SetUnbeatable(false);
	}

	void SetUnbeatable(bool bUnbeatable)
	{
		GameObject.Find("Pfb_BallControl").GetComponent<BallControl>().Unbeatable = bUnbeatable;
	}
}
