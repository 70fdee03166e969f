/*
 * Unity component exposing a parameterless OnMouseDown_GUI method with empty body.
 */
using UnityEngine;

public class FreeCoins_TwitterButton_ParamGUI : MonoBehaviour
{
    public void OnMouseDown_GUI()
    {
    }
}
