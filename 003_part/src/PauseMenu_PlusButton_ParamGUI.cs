/*
 * Unity component with a parameterless public OnMouseDown_GUI method left empty.
 */
using UnityEngine;

public class PauseMenu_PlusButton_ParamGUI : MonoBehaviour
{

    public void OnMouseDown_GUI()
    {
    }

}
