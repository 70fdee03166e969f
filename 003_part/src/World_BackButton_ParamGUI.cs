/*
 * Unity component exposing a public OnMouseDown_GUI method with an empty body.
 */
using UnityEngine;

public class World_BackButton_ParamGUI : MonoBehaviour
{

    public void OnMouseDown_GUI()
    {
    }
}
