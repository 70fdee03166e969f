/*
 * Unity component with a public OnMouseDown_GUI method whose body is empty.
 */
using UnityEngine;

public class Ingame_PauseButton_ParamGUI : MonoBehaviour
{
    public void OnMouseDown_GUI()
    {
    }
}
