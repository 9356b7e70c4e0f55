/*
 * On click, has the gun shop list the guns for this button's tab index.
 */
using UnityEngine;

public class Btn_GunShopTab : MonoBehaviour {
	
	public int GunShopTabIndex;

	void Start () {
	
	}

	void Update () {
	
	}
	
	void OnClick()
	{
			GUI_GunShop_Manager.instance.ReFlashGunList (GunShopTabIndex);
	}
}
