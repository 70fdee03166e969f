/*
 * Unity component exposing OnMouseDown_GUI, a parameterless method with no statements.
 */
using UnityEngine;

public class Pause_ReplayButton_ParamGUI : MonoBehaviour
{
    public void OnMouseDown_GUI() {
    }
}
