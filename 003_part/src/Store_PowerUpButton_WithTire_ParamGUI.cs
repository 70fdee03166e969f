/*
 * Unity component with a public OnMouseUp_GUI method that runs nothing.
 */
using UnityEngine;

public class Store_PowerUpButton_WithTire_ParamGUI : MonoBehaviour
{
    public void OnMouseUp_GUI() {
    }
}
