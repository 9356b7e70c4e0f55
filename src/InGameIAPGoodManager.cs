/*
 * Picks one in-game offer lazily and sells it for gold. The first call to any getter fixes the
 * offer: the first gun in AllGunStr that is not owned and costs more than the equipped gun,
 * otherwise five bombs or five heals at an even chance. The choice then stays for the component's
 * lifetime. Buy hands the fixed offer to StoreManager; called before any getter, it logs the click
 * and returns false.
 */
using UnityEngine;

// IAP的IAPGood管理脚本
public class InGameIAPGoodManager : MonoBehaviour {
	/// <summary>
	/// Set in Awake, so the most recently woken instance is the one reached.
	/// </summary>
	public static InGameIAPGoodManager instance;
	
	public enum EIAPGoodType
	{
		EIAPGT_Null,
		EIAPGT_Weapon,
		EIAPGT_Heal,
		EIAPGT_Bomb,
	}
	
	EIAPGoodType GoodType = EIAPGoodType.EIAPGT_Null;
	public Sprite HealSprite;
	public Sprite BombSprite;
	WeaponInfo WeaponInfoJS = null;
	
	public string GoodName;
	string[] AllGunStr = {"M1911", "AK47", "FAL", "MAS-36", "MK11"};
	void Awake()
	{
		instance = this;
	}
	
	/// <summary>
	/// The offer is chosen once; later calls keep it because GoodType is no longer Null.
	/// </summary>
	void CheckIAPGood()
	{
		if (GoodType == EIAPGoodType.EIAPGT_Null)
		{
			GetGoodToSale();
		}
	}
	
	WeaponInfo GetWeaponToBuy()
	{
		WeaponInfo playerWeaponInfoJS = StoreManager.instance.GetWIBySaveStr(PlayerEquipManager.instance.GetEquipedWeaponName());
		
		// List order decides which gun is offered, not price.
		for (int i = 0; i < AllGunStr.Length; ++i)
		{
			WeaponInfo WeaponInfoJS = StoreManager.instance.GetWIBySaveStr(AllGunStr[i]);
			if (!WeaponInfoJS.owned && WeaponInfoJS.buyGoldPrice > playerWeaponInfoJS.buyGoldPrice)
			{
				return WeaponInfoJS;
			}
		}

		return null;
	}
	
	void GetGoodToSale()
	{
		// Random.Range with ints excludes 4, so 0 to 3 mod 2 gives 0 or 1, each half the time.
		int RandomValue = Random.Range(0, 4) % 2;
		
		WeaponInfoJS = GetWeaponToBuy();
		if (null != WeaponInfoJS) // 如果发现玩家有还能买的枪支，那么卖它
		{
			GoodType = EIAPGoodType.EIAPGT_Weapon;
			GoodSprite = WeaponInfoJS.DisplayImage;
			GoodNum = 1;
			GoodPrice = WeaponInfoJS.buyGoldPrice;
			GoodName = WeaponInfoJS.gunName;
		}
		else if(RandomValue == 0) // 如果没有枪支可卖，那么卖子弹之类的
		{
			GoodType = EIAPGoodType.EIAPGT_Bomb;
			GoodSprite = BombSprite;
			GoodNum = 5;
			// Price scales with count: a bomb price of 20 gives 20 × 5 = 100.
			GoodPrice = StoreManager.instance.BombGoldPrice * GoodNum;
			GoodName = "Bomb";
		}
		else if (RandomValue == 1)
		{
			GoodType = EIAPGoodType.EIAPGT_Heal;
			GoodSprite = HealSprite;
			GoodNum = 5;
			GoodPrice = StoreManager.instance.HealGoldPrice * GoodNum;
			GoodName = "Heal";
		}
	}
	
	Sprite GoodSprite;
	int GoodNum;
	int GoodPrice;
	
	public Sprite GetGoodSprite()
	{
		CheckIAPGood();
		return GoodSprite;
	}
	
	public int GetGoodNum()
	{
		CheckIAPGood();
		return GoodNum;
	}
	
	public int GetGoodPrice()
	{
		CheckIAPGood();
		return GoodPrice;
	}
	
	public bool Buy()
	{
		// The click is logged even when no offer has been chosen.
		AnalysisInOne.LogEvent("InGame IAP Buy Btn Click",
			new AnalysisInOne.Parameter("GoodName", GoodName));
		
		switch (GoodType)
		{
			case EIAPGoodType.EIAPGT_Weapon:
				return StoreManager.instance.GoldBuyWeapon(WeaponInfoJS.GetSaveStr(), GoodPrice);
				
			case EIAPGoodType.EIAPGT_Bomb:
				return StoreManager.instance.GoldBuyBomb(GoodNum);
				
			case EIAPGoodType.EIAPGT_Heal:
				return StoreManager.instance.GoldBuyHeal(GoodNum);
				
			default:
			
				break;
		}
		
		return false;
	}
}
