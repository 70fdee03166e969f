/*
 * Unity component with a public OnMouseDown_GUI handler that runs nothing.
 */
using UnityEngine;

public class OptionMenu_CreditsButton_ParamGUI : MonoBehaviour
{

    public void OnMouseDown_GUI()
    {
    }
}
