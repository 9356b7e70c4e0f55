/*
 * Buy button on the in-game IAP panel. InGameUIManager sets its price label when the panel opens;
 * a click closes the panel and opens the gold shop if the good can't be bought.
 */
using UnityEngine;

public class Btn_InGame_IAP_BuyGood : MonoBehaviour {
	
    /// <summary>
    /// Stored only for the label text; the purchase itself is handled by InGameIAPGoodManager.
    /// </summary>
    private int GoodPrice;

    public void SetGoodToSale(int theGoldPrice)
    {
        GoodPrice =  theGoldPrice;

        GameObject LabelGO = transform.FindChild("Label").gameObject;
        UILabel LabelUILabel = LabelGO.GetComponent<UILabel>();
        LabelUILabel.text = GoodPrice.ToString();
    }

    void OnClick()
    {

            InGameUIManager.instance.SwitchInGameIAPUI(false);

            // A false result from Buy sends the player to the gold shop to get more.
            if (!InGameIAPGoodManager.instance.Buy())
            {
                InGameUIManager.instance.SwitchInGameShopUI(true);
            }

    }
}
