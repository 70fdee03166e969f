using UnityEngine;

/// <summary>
/// A coin on a floor: the ball takes it (IngameInterface.CollectedCoin) and it hides, its collider
/// off so it is taken once, until its floor is reset. Floor counts these for the level's coin total.
/// </summary>
public class Coin : BaseFloorElement
{
	void OnCollisionEnter (Collision oCollision)
	{
		IngameInterface.Instance.CollectedCoin();
		Show(false);
	}

	protected override void OnFloorReset (Floor oFloor)
	{
		base.OnFloorReset(oFloor);
		Show(true);
	}

	void Show (bool bShown)
	{
		renderer.enabled = bShown;
		collider.enabled = bShown;
	}
}
