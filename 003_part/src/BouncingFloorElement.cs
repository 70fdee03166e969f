using UnityEngine;

/// <summary>
/// A floor element the ball bounces on: each hit throws the ball up at m_fBounceSpeed (scaled by
/// OptionController.ms_fBounceFactor) and counts a jump.
/// </summary>
public class BouncingFloorElement : BaseFloorElement
{
	[SerializeField] protected float m_fBounceSpeed = 6.0f;

	protected BallControl m_scpBallControl;

	protected override void Start ()
	{
		base.Start();
		m_scpBallControl = GameObject.Find("Pfb_BallControl").GetComponent<BallControl>();
	}

	void OnCollisionEnter (Collision oCollision)
	{
		OnCollision(oCollision.gameObject);
	}

	/// <summary>The ball (obj) hit this element.</summary>
	protected virtual void OnCollision (GameObject obj)
	{
		Vector3 vVelocity = obj.rigidbody.velocity;
		vVelocity.y = m_fBounceSpeed * OptionController.ms_fBounceFactor;
		obj.rigidbody.velocity = vVelocity;
		Statistics.AddJump();
	}
}
