/*
 * The gold counterpart of the cash buy button: SetEquipToSale must run first to set the save
 * string and price that a click passes to StoreManager.GoldBuyUpgrade.
 */
using UnityEngine;

public class Btn_UpGradeGoldBuy : MonoBehaviour
{
	private string UpGradeStr;
	private int GoldPrice;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void SetEquipToSale(string theSaveStr, int theGoldPrice)
	{
		UpGradeStr = theSaveStr;
		GoldPrice = theGoldPrice;
	
		transform.FindChild("Label").gameObject
			.GetComponent<UILabel>().text = GoldPrice.ToString();
	}
	
	private void OnClick()
	{
		if (StoreManager.instance.GoldBuyUpgrade(UpGradeStr, GoldPrice))
		{
			GUI_UpGrade_Manager.instance.ReFlashPartsUnLock();
			GUI_UpGrade_Manager.instance.ReFlashPartsApplied();
			GUI_UpGrade_Manager.instance.InitMoneyPanel();
			
			GUI_UpGrade_Manager.instance.UIPartPrice.gameObject.SetActive(false);
			
			// Beyond the refreshes the cash button does, a gold purchase rebuilds the gun detail
			// from the weapon info found by the equipped weapon's name.
			GUI_UpGrade_Manager.instance.SetGunBasicDetail
			(
				StoreManager.instance.GetWIBySaveStr
				(
					PlayerEquipManager.instance.GetEquipedWeaponName()
				)
			);
			GUI_UpGrade_Manager.instance.ReFlashGunDetail();
		}
	}
	
}
