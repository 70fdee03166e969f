/*
 * Unity component whose OnMouseDown_GUI method is public and holds no code.
 */
using UnityEngine;

public class Pause_CalibrateButton_ParamGUI : MonoBehaviour
{

    public void OnMouseDown_GUI()
    {
    }

}
