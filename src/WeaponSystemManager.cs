/*
 * Works out weapon stats from each weapon's per-part strengthening levels and writes them to
 * GunScript. It checks and pays the costs of raising a part's level. A stat is A*(level-1)^N+B,
 * taking A, N and B from the weapon's entry in WeaponStrengthenInfoArray. Upgrade checks take the
 * item, cash and gold costs from row level-1 of WeaponPartUpgradeCostArray. IsAnyNew scans every
 * weapon and part and records the first one that can be upgraded in CurrentWeaponNewInfo.
 * UpgradeWeaponPart re-runs that scan after each upgrade.
 */
using UnityEngine;
using LitJson;
using System;

public class WeaponSystemManager : MonoBehaviour {
	/// <summary>
	/// Each name here is a weapon's save string. Its position is also the index into
	/// WeaponStrengthenInfoArray used by GetWPD, so the two orders must match.
	/// </summary>
	public static string[] WeaponNameStrArray = {
		"M9", "M1911", "AK47", "FAL", "Flamethrower", "Shotgun", "MAS-36", "MK11"	
	};

	/// <summary>
	/// The computed stats of one weapon. GetWPD fills every field, but only damage, fire rate,
	/// reload and ammo are written back to GunScript.
	/// </summary>
	public class WeaponPropertyDisplay{
		public float range;
		public float dmg;
		public float f_rate;
		public float reload;
		public float ammo;
	}
	
	/// <summary>
	/// Set by IsAnyNew to the first upgradable weapon and part, or null when there is none.
	/// </summary>
	public WeaponSystemManager.WeaponNewInfo CurrentWeaponNewInfo;
	
	public class WeaponNewInfo
	{
		public string WeaponHaveNewNameStr;
		public int PartIndex;
		
		public WeaponNewInfo()
		{
			WeaponHaveNewNameStr = string.Empty;
			// Part indexes start at 1, so -1 marks that no part is recorded.
			PartIndex = -1;
		}
	}
	
	/// <summary>
	/// Weapons are checked in array order and parts from 1 to PartCount. The scan stops at the
	/// first match, so only one weapon and part are recorded.
	/// </summary>
	public bool IsAnyNew()
	{
		for(int i=0; i<WeaponNameStrArray.Length; i++)
		{
			for(int j=0; j<PlayerDataManager.WeaponStrengthenData.PartCount; j++)
			{
				if(CanWeaponPartUpgrade(WeaponNameStrArray[i], j+1))
				{
					if(null == CurrentWeaponNewInfo)
					{
						CurrentWeaponNewInfo = new WeaponSystemManager.WeaponNewInfo();
					}
					CurrentWeaponNewInfo.WeaponHaveNewNameStr = WeaponNameStrArray[i];
					CurrentWeaponNewInfo.PartIndex = j+1;
					return true;
				}
			}
		}
		CurrentWeaponNewInfo = null;
		return false;
	}
	/// <summary>
	/// for test， apply some property of the weapon
	/// </summary>
	public void ApplyWeaponStrengthenProperty(WeaponInfo theWeaponInfoJS)
	{
		// Fetches GunScript by its string name, so the weapon's GameObject must carry a component
		// named GunScript for the stat writes below.
		GunScript tempScript = (GunScript) theWeaponInfoJS.gameObject.GetComponent("GunScript");
		
		WeaponSystemManager.WeaponPropertyDisplay TempWPD = GetWPD(theWeaponInfoJS, 
		                                                           Game_Common.PlayerDataManager.WeaponStrengthenDataDict[theWeaponInfoJS.GetSaveStr()].DmgLv,
		                                                           Game_Common.PlayerDataManager.WeaponStrengthenDataDict[theWeaponInfoJS.GetSaveStr()].F_RateLv,
		                                                           Game_Common.PlayerDataManager.WeaponStrengthenDataDict[theWeaponInfoJS.GetSaveStr()].ReloadLv,
		                                                           Game_Common.PlayerDataManager.WeaponStrengthenDataDict[theWeaponInfoJS.GetSaveStr()].AmmoLv);
		
		tempScript.damage = TempWPD.dmg;
		tempScript.fireRate = TempWPD.f_rate;
		tempScript.reloadTime = TempWPD.reload;
		// The cast truncates, so a computed clip of 30.7 becomes 30 rounds.
		tempScript.ammoPerClip = (int) TempWPD.ammo;
	}
	
