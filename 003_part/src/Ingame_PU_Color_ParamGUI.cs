/*
 * Unity component declaring an empty public constructor and an empty OnMouseDown_GUI.
 */
using UnityEngine;

public class Ingame_PU_Color_ParamGUI : MonoBehaviour
{
    public Ingame_PU_Color_ParamGUI()
    {
    }

    public void OnMouseDown_GUI()
    {
    }
}
