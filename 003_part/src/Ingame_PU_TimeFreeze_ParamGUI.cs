/*
 * Unity component with a public, parameterless OnMouseDown_GUI method that is empty.
 */
using UnityEngine;

public class Ingame_PU_TimeFreeze_ParamGUI : MonoBehaviour
{
    public void OnMouseDown_GUI() {
    }
}
