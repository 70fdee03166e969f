/*
 * Unity component whose OnMouseDown_GUI method is public and has no statements.
 */
using UnityEngine;

public class FortuneWheel_BuyNewSpin_ParamGUI : MonoBehaviour
{

    public void OnMouseDown_GUI()
    {
    }
}
