using UnityEngine;

public class Store_GetCoins_3_ParamGUI : MonoBehaviour
{
    public void OnMouseDown_GUI() {
    }
}
