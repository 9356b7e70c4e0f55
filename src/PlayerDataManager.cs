/*
 * Keeps the player's item counts and per-weapon part upgrade levels in memory and copies them into
 * PlayerPrefs. Init must run first: it creates both dictionaries, initialises the money manager
 * and then loads, and the other members expect the dictionaries to exist. Item counts go under
 * "GameItem_"+id keys. Each weapon part level goes under "Weapon_<name>_PartIndex_<1..4>". An item
 * change writes only the key it touched, while a strengthen rewrites every weapon's levels.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayerDataManager : MonoBehaviour {
	
	public Dictionary<int,int> PlayerBag;
	
	public Dictionary<string,WeaponStrengthenData> WeaponStrengthenDataDict;
	
	public void Init() {
		
		PlayerBag = new Dictionary<int, int>();
		
		WeaponStrengthenDataDict = new Dictionary<string, WeaponStrengthenData>();
		
		MoneyManager.Init();
		
		Load();
	}
	
	#region Load&Save Player Data
	
	private void Load() {
		
		// Only ids listed in DataManager.GameItemDict are read. A count of zero is left out of the
		// bag, so a missing entry means 0 to GetGameItemNum.
		foreach (int id in Game_Common.DataManager.GameItemDict.Keys) {
			
			int num = PlayerPrefs.GetInt("GameItem_"+id.ToString(),0);
			if(0 != num) {
				
				// The dictionary keys are unique and Init always makes a fresh bag, so Add cannot
				// hit a duplicate here.
				PlayerBag.Add(id, num);
			}
		}
			
		
		LoadWeaponStrengthenData();
	}
	
	private void Save() {
		
		foreach(KeyValuePair<int,int> bagPair in PlayerBag) {
			PlayerPrefs.SetInt("GameItem_"+bagPair.Key.ToString(),bagPair.Value);
		}
		
		SaveWeaponStrengthenData();
	}
	
	private void SaveGameItemNum(int theId) {
		
		// Nothing is written for an id that is not in the bag.
		if(PlayerBag.ContainsKey(theId)) {
			PlayerPrefs.SetInt("GameItem_"+theId.ToString(),PlayerBag[theId]);
		}
	}
	
	#endregion
	
	#region GameItem
	
	public int GetGameItemNum(DataManager.EItemType theType, int theSubId) {
			
		int id = Game_Common.DataManager.GetGameItemIdBySubId(theType, theSubId);
		return GetGameItemNum(id);
	}
	
	public int GetGameItemNum(int theGameItemId) {
		
		// Reads the bag of the PlayerDataManager reached through Game_Common, not this object's
		// field directly.
		if(Game_Common.PlayerDataManager.PlayerBag.ContainsKey(theGameItemId)) {
			return Game_Common.PlayerDataManager.PlayerBag[theGameItemId];
		}
		
		return 0;
	}
	
	public void AddGameItemNotify() {
	
		if(null != UIGO_MainGUIManager.instance) {
			UIGO_MainGUIManager.instance.SetNewSign();
		}
	}
	
	/// <summary>
	/// Adds to an existing count or creates the entry. For example, 3 held plus 2 stores 5 under
	/// GameItem_&lt;id&gt;. It then saves that single key and raises the main GUI's new-item sign
	/// if that GUI exists.
	/// </summary>
	public void AddGameItemNum(int theGameItemId, int theNum) {
		
		if(Game_Common.PlayerDataManager.PlayerBag.ContainsKey(theGameItemId)) {
			Game_Common.PlayerDataManager.PlayerBag[theGameItemId] = Game_Common.PlayerDataManager.PlayerBag[theGameItemId] + theNum;
		}
		else {
			Game_Common.PlayerDataManager.PlayerBag.Add(theGameItemId, theNum);
		}
		
		SaveGameItemNum(theGameItemId);
		
		AddGameItemNotify();
	}
	
	/// <summary>
	/// Only part stuffs are deducted; other types fall through unchanged and unsaved.
	/// </summary>
	public void UsedGameItem(DataManager.EItemType theType,int theSubId, int theNum) {
		
		int id = Game_Common.DataManager.GetGameItemIdBySubId(theType, theSubId);
		switch(theType) {
			
			case DataManager.EItemType.PartStuff:
				// No lower bound is applied: holding 2 and using 3 stores -1. An id missing from
				// the bag is left unchanged, and nothing is saved for it.
				if(PlayerBag.ContainsKey(id)) {
					PlayerBag[id] = PlayerBag[id] - theNum;
				}
				SaveGameItemNum(id);
				break;
				
			default:break;
		}
	}
	
	#endregion
	
	#region Weapon Strengthen System
	
	private void LoadWeaponStrengthenData() {
		
		// Every weapon name gets an entry, and a part with no saved value starts at level 1. Add
		// throws if the name array repeats a name.
		for(int index = 0; index < WeaponSystemManager.WeaponNameStrArray.Length; index++) {
			
			WeaponStrengthenData data = new WeaponStrengthenData();
			for(int i = 0; i < WeaponStrengthenData.PartCount; i++) {
				
				// Parts are numbered from 1 to PartCount, so loop index i maps to part i+1.
				data.SetLv(i+1, PlayerPrefs.GetInt("Weapon_"+WeaponSystemManager.WeaponNameStrArray[index]+"_PartIndex_"+(i+1).ToString(), 1));
			}
			
			WeaponStrengthenDataDict.Add(WeaponSystemManager.WeaponNameStrArray[index], data);
		}
	}
	
	
	private void SaveWeaponStrengthenData() {
		
		foreach (KeyValuePair<string, WeaponStrengthenData> pair in WeaponStrengthenDataDict) {
			
			for(int i = 0; i < WeaponStrengthenData.PartCount; i++) {
				
				PlayerPrefs.SetInt("Weapon_"+pair.Key+"_PartIndex_"+(i+1).ToString(), pair.Value.GetLv(i+1));
			}
		}
	}
	
	public void WeaponStrengthen(string theWeaponSaveStr,int thePartIndex) {
		
		// Throws for a weapon name that was not loaded. The level rises by one with no cap, for
		// example from 1 to 2, and then every weapon's levels are saved again.
		WeaponStrengthenDataDict[theWeaponSaveStr].SetLv(thePartIndex, WeaponStrengthenDataDict[theWeaponSaveStr].GetLv(thePartIndex)+1);
			
		
		
		SaveWeaponStrengthenData();
	}
	
	/// <summary>
	/// Holds the four part levels of one weapon. Index 1 to 4 selects DmgLv, F_RateLv, ReloadLv or
	/// AmmoLv, and any other index falls back to DmgLv in both GetLv and SetLv.
	/// </summary>
	public class WeaponStrengthenData {

		public static int PartCount {
			
			get { return 4; }
		}

		
		public int DmgLv;
		
		public int F_RateLv;
		
		public int ReloadLv;
		
		public int AmmoLv;
		
		
		public int GetLv(int theIndex) {

			switch(theIndex) {

				case 1:return DmgLv;

				case 2:return F_RateLv;

				case 3:return ReloadLv;

				case 4:return AmmoLv;

				default:return DmgLv;
			}
		}
		
		public void SetLv(int theIndex, int theLv) {
			
			switch(theIndex) {
				
				case 1:DmgLv = theLv;break;
				
				case 2:F_RateLv = theLv;break;
				
				case 3:ReloadLv = theLv;break;
				
				case 4:AmmoLv = theLv;break;
				
				default:DmgLv = theLv;break;
			}
		}
	}
	
	#endregion
	
	public static MoneyManager MoneyManager {
		
		// Returns null when Game_Common.instance is missing, and looks the component up again on
		// every access.
		get { return null != Game_Common.instance ? Game_Common.instance.GetComponent<MoneyManager>() : null; }
	}
}
