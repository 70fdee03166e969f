using UnityEngine;

/// <summary>
/// A pressable sGUI element. The engine's mouse messages on its object are first passed to its own
/// object as OnMouseDown_GUI / OnMouseUp_GUI / OnMouseDrag_GUI (the *_ParamGUI hooks there), then the
/// configured action is sent: the method named for that event, on m_oTarget, with the argument chosen
/// by m_eParamType. An empty method name means the button does nothing on that event.
/// </summary>
public class sGUIButton : sBaseComponents
{
	#region ENUMS
	public enum eParamType
	{
		NONE,
		GAMEOBJECT,
		INT,
	}
	#endregion

	#region VARIABLES
	/// <summary>The object that receives the action (e.g. the one carrying Actions_LevelInterface).</summary>
	public GameObject m_oTarget = null;
	/// <summary>Method sent when the pointer goes down on the button.</summary>
	public string m_sOnMouseDownMethod = string.Empty;
	/// <summary>Method sent when the pointer is released, if the press is still in progress.</summary>
	public string m_sOnMouseUpMethod = string.Empty;
	/// <summary>Method sent each frame the pointer drags, if the press is still in progress.</summary>
	public string m_sOnMouseDragMethod = string.Empty;
	/// <summary>Which argument the action carries.</summary>
	public eParamType m_eParamType = eParamType.NONE;
	/// <summary>The argument when m_eParamType is GAMEOBJECT.</summary>
	public GameObject m_oParamObject = null;
	/// <summary>The argument when m_eParamType is INT.</summary>
	public int m_iParam = 0;
	#endregion

	#region MEMBERS - MOUSE
	/// <summary>
	/// A press begins here; it is the press in progress until released or forgotten by
	/// sGUIRoot.ResetForMenuChange.
	/// </summary>
	void OnMouseDown()
	{
		sRoot.PressedButton = this;
		gameObject.SendMessage("OnMouseDown_GUI", SendMessageOptions.DontRequireReceiver);
		SendAction(m_sOnMouseDownMethod);
	}

	void OnMouseUp()
	{
		if (sRoot.PressedButton != this)
			return;
		sRoot.PressedButton = null;
		gameObject.SendMessage("OnMouseUp_GUI", SendMessageOptions.DontRequireReceiver);
		SendAction(m_sOnMouseUpMethod);
	}

	void OnMouseDrag()
	{
		if (sRoot.PressedButton != this)
			return;
		gameObject.SendMessage("OnMouseDrag_GUI", SendMessageOptions.DontRequireReceiver);
		SendAction(m_sOnMouseDragMethod);
	}
	#endregion

	#region METHODS - PRIVATES
	private void SendAction(string sMethod)
	{
		if (string.IsNullOrEmpty(sMethod))
			return;

		switch (m_eParamType)
		{
		case eParamType.GAMEOBJECT:
			m_oTarget.SendMessage(sMethod, m_oParamObject);
			break;
		case eParamType.INT:
			m_oTarget.SendMessage(sMethod, m_iParam);
			break;
		default:
			m_oTarget.SendMessage(sMethod);
			break;
		}
	}
	#endregion
}
