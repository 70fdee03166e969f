/*
 * Unity component exposing OnMouseDown_GUI; invoking it changes no state at all.
 */
using UnityEngine;

public class CreditsGUI_Logo_ParamGUI : MonoBehaviour
{
    public void OnMouseDown_GUI() {
    }
}
