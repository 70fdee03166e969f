using UnityEngine;

public class Store_GetCoins_1_ParamGUI : MonoBehaviour
{
    public void OnMouseDown_GUI() {
    }
}
