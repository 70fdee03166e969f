/*
 * On OnMouseDown_GUI, stores 2 in
 * Actions_LevelInterface.instance.iStore_GetCoins_2_OnMouseDown_iCoinTire_par0.
 */
using UnityEngine;

public class Store_GetCoins_2_ParamGUI : MonoBehaviour
{
    public void OnMouseDown_GUI() {
        Actions_LevelInterface.instance.iStore_GetCoins_2_OnMouseDown_iCoinTire_par0 = 2;
    }
}
