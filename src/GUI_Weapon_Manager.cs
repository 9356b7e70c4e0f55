using UnityEngine;

public class GUI_Weapon_Manager : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// The result of the check is discarded, so this never upgrades anything.
	/// </summary>
	void TryUpgradeWeaponPart(string theWeaponSaveStr, int thePartIndex)
	{
		Game_Common.WeaponSystemManager.CanWeaponPartUpgrade(theWeaponSaveStr, thePartIndex);
	}
}
