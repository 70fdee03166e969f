/*
 * Unity component exposing an empty public OnMouseDown_GUI method without parameters.
 */
using UnityEngine;

public class MainMenu_AchievementButton_ParamGUI : MonoBehaviour
{

    public void OnMouseDown_GUI()
    {
    }
}
