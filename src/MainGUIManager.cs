/*
 * Switches the main menu between a level tab, a gun shop tab, an upgrades tab and a money shop
 * tab. Each Open call first hides every tab, then shows one and asks that tab's manager to refresh
 * its panels. Start initializes the equipment manager before opening the tab named by
 * InitGUIState, because the gun and upgrade tabs read the equipped weapon right away. Those two
 * tabs also turn on the goods camera. They strip and then reapply the equipped weapon's upgrades
 * in a coroutine, and 0.1 s later refresh the tab's detail view from that weapon.
 */
using UnityEngine;
using System.Collections;

public class MainGUIManager : MonoBehaviour {

    public enum EInitGUIState {
        EIGS_Null = 0,
        EIGS_Level,
        EIGS_Gun,
        EIGS_UpGrade,
        EIGS_Shop,
    }

    /// <summary>
    /// Assigned in Awake, so other scripts can reach it from their Start.
    /// </summary>
    public static MainGUIManager instance;

    public Camera ShopGoodsCamera;

    /// <summary>
    /// Set in the Inspector; EIGS_Null matches no case in Start, so no tab is opened.
    /// </summary>
    public EInitGUIState InitGUIState;

    public GameObject UILevelGO;
    public UIPanel UILevelPanel;

    public GameObject UIGunShopGO;
    public UIPanel UIGunShopPanel;

    public GameObject UIUpgradesGO;
    public UIPanel UIUpgradesPanel;

    public GameObject UIMoneyGO;
    public UIPanel UIMoneyPanel;

    public UIPanel UINoMoneyTipsPanel;

    /// <summary>
    /// Reset in Awake and set true only when EquipWeapon has finished reapplying upgrades.
    /// </summary>
    private bool bWeaponEquiped;

    void Awake() 
    {
        instance = this;

        bWeaponEquiped = false;
    }

    void Start() 
    {
        AnalysisInOne.LogEvent("Tabs MainGUI Level");

        // Must run before the switch, since EquipWeapon calls ClearWeaponUpGrades at once and that
        // looks up the equipped weapon name.
        PlayerEquipManager.instance.Init();

        switch (InitGUIState) {
            case EInitGUIState.EIGS_Level:
                OpenLevelTab();
                break;
            case EInitGUIState.EIGS_Gun:
                OpenGunShopTab();
                break;
            case EInitGUIState.EIGS_UpGrade:
                OpenUpgradesTab();
                break;
            case EInitGUIState.EIGS_Shop:
                OpenMoneyTab();
                break;
        }
    }

    /// <summary>
    /// Leaves every tab, the goods camera and the tips panel inactive so that the calling Open
    /// method shows exactly one tab.
    /// </summary>
    void CloseAllTab() 
    {
        ShopGoodsCamera.gameObject.SetActive(false);

        UILevelGO.SetActive(false);
        UILevelPanel.gameObject.SetActive(false);

        UIGunShopGO.SetActive(false);
        UIGunShopPanel.gameObject.SetActive(false);

        UIUpgradesGO.SetActive(false);
        UIUpgradesPanel.gameObject.SetActive(false);

        UIMoneyGO.SetActive(false);
        UIMoneyPanel.gameObject.SetActive(false);

        CloseNoMoneyTips();
    }

    public void OpenLevelTab() 
    {
        CloseAllTab();
        ShopGoodsCamera.gameObject.SetActive(false);

        UILevelGO.SetActive(true);
        UILevelPanel.gameObject.SetActive(true);

        GUI_Level_Manager.instance.InitMoneyPanel();
    }

    public void OpenGunShopTab() 
    {
        CloseAllTab();
        ShopGoodsCamera.gameObject.SetActive(true);

        // ClearWeaponUpGrades runs synchronously here; only the reapply step waits 0.5 s.
        StartCoroutine(EquipWeapon(0.5f));

        UIGunShopGO.SetActive(true);
        UIGunShopPanel.gameObject.SetActive(true);

        GUI_GunShop_Manager.instance.InitMoneyPanel();

        // 0.6 s is 0.1 s after EquipWeapon's 0.5 s wait, so the detail panel reads the weapon
        // after its upgrades are back on.
        StartCoroutine(ReInitGunShopDetail(0.6f));

        AnalysisInOne.LogEvent("Tabs Gun Shop Display");
    }

