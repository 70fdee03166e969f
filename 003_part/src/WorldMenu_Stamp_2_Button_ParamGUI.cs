/*
 * Unity component with a public OnMouseUp_GUI method whose body is empty.
 */
using UnityEngine;

public class WorldMenu_Stamp_2_Button_ParamGUI : MonoBehaviour
{
    public void OnMouseUp_GUI() {
    }
}
