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

	void OnClick()
	{
		Game_Common.WeaponSystemManager.EquipInGame(WeaponInfoJS);
		PlayerEquipManager.instance.SaveGunUse();
		InGameUIManager.instance.OCSwitchGunUI(false);
	}
}
