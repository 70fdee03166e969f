/*
 * Unity component exposing an empty public OnMouseDown_GUI handler with no parameters.
 */
using UnityEngine;

public class FinalScreen_FacebookButton_ParamGUI : MonoBehaviour
{
    public void OnMouseDown_GUI()
    {
    }
}
