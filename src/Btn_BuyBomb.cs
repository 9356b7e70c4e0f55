/*
 * Shows a bomb bundle's size and its gold cost on two child labels. On click, it asks StoreManager
 * to buy the bundle with gold and then redraws the money shop's money and item panels.
 */
using UnityEngine;

public class Btn_BuyBomb : MonoBehaviour {

    /// <summary>
    /// Bundle size set in the Inspector. With 5 bombs and a BombGoldPrice of 20, the price label
    /// reads 100.
    /// </summary>
    public int BombNum;
	// Use this for initialization
	void Start () {
        GameObject numGO_price = transform.FindChild("Label-Price").gameObject;
        UILabel numUILabel_price = numGO_price.GetComponent<UILabel>();
        numUILabel_price.text = "" + BombNum * StoreManager.instance.BombGoldPrice;

        GameObject numGO_num = transform.FindChild("Label-Num").gameObject;
        UILabel numUILabel_num = numGO_num.GetComponent<UILabel>();
        numUILabel_num.text = "" + BombNum;
	}

    void OnClick()
    {
        // The shop panels are redrawn below whatever this call does, so both labels reflect the
        // new stock.
        StoreManager.instance.GoldBuyBomb(BombNum);  

        GUI_MoneyShop_Manager.instance.InitMoneyPanel();
        GUI_MoneyShop_Manager.instance.InitItemPanel();
    }
}
