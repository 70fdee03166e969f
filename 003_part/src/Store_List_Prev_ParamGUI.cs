/*
 * Unity component exposing OnMouseDown_GUI, whose body contains no statements.
 */
using UnityEngine;

public class Store_List_Prev_ParamGUI : MonoBehaviour
{
    public void OnMouseDown_GUI()
    {
    }
}
