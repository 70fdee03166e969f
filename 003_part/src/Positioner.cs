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
		// Both branches add the same world-space offset once.
		if(m_bLocal && transform.parent != null)
			transform.position = transform.position + m_vPosition;
		else
			transform.position += m_vPosition;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
