/*
 * Unity component exposing OnMouseDown_GUI; calling it changes no game state.
 */
using UnityEngine;

public class OptionMenu_ResetGameButton_ParamGUI : MonoBehaviour
{

    public void OnMouseDown_GUI()
    {
    }
}
