/*
 * Shows a gold bundle size and starts an in-app purchase of product "Gold" for that amount. It
 * then refreshes the money shop panels and logs a click event naming the bundle.
 */
using UnityEngine;

public class Btn_BuyGold : MonoBehaviour {

    public int GoldNum;
	// Use this for initialization
	void Start () {
        GameObject numGO = transform.FindChild("Label-Num").gameObject;
        UILabel numUILabel = numGO.GetComponent<UILabel>();
        numUILabel.text = "" + GoldNum;
	}

    void OnClick()
    {
        // The amount is passed along with the product id, so one "Gold" product covers every
        // bundle size.
        IAPInOne.PurchaseProduct("Gold", GoldNum);

        GUI_MoneyShop_Manager.instance.InitMoneyPanel();
        GUI_MoneyShop_Manager.instance.InitItemPanel();
        
        // With a GoldNum of 500, this logs Product "Gold_500" on Page "Tabs_Shop".
        AnalysisInOne.LogEvent("GoldBuy Btn Click", new AnalysisInOne.Parameter("Product", "Gold_" + GoldNum.ToString()), new AnalysisInOne.Parameter("Page", "Tabs_Shop"));
    }
}
