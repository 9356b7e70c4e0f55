/*
 * Button that sells a locked stage for cash. SetStageToSale stores the stage and shows its price,
 * and a click asks LevelsDataManager.CashBuyStage to buy that stage. The level screen's stage
 * list, levels and money panel are refreshed only when the purchase returns true.
 */
using UnityEngine;

public class Btn_StageCashBuy : MonoBehaviour {


    private int StageIndex;
    private int CashPrice;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

    /// <summary>
    /// Has to run before a click; otherwise StageIndex is still 0 and the click tries to buy stage
    /// 0.
    /// </summary>
    public void SetStageToSale(int theIndex,int theCashPrice)
    {
        StageIndex = theIndex;
        CashPrice = theCashPrice;

        GameObject numGO = transform.FindChild("Label").gameObject;
        UILabel numUILabel = numGO.GetComponent<UILabel>();
        numUILabel.text = CashPrice.ToString();
    }

    void OnClick()
    {
        if (Game_Common.LevelsDataManager.CashBuyStage(StageIndex))
        {

            // This is the stage list, then that stage's levels, then the money shown after
            // spending.
            GUI_Level_Manager.instance.ReFlashStageList(StageIndex);
            GUI_Level_Manager.instance.ReFlashLevels(StageIndex);
            GUI_Level_Manager.instance.InitMoneyPanel();
        }
    }
}
