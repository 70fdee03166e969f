/*
 * Unity component with a public OnMouseDown_GUI method that is empty.
 */
using UnityEngine;

public class FinalScreen_TwitterButton_ParamGUI : MonoBehaviour
{
    public void OnMouseDown_GUI()
    {
    }
}
