/*
 * Starts the remove-ads purchase and logs it as a full-version click from the start page.
 */
using UnityEngine;

public class Btn_RemoveAD : MonoBehaviour {

    void OnClick()
    {
        IAPInOne.PurchaseProduct("RemoveAd", 0);
        AnalysisInOne.LogEvent("GoldBuy Btn Click",  new AnalysisInOne.Parameter("Product","Buy Full version"), new AnalysisInOne.Parameter("Page","start"));
    }
}
