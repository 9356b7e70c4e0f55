/*
 * One button script for the in-game IAP panel; the type chosen in the Inspector decides the click
 * action.
 */
using UnityEngine;

public class Btn_InGame_IAP_Buttons : MonoBehaviour {
	
	public enum EInGameIAPButtonType{
        /// <summary>
        /// The Null type makes the click do nothing, which also covers unset components.
        /// </summary>
        EIGIAPBT_Null=0,
        EIGIAPBT_RemoveAd=1,
        EIGIAPBT_Later=2
    }

    public EInGameIAPButtonType ButtonType;

    void OnClick()
    {
        switch (ButtonType)
        {
            case EInGameIAPButtonType.EIGIAPBT_Null :
                {
                    break;
                }
            // Starts the remove-ads purchase and logs the click as a full-version request from the
            // IAP page.
            case EInGameIAPButtonType.EIGIAPBT_RemoveAd:
                {
                    IAPInOne.PurchaseProduct("RemoveAd", 0);

                    AnalysisInOne.LogEvent("Buy Full version Click", new AnalysisInOne.Parameter("Page", "InGame IAP"));
                    break;
                }
            // Only hides the IAP panel, so play resumes without opening the shop.
            case EInGameIAPButtonType.EIGIAPBT_Later :
                {
                    InGameUIManager.instance.SwitchInGameIAPUI(false);
            
                    break;
                }
        }
    }
}
