using UnityEngine;

/// <summary>
/// Holds the ball ("BouncingBall", a Rigidbody): its physics stays off until the game starts.
/// Messages StartGame, Pause, Unpause come from GameControl, which freezes and restores the ball
/// itself around a pause (StartCinematic / StopCinematic). The ball wears the worn suit (WearSuit).
/// </summary>
public class BallControl : MonoBehaviour
{
	GameObject m_oBall;
	bool m_bUnbeatable = false;

	/// <summary>Set by PowerUpManager while the unbeatable power-up lasts: spikes do not kill.</summary>
	public bool Unbeatable
	{
		get { return m_bUnbeatable; }
		set { m_bUnbeatable = value; }
	}

	void Start()
	{
		m_oBall = GameObject.Find("BouncingBall");
		m_oBall.rigidbody.isKinematic = true;
		WearSuit();
	}

	/// <summary>The ball shows the worn suit's texture (StoreManager.m_ksWornSuit).</summary>
	public void WearSuit()
	{
		m_oBall.renderer.material.mainTexture = StoreManager.Instance.m_aoSuits[PlayerPrefs.GetInt(StoreManager.m_ksWornSuit, (int)SuitId.CLASSIC)].m_oSuiteTexture;
	}

	void StartGame()
	{
		m_oBall.rigidbody.isKinematic = false;
		GameControl.Instance.MatchStarted();
	}

	/// <summary>Nothing of the control's own runs between frames, so there is nothing more to stop.</summary>
	void Pause()
	{
	}

	void Unpause()
	{
	}
}
