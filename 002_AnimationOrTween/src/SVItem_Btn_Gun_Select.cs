using UnityEngine;

/// <summary>
/// An owned gun in the in-game switch panel; a click equips it and closes the panel.
/// </summary>
public class SVItem_Btn_Gun_Select : MonoBehaviour {

	WeaponInfo WeaponInfoJS;

	public void SetGun(WeaponInfo theWI)
	{
		WeaponInfoJS = theWI;

		if (null != WeaponInfoJS.DisplayImage)
		{
			transform.FindChild("Gun Image").gameObject.GetComponent<UI2DSprite>().sprite2D = WeaponInfoJS.DisplayImage;
		}
		transform.FindChild("Label_Name").gameObject.GetComponent<UILabel>().text = WeaponInfoJS.gunName;
	}

	/// <summary>
	/// Equips as the level does at its start: upgrades put on again, then the strengthening.
	/// </summary>
	void OnClick()
	{
		WeaponInfoJS.gameObject.SetActive(true);
		StoreManager.instance.GetStoreJS().equipWeapon(WeaponInfoJS, 0);
		foreach (Upgrade m in WeaponInfoJS.upgrades)
		{
			if (m.applied)
			{
				m.applied = false;
				m.ApplyUpgrade();
				PlayerWeapons.HideWeaponInstant();
				WeaponInfoJS.updateApplied();
			}
		}
		PlayerWeapons.ShowWeapon();
		Game_Common.WeaponSystemManager.ApplyWeaponStrengthenProperty(WeaponInfoJS);

		PlayerEquipManager.instance.SaveGunUse();
		InGameUIManager.instance.OCSwitchGunUI(false);
	}
}
