/*
 * Releasing Q equips the weapon named by GunSaveStr into slot 0. It then re-runs that weapon's
 * applied upgrades, shows it and saves the gun in use. After a wait of theTime seconds, it
 * deactivates every other weapon object in the store's array.
 */
using UnityEngine;
using System.Collections;
using LitJson;
using System.Collections.Generic;
using SimpleJSON;

public class test_weaponchnage : MonoBehaviour {

	public string GunSaveStr = "AK47";
	
	void Start()
	{
		// Equipment is initialised before any key press, so the store and equip managers are ready
		// when EquipWeapon runs.
		PlayerEquipManager.instance.Init();
	}
	
	void Update()
	{
		if(Input.GetKeyUp(KeyCode.Q))
		{
			StartCoroutine(EquipWeapon(1));
		}
	}

	IEnumerator EquipWeapon(float theTime)
	{
		WeaponInfo WeaponInfoJS;

		WeaponInfoJS = StoreManager.instance.GetWIBySaveStr(GunSaveStr);

		// The weapon object is activated before it is equipped. The others stay active until the
		// wait ends.
		WeaponInfoJS.gameObject.SetActive(true);

		StoreManager.instance.GetStoreJS().equipWeapon(WeaponInfoJS, 0);

		for(int i=0; i<WeaponInfoJS.upgrades.Length; i++)
		{
			if(WeaponInfoJS.upgrades[i].applied)
			{
				WeaponInfoJS.upgrades[i].applied = false;
				WeaponInfoJS.upgrades[i].ApplyUpgrade();
				PlayerWeapons.HideWeaponInstant();
				WeaponInfoJS.updateApplied();
			}
		}

		PlayerWeapons.ShowWeapon();
		
		
		// The equipped gun is saved before the wait, so it is stored even if the coroutine is
		// stopped during the delay.
		PlayerEquipManager.instance.SaveGunUse();
		
		yield return new WaitForSeconds(theTime);

		for(int i=0; i<StoreManager.instance.GetStoreJS().WeaponInfoArray.Length; i++)
		{
			// The comparison uses references, so only the exact WeaponInfo that was equipped stays
			// active.
			if(WeaponInfoJS != StoreManager.instance.GetStoreJS().WeaponInfoArray[i])
			{
				StoreManager.instance.GetStoreJS().WeaponInfoArray[i].gameObject.SetActive(false);
			}
		}
	}
}
