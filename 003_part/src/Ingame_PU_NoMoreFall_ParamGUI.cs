/*
 * Unity component whose public OnMouseDown_GUI method has no statements inside.
 */
using UnityEngine;

public class Ingame_PU_NoMoreFall_ParamGUI : MonoBehaviour
{

    public void OnMouseDown_GUI()
    {
    }
}