    IEnumerator ReInitGunShopDetail(float theTime) 
    {
        yield return new WaitForSeconds(theTime);
        GUI_GunShop_Manager.instance.ReFlashGunDetail(StoreManager.instance.GetWIBySaveStr(PlayerEquipManager.instance.GetEquipedWeaponName()));
    }

    public void OpenUpgradesTab() 
    {
        CloseAllTab();
        ShopGoodsCamera.gameObject.SetActive(true);

        StartCoroutine(EquipWeapon(0.5f));

        UIUpgradesGO.SetActive(true);
        UIUpgradesPanel.gameObject.SetActive(true);

        GUI_UpGrade_Manager.instance.InitUpGradePanel();

        StartCoroutine(ReInitUpGradeDetail(0.6f));
    }

    IEnumerator ReInitUpGradeDetail(float theTime) 
    {
        yield return new WaitForSeconds(theTime);
        GUI_UpGrade_Manager.instance.SetGunBasicDetail(StoreManager.instance.GetWIBySaveStr(PlayerEquipManager.instance.GetEquipedWeaponName()));
        GUI_UpGrade_Manager.instance.ReFlashGunDetail();
    }

    public void OpenMoneyTab() 
    {
        // The goods camera stays off, as CloseAllTab left it, because this tab shows no weapon.
        CloseAllTab();

        UIMoneyGO.SetActive(true);
        UIMoneyPanel.gameObject.SetActive(true);

        GUI_MoneyShop_Manager.instance.InitMoneyPanel();
        GUI_MoneyShop_Manager.instance.InitItemPanel();

        AnalysisInOne.LogEvent("Tabs Money Shop Display");
    }

    public void OpenNoMoneyTips() 
    {
        // The tips panel is optional; with none assigned, both tips methods do nothing.
        if (null != UINoMoneyTipsPanel)
            UINoMoneyTipsPanel.gameObject.SetActive(true);
    }

    public void CloseNoMoneyTips() 
    {
        if (null != UINoMoneyTipsPanel)
            UINoMoneyTipsPanel.gameObject.SetActive(false);
    }

    /// <summary>
    /// Temporarily equips the weapon in slot 0 and removes each applied upgrade. The applied flag
    /// is then restored only for owned upgrades, which marks them for EquipWeapon to reapply.
    /// </summary>
    void ClearWeaponUpGrades() 
    {
        WeaponInfo WeaponInfoJS = StoreManager.instance.GetWIBySaveStr( PlayerEquipManager.instance.GetEquipedWeaponName() );

        StoreManager.instance.GetStoreJS().equipWeapon(WeaponInfoJS, 0);

        for (int i = 0; i < WeaponInfoJS.upgrades.Length; i++) 
        {
            if (WeaponInfoJS.upgrades[i].applied) {
                WeaponInfoJS.upgrades[i].RemoveUpgrade();

                PlayerWeapons.HideWeaponInstant();
                WeaponInfoJS.updateApplied();

                // For example, an applied and owned upgrade is removed but flagged applied again,
                // while an applied upgrade that is not owned stays cleared.
                if (WeaponInfoJS.upgrades[i].owned)
                    WeaponInfoJS.upgrades[i].applied = true;
            }
        }

        PlayerWeapons.ShowWeapon();
        StoreManager.instance.GetStoreJS().unEquipWeapon(WeaponInfoJS, 0);
    }

    /// <summary>
    /// Strips the upgrades, waits theTime seconds of scaled time, then re-equips and applies each
    /// upgrade still flagged applied.
    /// </summary>
    IEnumerator EquipWeapon(float theTime) 
    {
        ClearWeaponUpGrades();

        yield return new WaitForSeconds(theTime);
        WeaponInfo WeaponInfoJS = StoreManager.instance.GetWIBySaveStr(PlayerEquipManager.instance.GetEquipedWeaponName());

        StoreManager.instance.GetStoreJS().equipWeapon(WeaponInfoJS, 0);

        for (int i = 0; i < WeaponInfoJS.upgrades.Length; i++) {
            if (WeaponInfoJS.upgrades[i].applied) {
                // The flag is false during ApplyUpgrade and updateApplied and is set true
                // afterwards, so each upgrade ends applied as before.
                WeaponInfoJS.upgrades[i].applied = false;
                WeaponInfoJS.upgrades[i].ApplyUpgrade();

                PlayerWeapons.HideWeaponInstant();
                WeaponInfoJS.updateApplied();
                WeaponInfoJS.upgrades[i].applied = true;
            }
        }

        PlayerWeapons.ShowWeapon();

        bWeaponEquiped = true;
    }

}
