/*
 * Unity component exposing an OnMouseDown_GUI method containing no statements.
 */
using UnityEngine;

public class Store_BackButton_ParamGUI : MonoBehaviour
{
    public void OnMouseDown_GUI ()
    {
    }
}
