/*
 * On OnMouseDown_GUI, stores 4 in
 * Actions_LevelInterface.instance.iStore_GetCoins_4_OnMouseDown_iCoinTire_par0.
 */
using UnityEngine;

public class Store_GetCoins_4_ParamGUI : MonoBehaviour
{
    public void OnMouseDown_GUI() {
        Actions_LevelInterface.instance.iStore_GetCoins_4_OnMouseDown_iCoinTire_par0 = 4;
    }
}
