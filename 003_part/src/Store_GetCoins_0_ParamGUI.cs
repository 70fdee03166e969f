using UnityEngine;

public class Store_GetCoins_0_ParamGUI : MonoBehaviour
{
    public void OnMouseDown_GUI()
    {
    }
}
