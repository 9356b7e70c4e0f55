/*
 * Drives the upgrade screen for the currently equipped weapon. InitUpGradePanel refreshes the
 * money labels, rebuilds one part button per upgrade of that weapon, and caches and shows the
 * weapon's base star ratings. The two-argument ReFlashGunDetail shows a given weapon's stars next
 * to those cached base stars and opens or hides the price panel depending on whether the upgrade
 * is bought. Star counts come from GUI_GunShop_Manager, so its instance must exist when these
 * methods run.
 */
using UnityEngine;

public class GUI_UpGrade_Manager : MonoBehaviour {
	public static GUI_UpGrade_Manager instance;
	public UILabel UIGoldLabel;
	public UILabel UICashLabel;

	private int UpGradeTabIndex = 0;
	public int GunIndex;
	public UIGrid UIPartsListGrid;
	public GameObject PartsItemGO_UIGL; 

	public UIGrid UIGunDetailStarAccur;
	public UIGrid UIGunDetailStarDmg;
	public UIGrid UIGunDetailStarF_Rate;
	public UIGrid UIGunDetailStarReLoad;

	/// <summary>
	/// Star counts of the equipped weapon, set by SetGunBasicDetail and used as the baseline by
	/// both ReFlashGunDetail overloads.
	/// </summary>
	private int BasicRange;
	private int BasicDMG;
	private int BasicFRATE;
	private int BasicReLoad;

	public UIPanel UIPartPrice;
	public int GunTabIndex = 1;

	void Awake()
	{
		instance = this;
	}

