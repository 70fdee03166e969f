/*
 * Unity component whose OnMouseDown_GUI handler holds no statements in its body.
 */
using UnityEngine;

public class MainMenu_FBLikeButton_ParamGUI : MonoBehaviour
{

    public void OnMouseDown_GUI()
    {
    }
}
