using UnityEngine;

/// <summary>
/// A floor button the ball presses by bouncing on it. IsActive is true until it is pressed and
/// again after a floor reset (Tutorial shows its advice once the button is pressed).
/// </summary>
public class BaseButton : BouncingFloorElement
{
	bool m_bActive = true;

	public bool IsActive
	{
		get { return m_bActive; }
	}

	protected override void OnCollision (GameObject obj)
	{
		base.OnCollision(obj);
		m_bActive = false;
	}

	protected override void OnFloorReset (Floor oFloor)
	{
		base.OnFloorReset(oFloor);
		m_bActive = true;
	}
}
