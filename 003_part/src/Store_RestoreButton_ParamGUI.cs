/*
 * Unity component with a public OnMouseDown_GUI method containing no statements.
 */
using UnityEngine;

public class Store_RestoreButton_ParamGUI : MonoBehaviour
{
    public void OnMouseDown_GUI() {
    }
}
