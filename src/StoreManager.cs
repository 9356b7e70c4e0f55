/*
 * Handles the shop: each purchase charges cash or gold through the money manager, then grants a
 * weapon, upgrade, heal, bomb, ammo or cash, and asks PlayerEquipManager to save the result.
 * GetStoreJS fetches and initialises the DBStoreController on StoreController the first time it is
 * called. The result goes in a static field, but bInited belongs to each instance and is reset in
 * Awake, so each new StoreManager initialises it again. Weapon and upgrade ownership is read from
 * PlayerPrefs flags equal to 1.
 */
using UnityEngine;

public class StoreManager : MonoBehaviour {
	
	public static StoreManager instance;

	public GameObject StoreController;
	
	/// <summary>
	/// Static, so every StoreManager instance shares it.
	/// </summary>
	private static DBStoreController DBSC_JS;
	
	private bool bInited = false;
	
	public int HealGoldPrice;
	
	/// <summary>
	/// Not serialized, so the count starts at 0 and cannot be set in the inspector.
	/// </summary>
	[System.NonSerialized]
	public int HealOwnedNum;
	
	public int BombGoldPrice;
	
	[System.NonSerialized]
	public int BombOwnedNum;
	
	public float CashGoldPrice;

	public DBStoreController GetStoreJS() {

		if(!bInited) {

			DBSC_JS = (DBStoreController)StoreController.GetComponent("DBStoreController");
			DBSC_JS.Initialize();

			bInited = true;
		}

		return DBSC_JS;
	}

	// Use this for initialization
	void Awake () {
		bInited = false;

		instance = this;
	}
	
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

	public WeaponInfo GetWIBySaveStr(string theStr) {

		// Linear search that returns the first weapon whose save string matches, or null when none
		// does.
		for(int i = 0; i < GetStoreJS().WeaponInfoArray.Length; i++) {
			
			if(theStr == GetStoreJS().WeaponInfoArray[i].GetSaveStr()) {

				return GetStoreJS().WeaponInfoArray[i];
			}
		}

		return null;
	}

	public Upgrade GetUpBySaveStr(string theStr) {

		// Only the equipped weapon's upgrades are searched, so an upgrade string that belongs to
		// another weapon returns null.
		WeaponInfo nowWeapon = GetWIBySaveStr(PlayerEquipManager.instance.GetEquipedWeaponName());
		for(int i = 0; i < nowWeapon.upgrades.Length; i++) {
			if(theStr == nowWeapon.upgrades[i].GetSaveStr()) {
				return nowWeapon.upgrades[i];
			}
		}
		return null;
	}
	
	public bool IfGunBuyed(string theSaveStr) {
		
		int j = 0;
		// A missing key reads as 0, and only the exact value 1 counts as owned.
		j = PlayerPrefs.GetInt("Weapon_" + theSaveStr + "_Owned",0);
		if(j == 1) return true;
		return false;
	}

	public bool IfUpGradeBuyed(string theSaveStr) {
	
		int j = 0;
		// Upgrade flags use the "Weapon_Config_" prefix, which keeps them apart from the weapon
		// flags.
		j = PlayerPrefs.GetInt("Weapon_Config_" + theSaveStr + "_Owned",0);
		if(j == 1) return true;
		return false;
	}

	public bool CashBuyAMMO(string theStr, int thePrice) {
		
		// The price is charged first and refunded if the clips are already full. For example,
		// maxClips 4 with clips 4 refunds the price and returns false.
		if(PlayerDataManager.MoneyManager.SpendCash(thePrice)) {

			WeaponInfo wi = GetWIBySaveStr(theStr);
			
			GunScript gunScript = (GunScript)wi.gameObject.GetComponent("GunScript");
			// Ammo goes to the primary gun script, not to the component found directly on the
			// weapon.
			gunScript = gunScript.GetPrimaryGunScript();

			if(gunScript.maxClips <= gunScript.clips) {
			
				PlayerDataManager.MoneyManager.AddCash(thePrice);
				return false;
			}

			gunScript.AddAMMO();
			
			PlayerEquipManager.instance.SaveGunBulletNum(wi);
			return true;
		}
		return false;
	}

	public bool CashBuyWeapon(string theSaveStr, int thePrice) {

		if(PlayerDataManager.MoneyManager.SpendCash(thePrice)) {


			// The weapon is marked owned on its WeaponInfo before its config is saved.
			BuyGun(theSaveStr);			
			PlayerEquipManager.instance.SaveGunConfig(instance.GetWIBySaveStr(theSaveStr));
			
			return true;
		}
		return false;
	}

	public bool GoldBuyWeapon(string theSaveStr, int thePrice) {

		if(PlayerDataManager.MoneyManager.SpendGold(thePrice)) {

			BuyGun(theSaveStr);			
			PlayerEquipManager.instance.SaveGunConfig(instance.GetWIBySaveStr(theSaveStr));

			return true;
		}
		return false;
	}

	public bool GoldBuyHeal(int theNum) {
		
		// The total is the unit price times the count. For example, a price of 50 and 3 heals
		// charges 150 gold.
		if(PlayerDataManager.MoneyManager.SpendGold(HealGoldPrice * theNum)) {

			BuyHeal(theNum);
			PlayerEquipManager.instance.SaveHealNum();
			
			return true;
		}
		return false;
	}

	public bool GoldBuyBomb(int theNum) {
		
		if(PlayerDataManager.MoneyManager.SpendGold(BombGoldPrice * theNum)) {

			BuyBomb(theNum);
			PlayerEquipManager.instance.SaveBombNum();
			
			return true;
		}
		return false;
	}
	
	public bool GoldBuyCash(int theNum) {
		
		// The cast truncates. For example, a CashGoldPrice of 0.5 and 3 cash gives 1.5, which
		// becomes 1 gold charged.
		if(PlayerDataManager.MoneyManager.SpendGold((int)(CashGoldPrice * theNum))) {
			
			PlayerDataManager.MoneyManager.AddCash(theNum);
			return true;
		}
		
		return false;
	}

	void BuyGun(string theSaveStr) {
	
		GetWIBySaveStr(theSaveStr).owned = true;
	}

	public bool CashBuyUpgrade(string theSaveStr, int thePrice) {

		string nowWeaponName = string.Empty;
		if(PlayerDataManager.MoneyManager.SpendCash(thePrice)) {

			// BuyUpgrade searches the equipped weapon, so afterwards that weapon's config is the
			// one saved.
			BuyUpgrade(theSaveStr);
						
			nowWeaponName=PlayerEquipManager.instance.GetEquipedWeaponName();
			
			PlayerEquipManager.instance.SaveGunConfig(instance.GetWIBySaveStr(nowWeaponName));
			
			return true;
		}
		return false;
	}

	public bool GoldBuyUpgrade(string theSaveStr, int thePrice) {

		string nowWeaponName = string.Empty;
		if(PlayerDataManager.MoneyManager.SpendGold(thePrice)) {

			BuyUpgrade(theSaveStr);

			nowWeaponName=PlayerEquipManager.instance.GetEquipedWeaponName();
			PlayerEquipManager.instance.SaveGunConfig(instance.GetWIBySaveStr(nowWeaponName));

			return true;
		}
		return false;
	}

	void BuyUpgrade(string theSaveStr) {

		GetUpBySaveStr(theSaveStr).owned = true;
	}

	void BuyHeal(int theNum) {
		
		// Counts only in memory here; PlayerEquipManager.SaveHealNum is called after this by
		// GoldBuyHeal.
		HealOwnedNum += theNum;
	}

	void BuyBomb(int theNum) {
		
		BombOwnedNum += theNum;
	}
}