	/// <summary>
	/// Puts the weapon in the first slot as a level does at its start: its applied upgrades on again,
	/// then its strengthening.
	/// </summary>
	public void EquipInGame(WeaponInfo theWeaponInfoJS)
	{
		StoreManager.instance.GetStoreJS().equipWeapon(theWeaponInfoJS, 0);
		foreach (Upgrade m in theWeaponInfoJS.upgrades)
		{
			if (m.applied)
			{
				m.applied = false;
				m.ApplyUpgrade();
				PlayerWeapons.HideWeaponInstant();
				theWeaponInfoJS.updateApplied();
			}
		}
		PlayerWeapons.ShowWeapon();
		// Strengthening is written after the upgrades and after ShowWeapon, so its damage, fire
		// rate, reload and clip values are the last ones set on GunScript.
		ApplyWeaponStrengthenProperty(theWeaponInfoJS);
	}

	/// <summary>
	/// Gives the stats at the weapon's stored levels, with no change to any level.
	/// </summary>
	public WeaponSystemManager.WeaponPropertyDisplay GetCurrentWPD(WeaponInfo WeaponInfoJS)
	{
		return GetWPD(WeaponInfoJS,
		              Game_Common.PlayerDataManager.WeaponStrengthenDataDict[WeaponInfoJS.GetSaveStr()].DmgLv,
		              Game_Common.PlayerDataManager.WeaponStrengthenDataDict[WeaponInfoJS.GetSaveStr()].F_RateLv,
		              Game_Common.PlayerDataManager.WeaponStrengthenDataDict[WeaponInfoJS.GetSaveStr()].ReloadLv,
		              Game_Common.PlayerDataManager.WeaponStrengthenDataDict[WeaponInfoJS.GetSaveStr()].AmmoLv);
	}
	/// <summary>
	/// return weapon property when upgrade
	/// </summary>
	public WeaponSystemManager.WeaponPropertyDisplay GetUpgradeWPD(WeaponInfo WeaponInfoJS, int thePropertyIndex)
	{
		// Part indexes 1 to 4 map in order to damage, fire rate, reload and ammo. Index 2 puts a 1
		// in slot 1, for example, so only the fire-rate level rises by one. Slots 0 to 3 are read
		// below, so PartCount must be at least 4.
		int[] UpgradeArray = new int[PlayerDataManager.WeaponStrengthenData.PartCount];
		
		UpgradeArray[thePropertyIndex - 1] = 1;

		return GetWPD(WeaponInfoJS,
		              Game_Common.PlayerDataManager.WeaponStrengthenDataDict[WeaponInfoJS.GetSaveStr()].DmgLv + UpgradeArray[0],
		              Game_Common.PlayerDataManager.WeaponStrengthenDataDict[WeaponInfoJS.GetSaveStr()].F_RateLv + UpgradeArray[1],
		              Game_Common.PlayerDataManager.WeaponStrengthenDataDict[WeaponInfoJS.GetSaveStr()].ReloadLv + UpgradeArray[2],
		              Game_Common.PlayerDataManager.WeaponStrengthenDataDict[WeaponInfoJS.GetSaveStr()].AmmoLv + UpgradeArray[3]);

	}

