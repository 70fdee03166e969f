/*
 * Unity component with a public OnMouseDown_GUI method that holds no code.
 */
using UnityEngine;

public class Store_List_Next_ParamGUI : MonoBehaviour
{
    public void OnMouseDown_GUI()
    {
    }
}
