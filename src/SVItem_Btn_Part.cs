/*
 * One part button in the upgrade list: SetPart binds the upgrade and weapon and draws the image,
 * name, lock and equipped mark, and a click toggles the part on the weapon, which lets an owned
 * weapon try parts that are not yet owned. Only owned parts are saved through PlayerEquipManager,
 * and GUI_UpGrade_Manager redraws the gun stats after each click.
 */
using UnityEngine;

public class SVItem_Btn_Part : MonoBehaviour {

	private Upgrade UpgradeJS;
	private WeaponInfo WeaponInfoJS;
	
	// Use this for initialization
	void Start () {
	
	}
	// Update is called once per frame
	void Update () {
	
	}
	
	//传入Upgrade信息，设置图片，名字
	public void SetPart(string theName, Upgrade theUpgradeJS, WeaponInfo theWI)
	{
		UpgradeJS = theUpgradeJS;
		WeaponInfoJS = theWI;
		//设置图片
		if (null != UpgradeJS.DisplayImage)
		{
			UI2DSprite uiSprite = transform.FindChild("Part Image").gameObject
				.GetComponent<UI2DSprite>();
			uiSprite.sprite2D = UpgradeJS.DisplayImage;
		}
		//设置名字
		transform.FindChild("Label_Name").gameObject
			.GetComponent<UILabel>().text = theName;
		//根据bool设置解锁
		if (UpgradeJS.owned)
		{
			UnLockPart();
			ReFlashAppliedPart();
		}
	}
	
	//刷新Applied显示
	public void ReFlashAppliedPart()
	{
		if (UpgradeJS.applied && UpgradeJS.owned)
		{
			transform.FindChild("Equiped").gameObject.SetActive(true);
		}
		else
		{
			transform.FindChild("Equiped").gameObject.SetActive(false);
		}
	}
	
	//刷新unlock显示
	public void ReFlashUnLockPart()
	{
		if (UpgradeJS.owned)
		{
			UnLockPart();
		}
	}
	
	//解锁挂件
	private void UnLockPart()
	{
		transform.FindChild("Lock").gameObject.SetActive(false);
	}
	
	//移除所有已装备但是未拥有的升级
	private void RemoveUnownedWeaponUpGrades()
	{
		for (int i = 0; i < WeaponInfoJS.upgrades.Length; i ++)
		{
			if (WeaponInfoJS.upgrades[i].applied && !WeaponInfoJS.upgrades[i].owned)
			{
				WeaponInfoJS.upgrades[i].RemoveUpgrade();
				WeaponInfoJS.upgrades[i].applied = false;
			}
		}
	}
	
	private void OnClick()
	{
		// Read before anything touches the part, so both later branches follow its state at the
		// time of the click.
		bool justApplied = UpgradeJS.applied;
			
		if (!WeaponInfoJS.owned) 
			return;

		PlayerWeapons.HideWeaponInstant();
							
					
					
		// Strips parts that an earlier click applied as a trial without owning them, so a trial
		// lasts only until the next part click.
		RemoveUnownedWeaponUpGrades();	
		
		GUI_UpGrade_Manager.instance.SetGunBasicDetail(WeaponInfoJS);
		//如果之前没有装备，则开始进行试用升级
		if (!justApplied)
		{	
			// Try out upgrades
			UpgradeJS.ApplyUpgrade();
			UpgradeJS.RemoveUpgrade();
			WeaponInfoJS.updateApplied();
							
			GUI_UpGrade_Manager.instance.SetGunBasicDetail(WeaponInfoJS);

			// The basic detail above was taken with the part removed; applying it again here
			// leaves it on for ReFlashGunDetail, which receives both the weapon and the part.
			UpgradeJS.ApplyUpgrade();
		}
		else
		{
			UpgradeJS.RemoveUpgrade();
		}
			
		WeaponInfoJS.updateApplied();
		
		
		PlayerWeapons.ShowWeapon();
		
		//将获得的升级保存到dat
		if (UpgradeJS.owned)
		{
			//########保存进文件的#########
			PlayerEquipManager.instance.SaveGunConfig(WeaponInfoJS);
		}
		//刷新升级的装备状态
		GUI_UpGrade_Manager.instance.ReFlashPartsApplied();
		//刷新显示
		if (!justApplied)
		{		
			GUI_UpGrade_Manager.instance.ReFlashGunDetail(WeaponInfoJS,UpgradeJS);
		}
		else
		{
			GUI_UpGrade_Manager.instance.SetGunBasicDetail(WeaponInfoJS);
			GUI_UpGrade_Manager.instance.ReFlashGunDetail();
		}
	}
}
