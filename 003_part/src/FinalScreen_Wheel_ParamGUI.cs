/*
 * Unity component exposing OnMouseDown_GUI; the method body holds no code.
 */
using UnityEngine;

public class FinalScreen_Wheel_ParamGUI : MonoBehaviour
{
    public void OnMouseDown_GUI() {
    }
}
