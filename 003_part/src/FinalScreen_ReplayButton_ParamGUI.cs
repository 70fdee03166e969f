/*
 * Unity component exposing OnMouseDown_GUI, a public method with empty body.
 */
using UnityEngine;

public class FinalScreen_ReplayButton_ParamGUI : MonoBehaviour
{
    public void OnMouseDown_GUI() {
    }
}
