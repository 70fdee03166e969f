/*
 * Unity component whose public OnMouseUp_GUI handler changes no state when called.
 */
using UnityEngine;

public class Store_PowerUp_Consumable_ParamGUI : MonoBehaviour
{
    public void OnMouseUp_GUI() {
    }
}
