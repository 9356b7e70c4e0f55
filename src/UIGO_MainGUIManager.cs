/*
 * A singleton that keeps the main menu's tab, bar and panel managers. It marks the weapon tab when
 * an upgrade is possible and opens or closes the buy-money and config panels. It tracks the
 * current hierarchy screen so Back can return to that screen's parent. Awake publishes the
 * instance. Start initialises equipment, opens the battle tab and refreshes the player bar.
 */
using UnityEngine;
using LitJson;

public class UIGO_MainGUIManager : MonoBehaviour {
	/// <summary>
	/// Set in Awake, so other scripts can reach it from their Start methods onward.
	/// </summary>
	static public UIGO_MainGUIManager instance;

	public UILabel UI_tabsTitle;
	
	public UIGO_TabBattle_Manager UIGO_TabBattle_Manager;
	public UIGO_TabWeapon_Manager UIGO_TabWeapon_Manager;
	public UIGO_TabShop_Manager UIGO_TabShop_Manager;
	public UIGO_TabArena_Manager UIGO_TabArena_Manager;
	public UIGO_BuyMoney_Manager UIGO_BuyMoney_Manager;
	public UIGO_PlayerBar_Manager UIGO_PlayerBar_Manager;
	public UIGO_Config_Manager UIGO_Config_Manager;
	
	public UIGO_ButtomTabs_Manager UIGO_ButtomTabs_Manager;

	public UIGO_Hierarchy CurrentHierarchyUI;

	void OnEnable()
	{
		// Re-checks for possible upgrades every time the menu is enabled. This also happens on the
		// first enable, which comes before Start.
		SetNewSign();
	}

	void Awake () {
		instance = this;
	}

	// Use this for initialization
	void Start () {
		Init();
	}

	public void SetNewSign()
	{
		// This only switches the sign on. When nothing can be upgraded, it leaves the sign as it
		// was.
		if(Game_Common.WeaponSystemManager.IsAnyNew())
		{
			Game_Utility.SwitchUINewSign(UIGO_ButtomTabs_Manager.UIBtn_Weapon.gameObject, true);
		}
	}

	/// <summary>
	/// Equipment is initialised before any tab opens, because the weapon tabs read the equipped
	/// weapon name.
	/// </summary>
	void Init()
	{
		PlayerEquipManager.instance.Init();
		UIGO_TabBattle_Manager.gameObject.SetActive(true);
		UIGO_PlayerBar_Manager.Refresh();
	}

	public void SetTitle(string theStr)
	{
		UI_tabsTitle.text = theStr;
	}

	public void SetBuyMoneyPanel(bool isOpen)
	{
		UIGO_BuyMoney_Manager.gameObject.SetActive(isOpen);
	}

	public void SetConfigPanel(bool isOpen)
	{
		UIGO_Config_Manager.gameObject.SetActive(isOpen);
	}

	/// <summary>
	/// Hides the current screen and shows its parent, but CurrentHierarchyUI itself is not moved to
	/// the parent here. With no current screen or no parent, nothing happens.
	/// </summary>
	public void BackToHierarchyUI()
	{
		if(null != CurrentHierarchyUI && null != CurrentHierarchyUI.Parent)
		{
			CurrentHierarchyUI.gameObject.SetActive(false);
			CurrentHierarchyUI.Parent.gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// A GameObject without a UIGO_Hierarchy component clears the current screen, which makes Back
	/// do nothing.
	/// </summary>
	public void SetCurrentHierarchyUI(GameObject theGO)
	{
		UIGO_Hierarchy tempHierarchy;

		tempHierarchy = theGO.GetComponent<UIGO_Hierarchy>();

		if(null != tempHierarchy)
		{
			CurrentHierarchyUI = tempHierarchy;
		}
		else
		{
			CurrentHierarchyUI = null;
		}
	}
}
