/*
 * On OnMouseDown_GUI, stores 1 in
 * Actions_LevelInterface.instance.iStore_GetCoins_1_OnMouseDown_iCoinTire_par0.
 */
using UnityEngine;

public class Store_GetCoins_1_ParamGUI : MonoBehaviour
{
    public void OnMouseDown_GUI() {
        Actions_LevelInterface.instance.iStore_GetCoins_1_OnMouseDown_iCoinTire_par0 = 1;
    }
}
