using UnityEngine;

/// <summary>
/// Drives the floors of the level: their pause, the ball's respawn at the checkpoint floor and the
/// return to it after a game over. The checkpoint is the first floor.
/// </summary>
public class FloorControl : MonoBehaviour
{
	#region Singleton
	static FloorControl m_scpInstance;
	static GameObject m_oInstance;

	public static FloorControl Instance { get { LookForData(); return m_scpInstance; } }

	static void LookForData()
	{
		if(m_oInstance == null)
		{
			m_oInstance = GameObject.Find("FloorControl");
			if(m_oInstance == null) return;
			m_scpInstance = m_oInstance.GetComponent<FloorControl>();
		}
	}
	#endregion

	[SerializeField] Floor[] m_aoFloors;

	/// <summary>Nothing marks a later floor as reached, so the checkpoint stays the first floor.</summary>
	const int mc_iCheckPointFloor = 0;
	GameObject m_oBall;

	void Start()
	{
		m_oBall = GameObject.Find("BouncingBall");
	}

	public void OnGameStart()
	{
		m_aoFloors[mc_iCheckPointFloor].Activate();
	}

	public void OnPause()
	{
		SetPaused(true);
	}

	public void OnResume()
	{
		SetPaused(false);
	}

	/// <summary>The ball drops again from the checkpoint floor's spawn point.</summary>
	public void RespawnBall()
	{
		m_oBall.transform.position = m_aoFloors[mc_iCheckPointFloor].SpawnPoint.transform.position;
		m_oBall.rigidbody.velocity = Vector3.zero;
		m_oBall.rigidbody.isKinematic = false;
		GameControl.Instance.Respawned();
	}

	/// <summary>After a game over: the floors are reset (their elements run again) and the checkpoint
	/// floor is active again.</summary>
	public void BackToCheckPointFloor()
	{
		m_aoFloors[mc_iCheckPointFloor].Deactivate();
		foreach(Floor oFloor in m_aoFloors)
			oFloor.ResetFloor();
		m_aoFloors[mc_iCheckPointFloor].Activate();
		GameControl.Instance.BackToFirstFloorFinished();
	}

	public int GetTotalCollectablesInLevel()
	{
		int iTotal = 0;
		foreach(Floor oFloor in m_aoFloors)
			iTotal += oFloor.Collectables;
		return iTotal;
	}

	void SetPaused(bool bPaused)
	{
		foreach(Floor oFloor in m_aoFloors)
			oFloor.SetPaused(bPaused);
	}
}
