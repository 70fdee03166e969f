/*
 * Unity component exposing a parameterless OnMouseUp_GUI handler with no code.
 */
using UnityEngine;

public class WorldMenu_Stamp_1_Button_ParamGUI : MonoBehaviour
{
    public void OnMouseUp_GUI() {
    }
}
