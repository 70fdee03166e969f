/*
 * On OnMouseDown_GUI, stores 0 in
 * Actions_LevelInterface.instance.iStore_GetCoins_0_OnMouseDown_iCoinTire_par0.
 */
using UnityEngine;

public class Store_GetCoins_0_ParamGUI : MonoBehaviour
{
    public void OnMouseDown_GUI()
    {
        Actions_LevelInterface.instance.iStore_GetCoins_0_OnMouseDown_iCoinTire_par0 = 0;
    }
}
