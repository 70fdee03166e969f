using UnityEngine;

/// <summary>
/// Root of the sGUI layer, on the object named SU_Objects.m_sGUIRoot. It holds the pointer press in
/// progress: the button the pointer went down on. A menu change forgets it, so a press begun on one
/// screen does not act on the next.
/// </summary>
public class sGUIRoot : MonoBehaviour
{
	#region VARIABLES
	private sGUIButton m_oPressedButton = null;
	#endregion

	#region PROPERTIES
	/// <summary>
	/// The button whose press is in progress; null when there is none or it was forgotten.
	/// </summary>
	public sGUIButton PressedButton
	{
		get { return m_oPressedButton; }
		set { m_oPressedButton = value; }
	}
	#endregion

	#region METHODS
	/// <summary>
	/// Forgets the press in progress: the button it began on fires no up or drag action for it.
	/// </summary>
	public void ResetForMenuChange()
	{
		m_oPressedButton = null;
	}
	#endregion
}
