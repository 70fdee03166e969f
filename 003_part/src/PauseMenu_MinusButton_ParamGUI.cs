/*
 * Unity component whose public OnMouseDown_GUI handler has an empty body.
 */
using UnityEngine;

public class PauseMenu_MinusButton_ParamGUI : MonoBehaviour
{

    public void OnMouseDown_GUI()
    {
    }

}
