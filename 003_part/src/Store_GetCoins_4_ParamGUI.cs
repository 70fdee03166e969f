using UnityEngine;

public class Store_GetCoins_4_ParamGUI : MonoBehaviour
{
    public void OnMouseDown_GUI() {
    }
}
