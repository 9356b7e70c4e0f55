/*
 * A click re-equips the weapon named by PlayerEquipManager into slot 0, re-runs its applied
 * upgrades, then shows the weapon.
 */
using UnityEngine;

public class Btn_test : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	void OnClick()
	{
		WeaponInfo weapnInfo;
		
		weapnInfo = StoreManager.instance.GetWIBySaveStr(PlayerEquipManager.instance.GetEquipedWeaponName());
		
		StoreManager.instance.GetStoreJS().equipWeapon(weapnInfo, 0);
		
		// Each applied upgrade has its flag cleared before ApplyUpgrade runs, and the weapon is
		// hidden and its applied state refreshed after each one.
		for(int i=0; i<weapnInfo.upgrades.Length; i++)
		{
			if(weapnInfo.upgrades[i].applied)
			{
				weapnInfo.upgrades[i].applied = false;
				weapnInfo.upgrades[i].ApplyUpgrade();
				PlayerWeapons.HideWeaponInstant();
				weapnInfo.updateApplied();
			}
		}
		
		//show
		PlayerWeapons.ShowWeapon();
	}
}
