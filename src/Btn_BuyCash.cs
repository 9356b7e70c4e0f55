/*
 * Shows a cash bundle's size and its gold cost on two child labels. On click, it asks StoreManager
 * to buy the bundle with gold and then redraws the money shop's money and item panels.
 */
using UnityEngine;

public class Btn_BuyCash : MonoBehaviour {

    /// <summary>
    /// Bundle size set in the Inspector. With 10 cash at a CashGoldPrice of 3, the price label
    /// reads 30.
    /// </summary>
    public int CashNum;
	// Use this for initialization
	void Start () {

        GameObject numGO_price = transform.FindChild("Label-Price").gameObject;
        UILabel numUILabel_price = numGO_price.GetComponent<UILabel>();
        numUILabel_price.text = "" + CashNum * StoreManager.instance.CashGoldPrice;

        GameObject numGO_num = transform.FindChild("Label-Num").gameObject;
        UILabel numUILabel_num = numGO_num.GetComponent<UILabel>();
        numUILabel_num.text = "" + CashNum;

	}

    void OnClick()
    {
        // The panels are refreshed after this call whether or not the purchase went through.
        StoreManager.instance.GoldBuyCash(CashNum);

        GUI_MoneyShop_Manager.instance.InitMoneyPanel();
        GUI_MoneyShop_Manager.instance.InitItemPanel();
    }
}
