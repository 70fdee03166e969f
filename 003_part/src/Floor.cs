using UnityEngine;

/// <summary>
/// One floor of the level. m_aoElements lists its child objects (floor elements, tutorials); the
/// floor forwards to them its activation (Floor_Activated / Floor_DeactivationStarted), its reset
/// (OnFloorReset) and the pause of its elements.
/// </summary>
public class Floor : MonoBehaviour
{
	#region Inspector
	[SerializeField] GameObject[] m_aoElements;
	/// <summary>Where the ball appears when it respawns on this floor.</summary>
	[SerializeField] SpawnPoint m_oSpawnPoint;
	#endregion

	public SpawnPoint SpawnPoint
	{
		get { return m_oSpawnPoint; }
	}

	/// <summary>Coins to collect on this floor: its Coin elements.</summary>
	public int Collectables
	{
		get
		{
			int iCoins = 0;
			foreach(GameObject oElement in m_aoElements)
				if(oElement.GetComponent<Coin>() != null) iCoins++;
			return iCoins;
		}
	}

	/// <summary>The ball is on this floor now: a first attempt begins.</summary>
	public void Activate()
	{
		Statistics.ResetStatisticForNewFloor();
		Send("Floor_Activated", null);
	}

	public void Deactivate()
	{
		Send("Floor_DeactivationStarted", null);
	}

	/// <summary>Every element goes back to its starting state.</summary>
	public void ResetFloor()
	{
		Send("OnFloorReset", this);
	}

	public void SetPaused(bool bPaused)
	{
		foreach(GameObject oElement in m_aoElements)
		{
			BaseFloorElement oFloorElement = oElement.GetComponent<BaseFloorElement>();
			if(oFloorElement != null)
				oFloorElement.m_bPaused = bPaused;
		}
	}

	void Send(string sMessage, object oArgument)
	{
		foreach(GameObject oElement in m_aoElements)
		{
			if(oArgument == null)
				oElement.SendMessage(sMessage, SendMessageOptions.DontRequireReceiver);
			else
				oElement.SendMessage(sMessage, oArgument, SendMessageOptions.DontRequireReceiver);
		}
	}
}
