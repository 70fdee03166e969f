/*
 * Unity component whose public OnMouseUp_GUI method has an empty body.
 */
using UnityEngine;

public class Store_SS_SelectButton_ParamGUI : MonoBehaviour
{
    public void OnMouseUp_GUI()
    {
    }
}
