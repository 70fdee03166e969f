/*
 * Unity component whose OnMouseDown_GUI handler runs nothing when it is invoked.
 */
using UnityEngine;

public class FreeCoins_YouTubeButton_ParamGUI : MonoBehaviour
{
    public void OnMouseDown_GUI() {
    }
}
