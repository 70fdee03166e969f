/*
 * Unity component with a public OnMouseDown_GUI method that changes no state.
 */
using UnityEngine;

public class MainMenu_OptionsButton_ParamGUI : MonoBehaviour
{

    public void OnMouseDown_GUI()
    {
    }
}
