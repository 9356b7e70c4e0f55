/*
 * Cash ammo-purchase button: SetBulletToSale must run first to store the gun key and price and
 * show the price on the child Label, which a click then uses to buy ammo and refresh the shop
 * panels.
 */
using UnityEngine;

public class Btn_BulletBuy : MonoBehaviour {
	string GunSaveStr;
	int CashPrice;
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	public void SetBulletToSale(string theStr, int theCashPrice)
	{
		GunSaveStr = theStr;
		CashPrice = theCashPrice;
		
		this.transform.FindChild("Label").gameObject.GetComponent<UILabel>().text = this.CashPrice.ToString();
		
	}
	
	void OnClick()
	{		
		WeaponInfo tWI = StoreManager.instance.GetWIBySaveStr(this.GunSaveStr);
		GunScript tGS = (GunScript)tWI.gameObject.GetComponent("GunScript");
		tGS = tGS.GetPrimaryGunScript();
		// When the primary gun already holds its maximum clips, the click returns here and no cash
		// is spent.
		if(tGS.maxClips <= tGS.clips)
			return ;
		StoreManager.instance.CashBuyAMMO(this.GunSaveStr,CashPrice);
		GUI_GunShop_Manager.instance.ReFlashCurrentGunList();
		GUI_GunShop_Manager.instance.InitMoneyPanel();
	}
}
