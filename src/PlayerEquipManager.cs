using UnityEngine;

/// <summary>
/// The player's equipment and choices, saved in PlayerPrefs: the selected level, heal and bomb counts,
/// each weapon's ownership, upgrades and ammo, and the weapon in use. Init loads them onto the scene's
/// store, which each scene rebuilds.
/// </summary>
public class PlayerEquipManager : MonoBehaviour {

	public static PlayerEquipManager instance;

	/// <summary>
	/// Both indexes are 0-based.
	/// </summary>
	public class SelectedLevel
	{
		public int StageIndex;
		public int LevelIndex;
	}

	public SelectedLevel PlayerSelectedLevel = new SelectedLevel();

	public int StartHealNum = 3;
	public int StartBombNum = 3;

	void Awake()
	{
		instance = this;
	}

	/// <summary>
	/// Weapons and upgrades keep the scene's values until first saved; they are saved here, so the
	/// store's ownership checks agree with the objects from then on.
	/// </summary>
	public void Init()
	{
		PlayerSelectedLevel.StageIndex = PlayerPrefs.GetInt("SelectedStageIndex", 0);
		PlayerSelectedLevel.LevelIndex = PlayerPrefs.GetInt("SelectedLevelIndex", 0);

		StoreManager.instance.HealOwnedNum = PlayerPrefs.GetInt("HealNum", StartHealNum);
		StoreManager.instance.BombOwnedNum = PlayerPrefs.GetInt("BombNum", StartBombNum);

		foreach (WeaponInfo theWI in StoreManager.instance.GetStoreJS().WeaponInfoArray)
		{
			string theKey = "Weapon_" + theWI.GetSaveStr();
			theWI.owned = 1 == PlayerPrefs.GetInt(theKey + "_Owned", theWI.owned ? 1 : 0);

			foreach (Upgrade theUp in theWI.upgrades)
			{
				string theUpKey = "Weapon_Config_" + theWI.GetSaveStr() + "_" + theUp.GetSaveStr();
				theUp.owned = 1 == PlayerPrefs.GetInt(theUpKey + "_Owned", theUp.owned ? 1 : 0);
				// Taken off rather than unflagged, so no effect stays on a gun without its flag.
				if (1 == PlayerPrefs.GetInt(theUpKey + "_Applied", theUp.applied ? 1 : 0))
					theUp.applied = true;
				else
					theUp.RemoveUpgrade();
			}

			GunScript theGS = ((GunScript)theWI.gameObject.GetComponent("GunScript")).GetPrimaryGunScript();
			theGS.clips = PlayerPrefs.GetInt(theKey + "_Clips", theGS.clips);
			theGS.ammoLeft = PlayerPrefs.GetInt(theKey + "_AmmoLeft", (int)theGS.ammoLeft);

			SaveGunConfig(theWI);
		}
	}

	public void SaveLevelSelected()
	{
		PlayerPrefs.SetInt("SelectedStageIndex", PlayerSelectedLevel.StageIndex);
		PlayerPrefs.SetInt("SelectedLevelIndex", PlayerSelectedLevel.LevelIndex);
	}

	public void SaveBombNum()
	{
		PlayerPrefs.SetInt("BombNum", StoreManager.instance.BombOwnedNum);
	}

	public void SaveHealNum()
	{
		PlayerPrefs.SetInt("HealNum", StoreManager.instance.HealOwnedNum);
	}

	/// <summary>
	/// Saves the weapon now in the first slot as the one in use.
	/// </summary>
	public void SaveGunUse()
	{
		if (null == PlayerWeapons.PW || null == PlayerWeapons.PW.weapons[0])
			return;

		WeaponInfo theWI = (WeaponInfo)PlayerWeapons.PW.weapons[0].GetComponent("WeaponInfo");
		PlayerPrefs.SetString("EquipedWeapon", theWI.GetSaveStr());
	}

	/// <summary>
	/// Saves the weapon's ownership and its upgrades' ownership; only owned upgrades are saved as
	/// applied, so a part on trial is not kept.
	/// </summary>
	public void SaveGunConfig(WeaponInfo theWI)
	{
		PlayerPrefs.SetInt("Weapon_" + theWI.GetSaveStr() + "_Owned", theWI.owned ? 1 : 0);

		foreach (Upgrade theUp in theWI.upgrades)
		{
			string theUpKey = "Weapon_Config_" + theWI.GetSaveStr() + "_" + theUp.GetSaveStr();
			PlayerPrefs.SetInt(theUpKey + "_Owned", theUp.owned ? 1 : 0);
			PlayerPrefs.SetInt(theUpKey + "_Applied", theUp.owned && theUp.applied ? 1 : 0);
		}
	}

	public void SaveGunBulletNum(WeaponInfo theWI)
	{
		GunScript theGS = ((GunScript)theWI.gameObject.GetComponent("GunScript")).GetPrimaryGunScript();
		PlayerPrefs.SetInt("Weapon_" + theWI.GetSaveStr() + "_Clips", theGS.clips);
		PlayerPrefs.SetInt("Weapon_" + theWI.GetSaveStr() + "_AmmoLeft", (int)theGS.ammoLeft);
	}

	/// <summary>
	/// The first weapon until another is saved.
	/// </summary>
	public string GetEquipedWeaponName()
	{
		return PlayerPrefs.GetString("EquipedWeapon", WeaponSystemManager.WeaponNameStrArray[0]);
	}

	public LevelManager.EGameDifficulty GetDifficulty()
	{
		return (LevelManager.EGameDifficulty)PlayerPrefs.GetInt("Difficulty", (int)LevelManager.EGameDifficulty.EGD_Normal);
	}

	public void Save()
	{
		SaveLevelSelected();
		SaveBombNum();
		SaveHealNum();

		foreach (WeaponInfo theWI in StoreManager.instance.GetStoreJS().WeaponInfoArray)
		{
			SaveGunConfig(theWI);
			SaveGunBulletNum(theWI);
		}
	}

	public static string GetPlayerName()
	{
		return PlayerPrefs.GetString("PlayerName", "Player");
	}

	public static void SavePlayerName(string theName)
	{
		PlayerPrefs.SetString("PlayerName", theName);
	}
}
