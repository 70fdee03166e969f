using UnityEngine;

public class Store_GetCoins_2_ParamGUI : MonoBehaviour
{
    public void OnMouseDown_GUI() {
    }
}
