/*
 * Unity component with a public OnMouseDown_GUI method that holds no code.
 */
using UnityEngine;

public class GiftGUI_SelectionButton_ParamGUI : MonoBehaviour
{
    public void OnMouseDown_GUI() {
    }
}
