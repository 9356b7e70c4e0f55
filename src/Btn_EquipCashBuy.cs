/*
 * A button that buys one weapon with cash. SetEquipToSale stores the weapon and its price and
 * shows the price. A click refreshes the gun shop panels only if StoreManager reports that the
 * purchase succeeded.
 */
using UnityEngine;

public class Btn_EquipCashBuy : MonoBehaviour 
{
	private string WeaponStr;
	private int CashPrice;
		
	void Start () {
	
	}
	
	void Update () {
	
	}
	
	/// <summary>
	/// Call this before any click, because OnClick buys with the save string and price stored here.
	/// </summary>
	public void SetEquipToSale(string theSaveStr, int theCashPrice)
	{
		WeaponStr = theSaveStr;
		CashPrice = theCashPrice;
		
		transform.FindChild("Label").gameObject.GetComponent<UILabel>().text = CashPrice.ToString();
	}
	
	void OnClick()
	{
		if (StoreManager.instance.CashBuyWeapon (WeaponStr, CashPrice)) {
				PlayerEquipManager.instance.SaveGunUse ();
				GUI_GunShop_Manager.instance.ReFlashGunsUnLock ();
				
				WeaponInfo CurWeaponInfoJS = StoreManager.instance.GetWIBySaveStr (WeaponStr);
				GUI_GunShop_Manager.instance.SetGunEquipedIcon (CurWeaponInfoJS);
				GUI_GunShop_Manager.instance.InitMoneyPanel ();
				GUI_GunShop_Manager.instance.SetGunBulletPricePanel (CurWeaponInfoJS);
		}
	}
	
}
