/*
 * Unity component exposing OnMouseDown_GUI, whose body contains no statements at all.
 */
using UnityEngine;

public class Ingame_DogBell_ParamGUI : MonoBehaviour
{
    public void OnMouseDown_GUI() {
    }
}
