/*
 * Shows a gold amount as "x N" and, on click, starts the "Gold" in-app purchase for it.
 */
using UnityEngine;

public class Btn_InGame_BuyGold : MonoBehaviour {

    public int GoldNum;

	// Use this for initialization
	void Start () {
        GameObject numGO_g = transform.FindChild("Label-gold").gameObject;
        UILabel numUILabel_g = numGO_g.GetComponent<UILabel>();
        numUILabel_g.text = "x " + GoldNum;
	}

    void OnClick()
    {
        IAPInOne.PurchaseProduct("Gold",GoldNum);

            // After the purchase call the in-game shop closes and the in-game IAP panel is shown
            // again.
            InGameUIManager.instance.SwitchInGameShopUI(false);
            InGameUIManager.instance.SwitchInGameIAPUI(true);
    }
}