	private WeaponSystemManager.WeaponPropertyDisplay GetWPD(WeaponInfo WeaponInfoJS,
	                                                         int theDmgLv,
	                                                         int theF_RateLv,
	                                                         int theReLoadLv,
	                                                         int theAMMOLv)
	{
		// If the weapon's save string matches no entry in WeaponNameStrArray, every field keeps
		// its default of 0.
		WeaponSystemManager.WeaponPropertyDisplay TempWPD = new WeaponSystemManager.WeaponPropertyDisplay();
		
		GunScript tempScript = (GunScript) WeaponInfoJS.gameObject.GetComponent("GunScript");
		
		
		// Levels are capped at the length of WeaponPartUpgradeCostArray, which has a row per level.
		int totalLevel = Game_Common.DataManager.WeaponPartUpgradeCostArray.Length; //total Level
		
		// Clamps each level at the row count. With 10 rows, a requested level 11 from
		// GetUpgradeWPD is computed as level 10, so a maxed part shows no gain.
		theDmgLv = (theDmgLv <= totalLevel) ? theDmgLv : totalLevel;
		theF_RateLv = (theF_RateLv <= totalLevel) ? theF_RateLv : totalLevel;
		theReLoadLv = (theReLoadLv <= totalLevel) ? theReLoadLv : totalLevel;
		theAMMOLv = (theAMMOLv <= totalLevel) ? theAMMOLv : totalLevel;
		
		//calcutor
		for(int i=0; i<WeaponNameStrArray.Length; i++)
		{
			if(WeaponInfoJS.GetSaveStr() == WeaponNameStrArray[i])
			{
				// Worked example with A=2, N=1, B=10 at level 3: 2*(3-1)^1+10 = 14. At level 1
				// with a positive N, the power term is 0 and the result is B.
				TempWPD.dmg = ((Game_Common.DataManager.WeaponStrengthenInfoArray[i].dmg.Param_A) * Mathf.Pow((theDmgLv - 1), Game_Common.DataManager.WeaponStrengthenInfoArray[i].dmg.Param_N) + Game_Common.DataManager.WeaponStrengthenInfoArray[i].dmg.Param_B); //calcutor
				TempWPD.f_rate = ((Game_Common.DataManager.WeaponStrengthenInfoArray[i].f_rate.Param_A) * Mathf.Pow((theF_RateLv - 1), Game_Common.DataManager.WeaponStrengthenInfoArray[i].f_rate.Param_N) + Game_Common.DataManager.WeaponStrengthenInfoArray[i].f_rate.Param_B); //calcutor
				// Range is copied unchanged from GunScript because it has no strengthening level.
				TempWPD.range = tempScript.range;
				TempWPD.reload = ((Game_Common.DataManager.WeaponStrengthenInfoArray[i].reload.Param_A) * Mathf.Pow((theReLoadLv - 1), Game_Common.DataManager.WeaponStrengthenInfoArray[i].reload.Param_N) + Game_Common.DataManager.WeaponStrengthenInfoArray[i].reload.Param_B); //calcutor
				TempWPD.ammo = ((Game_Common.DataManager.WeaponStrengthenInfoArray[i].ammo.Param_A) * Mathf.Pow((theAMMOLv - 1), Game_Common.DataManager.WeaponStrengthenInfoArray[i].ammo.Param_N) + Game_Common.DataManager.WeaponStrengthenInfoArray[i].ammo.Param_B); //calcutor
			}
		}
		
		//omit decimal
		TempWPD.dmg = (float)System.Math.Round(TempWPD.dmg, 2);
		// Fire rate keeps three decimals while the other stats keep two.
		TempWPD.f_rate = (float)System.Math.Round(TempWPD.f_rate, 3);
		TempWPD.reload = (float)System.Math.Round(TempWPD.reload, 2);
		TempWPD.ammo = (float)System.Math.Round(TempWPD.ammo, 2);
		
		return TempWPD;
	}
	
