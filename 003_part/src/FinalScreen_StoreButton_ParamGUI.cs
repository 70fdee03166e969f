/*
 * Unity component whose public OnMouseDown_GUI handler contains no statements.
 */
using UnityEngine;

public class FinalScreen_StoreButton_ParamGUI : MonoBehaviour
{
    public void OnMouseDown_GUI() {
    }
}
