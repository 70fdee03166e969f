/*
 * Unity component exposing a public OnMouseUp_GUI method that contains no statements.
 */
using UnityEngine;

public class Store_GetMoreCoinsButton_ParamGUI : MonoBehaviour
{
    public void OnMouseUp_GUI() {
    }
}
