// Stand-in for the FPS weapon kit's store: the guns on sale are its child objects, and it puts a
// gun into one of the player's weapon slots.
using System.Collections.Generic;
using UnityEngine;

public class DBStoreController : MonoBehaviour
{
	public WeaponInfo[] WeaponInfoArray = new WeaponInfo[0];

	/// <summary>
	/// Collects the guns of the child objects, inactive ones included, in child order.
	/// </summary>
	public void Initialize()
	{
		var list = new List<WeaponInfo>();
		for (int i = 0; i < transform.childCount; i++)
		{
			WeaponInfo wi = transform.GetChild(i).GetComponent<WeaponInfo>();
			if (wi != null) list.Add(wi);
		}
		WeaponInfoArray = list.ToArray();
	}

	/// <summary>
	/// Puts the gun into the slot and shows it, hiding the one it replaces; without a player (the
	/// menu scenes) it only shows the gun.
	/// </summary>
	public void equipWeapon(WeaponInfo theWI, int theSlot)
	{
		if (PlayerWeapons.PW != null)
		{
			GameObject old = PlayerWeapons.PW.weapons[theSlot];
			if (old != null && old != theWI.gameObject) old.SetActive(false);
			PlayerWeapons.PW.weapons[theSlot] = theWI.gameObject;
		}
		theWI.gameObject.SetActive(true);
	}

	public void unEquipWeapon(WeaponInfo theWI, int theSlot)
	{
		if (PlayerWeapons.PW != null && PlayerWeapons.PW.weapons[theSlot] == theWI.gameObject) PlayerWeapons.PW.weapons[theSlot] = null;
		theWI.gameObject.SetActive(false);
	}
}
