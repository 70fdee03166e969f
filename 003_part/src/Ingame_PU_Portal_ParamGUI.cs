/*
 * Unity component exposing an OnMouseDown_GUI method whose body is empty.
 */
using UnityEngine;

public class Ingame_PU_Portal_ParamGUI : MonoBehaviour
{

    public void OnMouseDown_GUI()
    {
    }
}
