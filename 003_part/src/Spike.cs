using UnityEngine;

public class Spike : BouncingFloorElement
{
	// Use this for initialization
	protected override void Start ()
	{
		base.Start();

		// Placer le pic un peu au dessus de son support
		Vector3 v3 = transform.position;
		// Lift the spike to 0.1 above its parent's height; a parent transform is required.
		v3.y = transform.parent.position.y + 0.1f;
		transform.position = v3;
	}
	
	protected override void OnCollision (GameObject obj)
	{
		base.OnCollision (obj);
		// An unbeatable ball still gets the base collision handling but loses no life.
		if(m_scpBallControl.Unbeatable)
			return;
		
		GameControl.Instance.PlayerLoseLive();
		SoundManager.Instance.PlaySheepDieOnSpike();
	}
	
}
