/*
 * Unity component exposing a parameterless OnMouseDown_GUI method with no statements.
 */
using UnityEngine;

public class OptionMenu_BackButton_ParamGUI : MonoBehaviour
{

    public void OnMouseDown_GUI()
    {
    }
}
