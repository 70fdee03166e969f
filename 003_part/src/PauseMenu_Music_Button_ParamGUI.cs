/*
 * Unity component exposing an OnMouseDown_GUI method that holds no code.
 */
using UnityEngine;

public class PauseMenu_Music_Button_ParamGUI : MonoBehaviour
{

    public void OnMouseDown_GUI()
    {
    }
}
