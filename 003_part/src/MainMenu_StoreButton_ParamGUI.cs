/*
 * Unity component with one public OnMouseDown_GUI method containing no code.
 */
using UnityEngine;

public class MainMenu_StoreButton_ParamGUI : MonoBehaviour
{

    public void OnMouseDown_GUI()
    {
    }

}
