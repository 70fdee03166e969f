/*
 * Unity component whose public OnMouseDown_GUI method runs no code when invoked.
 */
using UnityEngine;

public class Store_GetCoinsButton_ParamGUI : MonoBehaviour
{
    public void OnMouseDown_GUI()
    {
    }

}
