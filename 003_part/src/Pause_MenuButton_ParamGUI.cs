/*
 * Unity component with a public OnMouseDown_GUI method that has an empty body.
 */
using UnityEngine;

public class Pause_MenuButton_ParamGUI : MonoBehaviour
{
    public void OnMouseDown_GUI()
    {
    }
}
