/*
 * Unity component whose OnMouseUp_GUI handler contains no statements at all.
 */
using UnityEngine;

public class WorldMenu_Stamp_3_Button_ParamGUI : MonoBehaviour
{
    public void OnMouseUp_GUI() {
    }
}
