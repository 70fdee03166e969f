/*
 * On OnMouseDown_GUI, stores 3 in
 * Actions_LevelInterface.instance.iStore_GetCoins_3_OnMouseDown_iCoinTire_par0.
 */
using UnityEngine;

public class Store_GetCoins_3_ParamGUI : MonoBehaviour
{
    public void OnMouseDown_GUI() {
        Actions_LevelInterface.instance.iStore_GetCoins_3_OnMouseDown_iCoinTire_par0 = 3;
    }
}
