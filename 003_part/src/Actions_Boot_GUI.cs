/*
 * Gives lazy access to one Actions_Boot_GUI component, reusing one found in the scene or adding it
 * to a new GameObject, and clears that cached reference on quit.
 */
using UnityEngine;

public class Actions_Boot_GUI : MonoBehaviour
{
	private static Actions_Boot_GUI s_Instance = null;

	public static Actions_Boot_GUI instance
	{
		get
		{
			if (s_Instance == null)
			{
				s_Instance = FindObjectOfType(typeof(Actions_Boot_GUI)) as Actions_Boot_GUI;
			}
			if (s_Instance == null)
			{
				GameObject holder = new GameObject("Actions_Boot_GUI");
				s_Instance = holder.AddComponent(typeof(Actions_Boot_GUI)) as Actions_Boot_GUI;
			}
			return s_Instance;
		}
	}

	void OnApplicationQuit()
	{
		s_Instance = null;
	}
}
