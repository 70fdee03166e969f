/*
 * Unity component exposing an OnMouseDown_GUI method whose body is empty.
 */
using UnityEngine;

public class Store_RestoreButton_2_ParamGUI : MonoBehaviour
{
    public void OnMouseDown_GUI() {
    }
}
