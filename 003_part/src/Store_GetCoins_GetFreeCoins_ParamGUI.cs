/*
 * Unity component with a public OnMouseDown_GUI method whose body is empty.
 */
using UnityEngine;

public class Store_GetCoins_GetFreeCoins_ParamGUI : MonoBehaviour
{
    public void OnMouseDown_GUI() {
    }
}