	/// <summary>
	/// strengthen weapon
	/// </summary>
	/// <returns><c>true</c>, if weapon part upgrade succes <c>false</c> otherwise.</returns>
	/// <param name="theWeaponSaveStr">The weapon save string.</param>
	/// <param name="thePartIndex">The part index.</param>
	public bool UpgradeWeaponPart(string theWeaponSaveStr, int thePartIndex)
	{
		//can upgrade?
		if(CanWeaponPartUpgrade(theWeaponSaveStr, thePartIndex))
		{
			// Each part has seven kinds of upgrade material.
			int ArrayLeng = 7;
			int Lv = 0;
			
			
			int[] SuffIDArray = new int[ArrayLeng];
			int[] SuffArray = new int[ArrayLeng];
			
			Lv = Game_Common.PlayerDataManager.WeaponStrengthenDataDict[theWeaponSaveStr].GetLv(thePartIndex);
			//get stuff
			for(int i=0; i<SuffIDArray.Length; i++)
			{
				// Part p uses material IDs (p-1)*7+1 to (p-1)*7+7, so part 2 uses IDs 8 to 14.
				SuffIDArray[i] = (thePartIndex - 1) * ArrayLeng + i + 1;
			}
			
			for(int i=0; i<SuffArray.Length; i++)
			{
				// Costs are read from the row of the current level before WeaponStrengthen raises
				// it. Level 1 pays row 0.
				SuffArray[i] = Game_Common.DataManager.WeaponPartUpgradeCostArray[Lv-1].StuffCostArray[i];
			}
			
			int cashCost;
			int goldCost;
			
			cashCost = Game_Common.DataManager.WeaponPartUpgradeCostArray[Lv-1].CashCost;
			goldCost = Game_Common.DataManager.WeaponPartUpgradeCostArray[Lv-1].GoldCost;
			
			//apply
			for(int i=0; i<SuffArray.Length; i++)
			{
				// Materials, cash and gold are all taken only after CanWeaponPartUpgrade has
				// confirmed that each amount is available.
				Game_Common.PlayerDataManager.UsedGameItem(DataManager.EItemType.PartStuff, SuffIDArray[i], SuffArray[i]);
			}
			
			PlayerDataManager.MoneyManager.SpendCash(cashCost);
			PlayerDataManager.MoneyManager.SpendGold(goldCost);
			
			//weapon strengthen
			Game_Common.PlayerDataManager.WeaponStrengthen(theWeaponSaveStr, thePartIndex);
			// Refreshes CurrentWeaponNewInfo, since the payment and the new level may change which
			// part can be upgraded next.
			IsAnyNew();

			return true;
		}
		else
		{
			// Nothing is spent when the check fails.
			Debug.Log("upgrade fail!");
			return false;
		}
	}
	
	/// <summary>
	/// Returns false when the part is already at the top level, when any of the seven materials is
	/// short, or when cash or gold is short. It spends nothing and changes no level.
	/// </summary>
	public bool CanWeaponPartUpgrade(string theWeaponSaveStr, int thePartIndex)
	{
		//can strengthen
		int TotalLv = Game_Common.DataManager.WeaponPartUpgradeCostArray.Length;
		int ArrayLeng = 7;
		int Lv = 0;
		
		int[] SuffIDArray = new int[ArrayLeng];
		int[] SuffArray = new int[ArrayLeng];
		int[] NowSuffArray = new int[ArrayLeng];
		
		Lv = Game_Common.PlayerDataManager.WeaponStrengthenDataDict[theWeaponSaveStr].GetLv(thePartIndex);
		
		//max lv?
		if(TotalLv <= Lv)
		{
			// With 10 cost rows, a part at level 10 stops here, while level 9 goes on to check the
			// costs in row 8.
			return false;
		}
		
		
		//get stuff
		for(int i=0; i<SuffIDArray.Length; i++)
		{
			SuffIDArray[i] = (thePartIndex - 1) * ArrayLeng + i + 1;
		}
		
		for(int i=0; i<SuffArray.Length; i++)
		{
			SuffArray[i] = Game_Common.DataManager.WeaponPartUpgradeCostArray[Lv-1].StuffCostArray[i];
		}
		
		for(int i=0; i<NowSuffArray.Length; i++)
		{
			NowSuffArray[i] = Game_Common.PlayerDataManager.GetGameItemNum(DataManager.EItemType.PartStuff, SuffIDArray[i]);
		}
		
		//get cost
		int cashCost;
		int goldCost;
		
		cashCost = Game_Common.DataManager.WeaponPartUpgradeCostArray[Lv-1].CashCost;
		goldCost = Game_Common.DataManager.WeaponPartUpgradeCostArray[Lv-1].GoldCost;
		
		//is enough?
		for(int i=0; i<NowSuffArray.Length; i++)
		{
			// The check fails on the first material that is short, before cash and gold are looked
			// at.
			if(NowSuffArray[i] < SuffArray[i])
			{
				return false;
			}
		}
		
		//is enough?
		if((PlayerDataManager.MoneyManager.GetCash() < cashCost) || 
		   (PlayerDataManager.MoneyManager.GetGold() < goldCost))
		{
			return false;
		}
		
		return true;
	}
}
