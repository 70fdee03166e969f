using UnityEngine;

/// <summary>
/// Base of every element placed on a floor. The floor resets it by the OnFloorReset message and
/// FloorControl pauses it through m_bPaused; subclasses extend the three hooks and call the base.
/// </summary>
public class BaseFloorElement : MonoBehaviour
{
	/// <summary>Set by FloorControl while the game is paused or over; subclasses stop animating.</summary>
	[HideInInspector]
	public bool m_bPaused = false;

	/// <summary>Hook for the subclasses' set-up.</summary>
	protected virtual void Start ()
	{
	}

	/// <summary>Hook for the subclasses' per-frame work.</summary>
	protected virtual void Update ()
	{
	}

	/// <summary>Sent by the owning Floor (SendMessage) when the level goes back to its checkpoint.</summary>
	protected virtual void OnFloorReset (Floor oFloor)
	{
		m_bPaused = false;
	}
}
