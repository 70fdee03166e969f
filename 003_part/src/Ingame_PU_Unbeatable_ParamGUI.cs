/*
 * Unity component whose OnMouseDown_GUI handler changes no state when called.
 */
using UnityEngine;

public class Ingame_PU_Unbeatable_ParamGUI : MonoBehaviour
{

    public void OnMouseDown_GUI()
    {
    }
}
