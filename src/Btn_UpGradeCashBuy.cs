/*
 * A cash buy button for one upgrade: SetEquipToSale stores the save string and price and shows the
 * price on its label, and a click asks StoreManager to buy with cash.
 */
using UnityEngine;

public class Btn_UpGradeCashBuy : MonoBehaviour 
{
	private string UpGradeStr;
	private int CashPrice;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void SetEquipToSale(string theSaveStr, int theCashPrice)
	{
		UpGradeStr = theSaveStr;
		CashPrice = theCashPrice;
		
		transform.FindChild("Label").gameObject
			.GetComponent<UILabel>().text = CashPrice.ToString();
	}
	
	private void OnClick()
	{
		// Only a successful purchase refreshes the upgrade screen's locks, equipped marks and
		// money, then hides the price panel.
		if (StoreManager.instance.CashBuyUpgrade(UpGradeStr, CashPrice))
		{
			GUI_UpGrade_Manager.instance.ReFlashPartsUnLock();
			GUI_UpGrade_Manager.instance.ReFlashPartsApplied();
			GUI_UpGrade_Manager.instance.InitMoneyPanel();
			
			GUI_UpGrade_Manager.instance.UIPartPrice.gameObject.SetActive(false);
		}
	}
}
