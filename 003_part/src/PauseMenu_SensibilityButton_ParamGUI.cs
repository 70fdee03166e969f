/*
 * Unity component exposing two empty public handlers, OnMouseUp_GUI and OnMouseDrag_GUI.
 */
using UnityEngine;

public class PauseMenu_SensibilityButton_ParamGUI : MonoBehaviour
{
    public void OnMouseUp_GUI ()
    {
    }

    public void OnMouseDrag_GUI()
    {
    }
}
