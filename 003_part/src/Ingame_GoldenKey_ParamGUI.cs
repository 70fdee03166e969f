/*
 * Unity component with an empty public OnMouseDown_GUI method and no fields.
 */
using UnityEngine;

public class Ingame_GoldenKey_ParamGUI : MonoBehaviour
{
    public void OnMouseDown_GUI() {
    }
}
