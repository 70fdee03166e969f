/*
 * Unity component exposing a public OnMouseDown_GUI handler that runs nothing.
 */
using UnityEngine;

public class PauseMenu_Tilt_Button_ParamGUI : MonoBehaviour
{
    public void OnMouseDown_GUI()
    {
    }
}
