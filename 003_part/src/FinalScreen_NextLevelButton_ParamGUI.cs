/*
 * Unity component with an empty, parameterless public OnMouseDown_GUI method.
 */
using UnityEngine;

public class FinalScreen_NextLevelButton_ParamGUI : MonoBehaviour
{
    public void OnMouseDown_GUI() {
    }
}
