/*
 * Unity component whose public OnMouseDown_GUI method contains no statements.
 */
using UnityEngine;

public class PauseMenu_Sound_Button_ParamGUI : MonoBehaviour
{
    public void OnMouseDown_GUI()
    {
    }
}
