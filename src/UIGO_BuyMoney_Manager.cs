/*
 * Drives a purchase panel with two rows of buttons: one row converts gold into cash through the
 * store manager, the other starts an in-app purchase of gold. Each button carries its quantity as
 * the first string of its UIGO_Param, which is parsed when the labels are filled in at Start and
 * again on every click. The close button asks the main GUI manager to hide the panel.
 */
using UnityEngine;
using System;

public class UIGO_BuyMoney_Manager : MonoBehaviour {
    public UIButton UIBtn_Close;
    public UIButton[] UIBtn_BuyCashArray;
    public UIButton[] UIBtn_BuyGoldArray;

    void Start () {
		Init();
	}
	void Init () {
        for (int i = 0; i < UIBtn_BuyCashArray.Length; i++) {
            UIEventListener.Get(UIBtn_BuyCashArray[i].gameObject).onClick = BuyCashBtnOnClick;
        }
        for (int i = 0; i < UIBtn_BuyGoldArray.Length; i++) {
            UIEventListener.Get(UIBtn_BuyGoldArray[i].gameObject).onClick = BuyGoldBtnOnClick;
        }

        UIEventListener.Get(UIBtn_Close.gameObject).onClick = CloseBtnOnClick;

        SetPanel();
	}
	void SetPanel () {
        SetMoneyBtn();
	}
    void SetMoneyBtn() {
        for (int i = 0; i < UIBtn_BuyCashArray.Length; i++) {
            // int.Parse throws on a non-integer parameter, which stops label setup for the
            // remaining buttons. The price shown is quantity times the store's cash-gold price,
            // e.g. 10 cash at a rate of 5 shows 50, with a gold currency icon.
            int aNum = int.Parse(UIBtn_BuyCashArray[i].GetComponent<UIGO_Param>().ParamArray[0]);

            UIBtn_BuyCashArray[i].transform.Find("Sprite_Image").GetComponent<UISprite>().spriteName = "cash";
            UIBtn_BuyCashArray[i].transform.Find("Label_Num").GetComponent<UILabel>().text = "x " + aNum;
            UIBtn_BuyCashArray[i].transform.Find("Label_Price").GetComponent<UILabel>().text = (aNum * StoreManager.instance.CashGoldPrice).ToString();
            UIBtn_BuyCashArray[i].transform.Find("Sprite_MoneyType").GetComponent<UISprite>().spriteName = "gold";
        }
        for (int i = 0; i < UIBtn_BuyGoldArray.Length; i++) {
            int aNum = int.Parse(UIBtn_BuyGoldArray[i].GetComponent<UIGO_Param>().ParamArray[0]);

            UIBtn_BuyGoldArray[i].transform.Find("Sprite_Image").GetComponent<UISprite>().spriteName = "gold";
            UIBtn_BuyGoldArray[i].transform.Find("Label_Num").GetComponent<UILabel>().text = "x " + aNum;
            // Gold buttons show no price and no currency icon; both children are hidden.
            UIBtn_BuyGoldArray[i].transform.Find("Label_Price").gameObject.SetActive(false);
            UIBtn_BuyGoldArray[i].transform.Find("Sprite_MoneyType").gameObject.SetActive(false);
        }
    }
    void CloseBtnOnClick(GameObject theGO) {
        UIGO_MainGUIManager.instance.SetBuyMoneyPanel(false);
    }
    void BuyCashBtnOnClick(GameObject theGO) {
        int aNum = int.Parse(theGO.GetComponent<UIGO_Param>().ParamArray[0]);
        StoreManager.instance.GoldBuyCash(aNum);
    }
    void BuyGoldBtnOnClick(GameObject theGO) {
        int aNum = int.Parse(theGO.GetComponent<UIGO_Param>().ParamArray[0]);

        // The purchase is requested by product name and quantity, and the analytics event is
        // logged after the request call whatever its outcome.
        IAPInOne.PurchaseProduct("Gold", aNum);

        AnalysisInOne.LogEvent("GoldBuy Btn Click", new AnalysisInOne.Parameter("Product", "Gold_"+aNum.ToString()), new AnalysisInOne.Parameter("Page", "Tabs_Shop"));
    }
}
