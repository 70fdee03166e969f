/*
 * Unity component with an OnMouseDown_GUI method whose body is empty.
 */
using UnityEngine;

public class PauseMenu_Tap_Button_ParamGUI : MonoBehaviour
{
    public void OnMouseDown_GUI()
    {
    }
}
