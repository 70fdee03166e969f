/*
 * Unity component whose OnMouseDown_GUI method is public and has an empty body.
 */
using UnityEngine;

public class OptionMenu_PrivacyPolicyButton_ParamGUI : MonoBehaviour
{

    public void OnMouseDown_GUI()
    {
    }
}
