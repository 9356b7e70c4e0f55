/*
 * Closes the no-money tip when a MainGUIManager exists.
 */
using UnityEngine;

public class Btn_NoMoney_Cancel : MonoBehaviour {

    void OnClick()
    {
        if(null!=MainGUIManager.instance)
            MainGUIManager.instance.CloseNoMoneyTips();
    }
}
