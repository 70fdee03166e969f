/*
 * Unity component exposing OnMouseDown_GUI, a method containing no statements.
 */
using UnityEngine;

public class Ingame_SavemeAdvice_Save_ParamGUI : MonoBehaviour
{
    public void OnMouseDown_GUI() {
    }
}
