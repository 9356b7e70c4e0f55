/*
 * One in-game shop button script whose Inspector-chosen type picks the click action.
 */
using UnityEngine;

public class Btn_InGame_Buy_Buttons : MonoBehaviour {

    /// <summary>
    /// Unity stores the chosen value as its number, so renumbering changes what existing buttons
    /// do.
    /// </summary>
    public enum EInGameBuyButtonType{
        EIGBBT_Later=0,
        EIGBBT_RemoveAd=1
    }

    public EInGameBuyButtonType ButtonType;

    void OnClick()
    {
        switch (ButtonType)
        {
            // "Later" leaves the gold shop and goes back to the IAP offer panel rather than to the
            // game.
            case EInGameBuyButtonType.EIGBBT_Later :
                {
                    InGameUIManager.instance.SwitchInGameShopUI(false);

                    InGameUIManager.instance.SwitchInGameIAPUI(true);
                    break;
                }
            case EInGameBuyButtonType.EIGBBT_RemoveAd:
                {
                    // The amount 0 is passed because the remove-ads product has no quantity.
                    IAPInOne.PurchaseProduct("RemoveAd", 0);
                    AnalysisInOne.LogEvent("RemoveAd Btn Click", new AnalysisInOne.Parameter("Page", "InGame Shop"));
                    break;
                }
        }
    }
}
