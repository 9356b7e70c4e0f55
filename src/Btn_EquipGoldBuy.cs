/*
 * Gold purchase button for one weapon: SetEquipToSale stores the weapon's save key and gold price
 * and shows the price, and a click attempts the purchase through StoreManager.
 */
using UnityEngine;

public class Btn_EquipGoldBuy : MonoBehaviour {
	string WeaponStr;
	int GoldPrice;
		
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	public void SetEquipToSale(string theSaveStr, int theGoldPrice)
	{
		this.WeaponStr = theSaveStr;
		this.GoldPrice = theGoldPrice;
		
		this.transform.FindChild("Label").gameObject.GetComponent<UILabel>().text = this.GoldPrice.ToString();
	}
	
	void OnClick()
	{		
		// Only a successful purchase saves the guns in use and refreshes unlock states, the
		// equipped icon, money and the ammo price panel for the bought weapon.
		if(StoreManager.instance.GoldBuyWeapon(this.WeaponStr,GoldPrice))
		{
			WeaponInfo tWI = StoreManager.instance.GetWIBySaveStr(WeaponStr);
			
			PlayerEquipManager.instance.SaveGunUse();
			
			GUI_GunShop_Manager.instance.ReFlashGunsUnLock();
			GUI_GunShop_Manager.instance.SetGunEquipedIcon(tWI);
			GUI_GunShop_Manager.instance.InitMoneyPanel();
		
			GUI_GunShop_Manager.instance.SetGunBulletPricePanel(tWI);
		}
		
		// The analytics event is logged on every click, whether or not the purchase succeeded.
		AnalysisInOne.LogEvent("Gun Gold Buy Btn Click", 
		new AnalysisInOne.Parameter("Product", this.WeaponStr),
		new AnalysisInOne.Parameter("Page", "Tabs_GunShop")
		);
	}
	
}