	// Use this for initialization
	void Start () {
		InitUpGradePanel();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	public void InitUpGradePanel()
	{
		// Order matters: the list must be built before ReFlashPartsApplied walks the grid's
		// children, and SetGunBasicDetail must run before ReFlashGunDetail reads the cached stars.
		UpGradeTabIndex = 0;
		InitMoneyPanel();
		InitPartsList(UpGradeTabIndex);
		ReFlashPartsApplied();

		SetGunBasicDetail(StoreManager.instance.GetWIBySaveStr(PlayerEquipManager.instance.GetEquipedWeaponName()));
		
		ReFlashGunDetail();
	}


	public void InitMoneyPanel()
	{
		UICashLabel.text = PlayerDataManager.MoneyManager.GetCash().ToString();
		UIGoldLabel.text = PlayerDataManager.MoneyManager.GetGold().ToString();
	}


	/// <summary>
	/// Children are gathered into an array first and destroyed afterwards; Destroy is deferred to
	/// the end of the frame, so each is taken off the grid first, out of a Reposition in the same
	/// frame.
	/// </summary>
	private void ClearPartsList()
	{
		int theArraySize = 0;
		GameObject[] theChildArray = new GameObject[UIPartsListGrid.gameObject.GetComponentsInChildren<SVItem_Btn_Part>().Length];
		foreach(SVItem_Btn_Part childClass in UIPartsListGrid.gameObject.GetComponentsInChildren<SVItem_Btn_Part>())
		{
			theChildArray[theArraySize] = childClass.gameObject; 
			theArraySize ++;
		}
		for(int i = 0;i < theArraySize;i ++)
		{
			theChildArray[i].transform.parent = null;
			Destroy(theChildArray[i]);
		}
	}


	public void InitPartsList(int theTabIndex)
	{
		// Because old items are detached here, later GetComponentsInChildren calls in the same
		// frame, such as ReFlashPartsApplied, find only the new items even though the old ones are
		// not destroyed yet.
		ClearPartsList();
		UpGradeTabIndex = theTabIndex;
		// Each upgrade gets one button labelled with its name and type. An empty upgrades array
		// leaves the grid empty.
		Upgrade[] theUpArray = StoreManager.instance.GetWIBySaveStr(PlayerEquipManager.instance.GetEquipedWeaponName()).upgrades;

		for(int i = 0; i < theUpArray.Length; i ++)
		{
			GameObject Inst_BtnPart = Instantiate(PartsItemGO_UIGL) as GameObject;
			Inst_BtnPart.GetComponent<SVItem_Btn_Part>().SetPart(theUpArray[i].upgradeName +"  :  "+ theUpArray[i].upgradeType, theUpArray[i],StoreManager.instance.GetWIBySaveStr(PlayerEquipManager.instance.GetEquipedWeaponName()));
			Inst_BtnPart.transform.parent = UIPartsListGrid.transform;
			// Setting transform.parent keeps the world transform, so the local position, rotation
			// and scale are reset to identity before Reposition lays the items out.
			Inst_BtnPart.transform.localPosition = new Vector3(0 , 0 , 0);
			Inst_BtnPart.transform.localEulerAngles = new Vector3(0 , 0 , 0);
			Inst_BtnPart.transform.localScale = new Vector3(1,1,1);
		}
		
		UIPartsListGrid.Reposition();
	}


	public void ReFlashPartsList(int theTabIndex)
	{
	}

	public void ReFlashPartsUnLock()
	{
		foreach(SVItem_Btn_Part childClass in UIPartsListGrid.gameObject.GetComponentsInChildren<SVItem_Btn_Part>())
		{
			childClass.ReFlashUnLockPart();
		}
	}

	public void ReFlashPartsApplied()
	{
		foreach(SVItem_Btn_Part childClass in UIPartsListGrid.gameObject.GetComponentsInChildren<SVItem_Btn_Part>())
		{
			childClass.ReFlashAppliedPart();
		}
	}


	public void SetGunBasicDetail(WeaponInfo theWI)
	{
		// The stars are read from the GunScript on the weapon's own GameObject, and
		// GUI_GunShop_Manager converts each stat to a star count.
		GunScript theOwnUpgradeGun = (GunScript)theWI.gameObject.GetComponent("GunScript");
		BasicRange = GUI_GunShop_Manager.instance.RangeToStar(theOwnUpgradeGun);
		BasicDMG = GUI_GunShop_Manager.instance.DMGToStar(theOwnUpgradeGun);
		BasicFRATE = GUI_GunShop_Manager.instance.F_RATEToStar(theOwnUpgradeGun);
		BasicReLoad = GUI_GunShop_Manager.instance.ReLoadToStar(theOwnUpgradeGun);
	}


	public void ReFlashGunDetail()
	{
		// Passes 0 as the second value, where the two-argument overload passes the given weapon's
		// own stars.
		UIGunDetailStarAccur.GetComponent<Grid_Detail_Star>().SetStars(BasicRange,0);
		UIGunDetailStarDmg.GetComponent<Grid_Detail_Star>().SetStars(BasicDMG,0);
		UIGunDetailStarF_Rate.GetComponent<Grid_Detail_Star>().SetStars(BasicFRATE,0);
		UIGunDetailStarReLoad.GetComponent<Grid_Detail_Star>().SetStars(BasicReLoad,0);
	}
	public void ReFlashGunDetail(WeaponInfo theWI,Upgrade theUp)
	{
		GunScript theOwnUpgradeGun = (GunScript)theWI.gameObject.GetComponent("GunScript");
		UIGunDetailStarAccur.GetComponent<Grid_Detail_Star>().SetStars(BasicRange,GUI_GunShop_Manager.instance.RangeToStar(theOwnUpgradeGun));
		UIGunDetailStarDmg.GetComponent<Grid_Detail_Star>().SetStars(BasicDMG,GUI_GunShop_Manager.instance.DMGToStar(theOwnUpgradeGun));
		UIGunDetailStarF_Rate.GetComponent<Grid_Detail_Star>().SetStars(BasicFRATE,GUI_GunShop_Manager.instance.F_RATEToStar(theOwnUpgradeGun));
		UIGunDetailStarReLoad.GetComponent<Grid_Detail_Star>().SetStars(BasicReLoad,GUI_GunShop_Manager.instance.ReLoadToStar(theOwnUpgradeGun));

		// Purchase state is stored under the weapon's save string, an underscore and the upgrade's
		// save string. An unbought upgrade shows its price panel and a bought one hides it.
		if(!StoreManager.instance.IfUpGradeBuyed(theWI.GetSaveStr() + "_" + theUp.GetSaveStr()))
		{
			SetPartPricePanel(theUp);
		}
		else
		{
			UIPartPrice.gameObject.SetActive(false);
		}
	}
	public void SetPartPricePanel(Upgrade theUp)
	{
		UIPartPrice.gameObject.SetActive(true);

		// Both buy buttons get only the upgrade's save string. The cash price is cast to int and
		// the gold price is passed as is.
		UIPartPrice.gameObject.GetComponentInChildren<Btn_UpGradeCashBuy>().SetEquipToSale(theUp.GetSaveStr(),(int)theUp.buyPrice);
		UIPartPrice.gameObject.GetComponentInChildren<Btn_UpGradeGoldBuy>().SetEquipToSale(theUp.GetSaveStr(),theUp.buyGoldPrice);
	}
}
