/*
 * Unity component exposing OnMouseDown_GUI, whose body is empty when it is called.
 */
using UnityEngine;

public class MainMenu_PlayButton_ParamGUI : MonoBehaviour
{

    public void OnMouseDown_GUI()
    {
    }
}
