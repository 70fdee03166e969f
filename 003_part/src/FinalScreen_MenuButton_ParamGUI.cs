/*
 * Unity component whose OnMouseDown_GUI method runs no statements when called.
 */
using UnityEngine;

public class FinalScreen_MenuButton_ParamGUI : MonoBehaviour
{
    public void OnMouseDown_GUI() {
    }
}
