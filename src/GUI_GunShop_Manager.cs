using UnityEngine;

/// <summary>
/// Gun shop screen of the old menu: the gun list, the selected gun's stars, and its price or ammo
/// panel. Other scripts reach it through the static instance.
/// </summary>
public class GUI_GunShop_Manager : MonoBehaviour {
	public static GUI_GunShop_Manager instance;
	public UILabel UIGoldLabel;
	public UILabel UICashLabel;

	private int GunShopTabIndex = 0;
	public UIGrid UIGunListGrid;
	public GameObject GunItemGO_UIGL;

	public UIGrid UIGunDetailStarAccur;
	public UIGrid UIGunDetailStarDmg;
	public UIGrid UIGunDetailStarF_Rate;
	public UIGrid UIGunDetailStarReLoad;

	public UIPanel UIGunPrice;
	public UIPanel UIBulletPrice;

	/// <summary>
	/// The stat that fills all the stars; fire rate and reload are seconds, so fewer is better.
	/// </summary>
	public float MaxRange = 100;
	public float MaxDMG = 100;
	public float MinF_RATE = 0.05f;
	public float MinReLoad = 0.5f;

	void Awake()
	{
		instance = this;
	}

	// Use this for initialization
	void Start () {
		InitMoneyPanel();
		ReFlashGunList(GunShopTabIndex);
	}

	public void InitMoneyPanel()
	{
		UICashLabel.text = PlayerDataManager.MoneyManager.GetCash().ToString();
		UIGoldLabel.text = PlayerDataManager.MoneyManager.GetGold().ToString();
	}

	/// <summary>
	/// Rebuilds one button per gun of the store; the tab index is stored but does not filter the list.
	/// Children are detached before Destroy, because Destroy is deferred to the end of the frame.
	/// </summary>
	public void ReFlashGunList(int theTabIndex)
	{
		GunShopTabIndex = theTabIndex;
		while (0 < UIGunListGrid.transform.childCount)
		{
			GameObject theChild = UIGunListGrid.transform.GetChild(0).gameObject;
			theChild.transform.parent = null;
			Destroy(theChild);
		}

		foreach (WeaponInfo theWI in StoreManager.instance.GetStoreJS().WeaponInfoArray)
		{
			GameObject Inst_BtnGun = Instantiate(GunItemGO_UIGL) as GameObject;
			Inst_BtnGun.GetComponent<SVItem_Btn_Gun>().SetGun(theWI.gunName, theWI);
			Inst_BtnGun.transform.parent = UIGunListGrid.transform;
			Inst_BtnGun.transform.localPosition = new Vector3(0, 0, 0);
			Inst_BtnGun.transform.localEulerAngles = new Vector3(0, 0, 0);
			Inst_BtnGun.transform.localScale = new Vector3(1, 1, 1);
		}

		UIGunListGrid.Reposition();
		SetGunEquipedIcon(StoreManager.instance.GetWIBySaveStr(PlayerEquipManager.instance.GetEquipedWeaponName()));
	}

	public void ReFlashCurrentGunList()
	{
		ReFlashGunList(GunShopTabIndex);
	}

	public void ReFlashGunsUnLock()
	{
		foreach (SVItem_Btn_Gun childClass in UIGunListGrid.gameObject.GetComponentsInChildren<SVItem_Btn_Gun>())
		{
			childClass.ReFlashUnLockGun();
		}
	}

	/// <summary>
	/// Marks the button of the given gun, and only that one, as equipped.
	/// </summary>
	public void SetGunEquipedIcon(WeaponInfo theWI)
	{
		foreach (SVItem_Btn_Gun childClass in UIGunListGrid.gameObject.GetComponentsInChildren<SVItem_Btn_Gun>())
		{
			childClass.transform.FindChild("Equiped").gameObject.SetActive(childClass.GetWI() == theWI);
		}
	}

	/// <summary>
	/// An owned gun shows its ammo price; a gun not owned shows none.
	/// </summary>
	public void SetGunBulletPricePanel(WeaponInfo theWI)
	{
		UIBulletPrice.gameObject.SetActive(theWI.owned);
		if (theWI.owned)
		{
			UIBulletPrice.gameObject.GetComponentInChildren<Btn_BulletBuy>().SetBulletToSale(theWI.GetSaveStr(), theWI.ammoPrice);
			UIGunPrice.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Draws the gun's stars, then its price panel when it is not owned, or its ammo panel when it is.
	/// </summary>
	public void ReFlashGunDetail(WeaponInfo theWI)
	{
		GunScript theGun = (GunScript)theWI.gameObject.GetComponent("GunScript");
		UIGunDetailStarAccur.GetComponent<Grid_Detail_Star>().SetStars(RangeToStar(theGun), 0);
		UIGunDetailStarDmg.GetComponent<Grid_Detail_Star>().SetStars(DMGToStar(theGun), 0);
		UIGunDetailStarF_Rate.GetComponent<Grid_Detail_Star>().SetStars(F_RATEToStar(theGun), 0);
		UIGunDetailStarReLoad.GetComponent<Grid_Detail_Star>().SetStars(ReLoadToStar(theGun), 0);

		UIGunPrice.gameObject.SetActive(!theWI.owned);
		if (!theWI.owned)
		{
			UIGunPrice.gameObject.GetComponentInChildren<Btn_EquipCashBuy>().SetEquipToSale(theWI.GetSaveStr(), theWI.buyPrice);
			UIGunPrice.gameObject.GetComponentInChildren<Btn_EquipGoldBuy>().SetEquipToSale(theWI.GetSaveStr(), theWI.buyGoldPrice);
		}
		SetGunBulletPricePanel(theWI);
	}

	/// <summary>
	/// Stars from 1 to the star grid's size, in proportion to the stat against its best value.
	/// </summary>
	private int ToStar(UIGrid theGrid, float theRatio)
	{
		int theMax = theGrid.GetComponent<Grid_Detail_Star>().UISpriteList.Length;
		return (int)Mathf.Clamp(Mathf.Round(theRatio * theMax), 1, theMax);
	}

	public int RangeToStar(GunScript theGun)
	{
		return ToStar(UIGunDetailStarAccur, theGun.range / MaxRange);
	}

	public int DMGToStar(GunScript theGun)
	{
		return ToStar(UIGunDetailStarDmg, theGun.damage / MaxDMG);
	}

	public int F_RATEToStar(GunScript theGun)
	{
		return ToStar(UIGunDetailStarF_Rate, MinF_RATE / theGun.fireRate);
	}

	public int ReLoadToStar(GunScript theGun)
	{
		return ToStar(UIGunDetailStarReLoad, MinReLoad / theGun.reloadTime);
	}
}
