/*
 * Unity component exposing an OnMouseDown_GUI method that changes no state.
 */
using UnityEngine;

public class FreeCoins_BackButton_ParamGUI : MonoBehaviour
{

    public void OnMouseDown_GUI()
    {
    }
}
