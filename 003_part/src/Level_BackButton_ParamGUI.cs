/*
 * Unity component with a public OnMouseUp_GUI method, not a mouse-down one, left empty.
 */
using UnityEngine;

public class Level_BackButton_ParamGUI : MonoBehaviour
{
    public void OnMouseUp_GUI()
    {
    }
}
