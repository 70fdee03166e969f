using UnityEngine;

/// <summary>
/// Names of the scene objects the code finds with GameObject.Find.
/// </summary>
public static class SU_Objects
{
	#region CONSTANTS
	public const string m_sGUIRoot		= "SGUI_Root";
	public const string m_sWorldMenu	= "WorldMenu";
	public const string m_sPauseGUI		= "PauseGUI";
	public const string m_sVideoTexture	= "VideoTexture";
	public const string m_sMainMenuGUI	= "MainMenuGUI";
	#endregion
}
