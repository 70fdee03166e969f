/*
 * Unity component with a public OnMouseUp_GUI method whose body is empty.
 */
using UnityEngine;

public class Box_9_ParamGUI : MonoBehaviour
{

    public void OnMouseUp_GUI()
    {
    }
}
