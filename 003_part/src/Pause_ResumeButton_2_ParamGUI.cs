/*
 * Unity component whose public OnMouseDown_GUI handler changes no state when called.
 */
using UnityEngine;

public class Pause_ResumeButton_2_ParamGUI : MonoBehaviour
{
    public void OnMouseDown_GUI()
    {
    }
}
