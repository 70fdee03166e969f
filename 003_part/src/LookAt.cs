/*
 * Turns its object every frame to face the main camera's position.
 */
using UnityEngine;

public class LookAt : MonoBehaviour 
{
#region FUNCTIONS
	void Start () 
	{
	
	}
	
	void Update () 
	{
		this.transform.LookAt(Camera.mainCamera.transform.position);
	}
#endregion
}
