/*
 * Unity component with one public, empty OnMouseDown_GUI method and no fields.
 */
using UnityEngine;

public class FortuneWheel_BackButton_ParamGUI : MonoBehaviour
{

    public void OnMouseDown_GUI()
    {
    }
}
