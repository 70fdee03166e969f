using UnityEngine;

/// <summary>
/// Applies a one-time offset at start.
/// </summary>
public class Positioner : MonoBehaviour 
{
	public Vector3 m_vPosition;
	
	public bool m_bLocal = true;
	
	
	void Start ()
	{
		// The local offset is in the parent's space, the other in world space; each is added once.
		if(m_bLocal && transform.parent != null)
			transform.localPosition = transform.localPosition + m_vPosition;
		else
			transform.position += m_vPosition;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
