/*
 * Unity component whose public OnMouseDown_GUI method has an empty body.
 */
using UnityEngine;

public class FreeCoins_OfferWall_ParamGUI : MonoBehaviour
{
    public void OnMouseDown_GUI() {
    }
}
