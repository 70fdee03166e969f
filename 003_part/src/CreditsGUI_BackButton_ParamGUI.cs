/*
 * Unity component with a public OnMouseDown_GUI method whose body is empty.
 */
using UnityEngine;

public class CreditsGUI_BackButton_ParamGUI : MonoBehaviour
{
    public void OnMouseDown_GUI () {
    }
}
