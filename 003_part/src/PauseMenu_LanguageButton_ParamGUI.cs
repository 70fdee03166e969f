/*
 * Unity component with a public OnMouseDown_GUI method containing no statements.
 */
using UnityEngine;

public class PauseMenu_LanguageButton_ParamGUI : MonoBehaviour
{

    public void OnMouseDown_GUI()
    {
    }

}
