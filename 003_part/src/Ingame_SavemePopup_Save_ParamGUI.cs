/*
 * Unity component whose public OnMouseDown_GUI method runs no code.
 */
using UnityEngine;

public class Ingame_SavemePopup_Save_ParamGUI : MonoBehaviour
{

    public void OnMouseDown_GUI()
    {
    }
}
