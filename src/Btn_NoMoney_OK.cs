/*
 * From the no-money tip, opens the money tab when a MainGUIManager exists.
 */
using UnityEngine;

public class Btn_NoMoney_OK : MonoBehaviour {

    void OnClick()
    {
        if(null!=MainGUIManager.instance)
            MainGUIManager.instance.OpenMoneyTab();
    }
}
