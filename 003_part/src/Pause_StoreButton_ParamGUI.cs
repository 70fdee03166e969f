/*
 * Unity component with one public OnMouseDown_GUI method whose body is empty.
 */
using UnityEngine;

public class Pause_StoreButton_ParamGUI : MonoBehaviour
{
    public void OnMouseDown_GUI() {
    }
}
