/*
 * List entry for one gun in the shop: SetGun fills in its image and name and unlocks it when
 * owned, and a click equips the gun, reinstalls its applied upgrades, saves the choice and
 * refreshes the shop detail. The bullet label shows ammo left plus clips, or 999 for infinite
 * ammo.
 */
using UnityEngine;

public class SVItem_Btn_Gun : MonoBehaviour {
	
	string DisplayName;			//给UI显示的名称
	WeaponInfo WeaponInfoJS;	//武器的信息
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	public WeaponInfo GetWI()
	{
		return this.WeaponInfoJS;
	}
	
	/// <summary>
	/// UI显示
	/// </summary>
	/// <param name="theName">The name.</param>
	/// <param name="theWI">The root gameobject of the Weapon info.</param>
	public void SetGun(string theName, WeaponInfo theWI)
	{
		this.DisplayName = theName;
		this.WeaponInfoJS = theWI;
		
		if(null != this.WeaponInfoJS.DisplayImage)
		{
			UI2DSprite tUI2D = this.transform.FindChild("Gun Image").gameObject.GetComponent<UI2DSprite>();
			tUI2D.sprite2D = this.WeaponInfoJS.DisplayImage;
		}
		
		this.transform.FindChild("Label_Name").gameObject.GetComponent<UILabel>().text = this.DisplayName;
		
		
		if(this.WeaponInfoJS.owned)
		{
			this.UnLockGun();
		}
	}
	
	public void UnLockGun()
	{
		this.transform.FindChild("Lock").gameObject.SetActive(false);
		
		GameObject tLabel = this.transform.FindChild("Label_Bullet").gameObject;
		tLabel.SetActive(true);
		tLabel.GetComponent<UILabel>().text = this.GetBulletDisplayString() + "/X";
	}
	
	public void ReFlashUnLockGun()
	{
		if(this.WeaponInfoJS.owned)
		{
			this.UnLockGun();
		}
	}
	
	private string GetBulletDisplayString()
	{
		// Returns empty before SetGun has assigned a weapon.
		if(null == this.WeaponInfoJS)
			return string.Empty;
	
		GunScript tGS = (GunScript)this.WeaponInfoJS.gameObject.GetComponent("GunScript");	
		tGS = tGS.GetPrimaryGunScript();
		
		int tNum = 0;
		if(tGS.infiniteAmmo)
		{
			tNum = 999;
		}
		else
		{
			// For example, 12 ammo left and 3 clips show as "15".
			tNum = (int)tGS.ammoLeft + tGS.clips;
		}
		
		return string.Empty + tNum;
	}
	
	public void FlashBulletNum()
	{
		GameObject tLabel = this.transform.FindChild("Label_Bullet").gameObject;
		tLabel.SetActive(true);
		tLabel.GetComponent<UILabel>().text = this.GetBulletDisplayString() + "/X";
	}
	
	/// <summary>
	/// Removes every applied upgrade and calls updateApplied after each, then flags the owned ones
	/// applied again, so OnClick knows which upgrades to reinstall.
	/// </summary>
	void ClearWeaponUpGrades() {
		for (int i = 0; i < (this.WeaponInfoJS.upgrades.Length ); i++) 
		{
			//Have		
			if (this.WeaponInfoJS.upgrades[i].applied) {
				this.WeaponInfoJS.upgrades[i].RemoveUpgrade();
				this.WeaponInfoJS.updateApplied();
				if (this.WeaponInfoJS.upgrades[i].owned) {
					this.WeaponInfoJS.upgrades[i].applied = true;
				}
			} 
		}
	}
	
	void OnClick()
	{
		//清除升级
		ClearWeaponUpGrades();
		
		//装备武器
		StoreManager.instance.GetStoreJS().equipWeapon(this.WeaponInfoJS,0);
		
		// Each upgrade still flagged applied has its flag cleared, is reinstalled with
		// ApplyUpgrade and is flagged again after updateApplied runs; the weapon is hidden during
		// this loop and shown once after it.
		for (int i = 0; i < (this.WeaponInfoJS.upgrades.Length ); i++) 
		{
			//have
			if (this.WeaponInfoJS.upgrades[i].applied) {
				//Remove Upgrade: /Remove initial upgrade (used to check what's installed if user unselects the gun
				this.WeaponInfoJS.upgrades[i].applied = false;
				//Reinstall the best bought upgrade
				this.WeaponInfoJS.upgrades[i].ApplyUpgrade();
				PlayerWeapons.HideWeaponInstant();
				//Update Weapon Info
				this.WeaponInfoJS.updateApplied();
				//update applied 
				this.WeaponInfoJS.upgrades[i].applied = true;
				
			}		
		}
			
		PlayerWeapons.ShowWeapon();

		// Only owned guns are saved as in use and get the equipped icon; the detail panel
		// refreshes for any gun that is clicked.
		if(this.WeaponInfoJS.owned)
		{
			//记录数据
			PlayerEquipManager.instance.SaveGunUse();
			GUI_GunShop_Manager.instance.SetGunEquipedIcon(WeaponInfoJS);
		}
		
		GUI_GunShop_Manager.instance.ReFlashGunDetail(WeaponInfoJS);
	}
}
