/*
 * Shows a heal bundle's size and gold price on child labels, and on click buys it through
 * StoreManager.GoldBuyHeal. It then redraws the shop's money and item panels.
 */
using UnityEngine;

public class Btn_BuyHeal : MonoBehaviour {

    /// <summary>
    /// Bundle size from the Inspector. With 3 heals at a HealGoldPrice of 50, the price reads 150.
    /// </summary>
    public int HealNum;
	// Use this for initialization
	void Start () {
        GameObject price  =transform.FindChild("Label-Price").gameObject;
        UILabel numUILabel_price = price.GetComponent<UILabel>();
        numUILabel_price.text = "" + (HealNum * StoreManager.instance.HealGoldPrice);

        GameObject numGO_num = transform.FindChild("Label-Num").gameObject;
        UILabel numUILabel_num = numGO_num.GetComponent<UILabel>();
        numUILabel_num.text = "" + HealNum;

	}

    void OnClick()
    {
        StoreManager.instance.GoldBuyHeal(HealNum);  

        GUI_MoneyShop_Manager.instance.InitMoneyPanel();
        GUI_MoneyShop_Manager.instance.InitItemPanel();

    
    }
}
