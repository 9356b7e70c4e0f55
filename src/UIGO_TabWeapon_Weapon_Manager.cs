/*
 * Runs the weapon tab: a list of weapon buttons, the stats of the selected weapon, buy or ammo
 * controls depending on ownership, and links to the upgrade and part screens. Selecting a weapon
 * strips applied upgrades from the equipped weapon, equips the chosen one on the store, reapplies
 * its own applied upgrades and shows it, so the preview model matches the stat labels. The
 * selected name lives in the static SelectedWeaponNameStr, which the upgrade screen also reads.
 * Start fills the buttons from WeaponSystemManager.WeaponNameStrArray, then after half a second
 * simulates a click on the equipped weapon's button.
 */
using UnityEngine;
using System;
using System.Collections;

public class UIGO_TabWeapon_Weapon_Manager : MonoBehaviour {
    /// <summary>
    /// Set at the end of Init; OnEnable skips its refresh until then, because Unity calls OnEnable
    /// before Start.
    /// </summary>
    bool IsInited = false;

    /// <summary>
    /// Optional camera switched on and off with this panel; a null reference is skipped.
    /// </summary>
    public GameObject ShowGoodsCameraGO;

    public UIPanel UIPanel_WeaponList;
    public UIButton[] UIBtn_WeaponArray;
    public UIButton UIBtn_Upgrade;
    public UIButton UIBtn_Part;

    public UILabel UILabel_Range;
    public UILabel UILabel_Dmg;
    public UILabel UILabel_F_Rate;
    public UILabel UILabel_Reload;
    public UILabel UILabel_AMMO;

    public GameObject UIGO_UnOwnPanel;
    public GameObject UIGO_OwnedPanel;

    public UIButton UIBtn_CashBuy;
    public UIButton UIBtn_GoldBuy;
    public UIButton UIBtn_BuyBullet;
    public UILabel UILabel_BulletNum;

    public static string SelectedWeaponNameStr;

    void Start () {
		Init();
	}
	void Init () {
        //set handlers
        for (int i = 0; i < UIBtn_WeaponArray.Length; i++) {
            UIEventListener.Get(UIBtn_WeaponArray[i].gameObject).onClick = WeaponBtnOnClick;
            // Button i gets name i from WeaponNameStrArray, so that array needs at least as many
            // entries as there are buttons. The name goes both into the label and into a fresh
            // one-element UIGO_Param, which the click handlers and SetWeaponList read.
            UIBtn_WeaponArray[i].transform.Find("Label").GetComponent<UILabel>().text = WeaponSystemManager.WeaponNameStrArray[i];
            UIBtn_WeaponArray[i].gameObject.GetComponent<UIGO_Param>().ParamArray = new string[1];
            UIBtn_WeaponArray[i].gameObject.GetComponent<UIGO_Param>().ParamArray[0] = WeaponSystemManager.WeaponNameStrArray[i];
        }
        UIEventListener.Get(UIBtn_Upgrade.gameObject).onClick = UpgradeBtnOnClick;
        UIEventListener.Get(UIBtn_Part.gameObject).onClick = PartBtnOnClick;
        UIEventListener.Get(UIBtn_CashBuy.gameObject).onClick = CashBuyBtnOnClick;
        UIEventListener.Get(UIBtn_GoldBuy.gameObject).onClick = GoldBuyBtnOnClick;
        UIEventListener.Get(UIBtn_BuyBullet.gameObject).onClick = BuyBulletBtnOnClick;

        //set panel
        SetPanel(PlayerEquipManager.instance.GetEquipedWeaponName(), StoreManager.instance.GetWIBySaveStr(PlayerEquipManager.instance.GetEquipedWeaponName()));

        // The coroutine finishes half a second later, but IsInited is set right away, so
        // SelectedWeaponNameStr can still be unset when OnEnable next runs.
        StartCoroutine(EquipWeapon(0.5f));
        IsInited = true;

        SetNewSign();
    }
    void SetNewSign() {
        SetNewSignOFWeaponList();
        SetNewSignOFBtnUpgrade();
    }
    void SetNewSignOFBtnUpgrade() {
        bool aBool = false;

        if (Game_Common.WeaponSystemManager.CurrentWeaponNewInfo != null) {
            // The marker is considered only while the upgrade button is active and the selected
            // weapon is the one named in the new info.
            if (UIBtn_Upgrade.gameObject.activeSelf) {
                if (SelectedWeaponNameStr == Game_Common.WeaponSystemManager.CurrentWeaponNewInfo.WeaponHaveNewNameStr) {
                    aBool = true;
                }
            }
        }
        Game_Utility.SwitchUINewSign(UIBtn_Upgrade.gameObject, aBool);
    }
    void SetNewSignOFWeaponList() {
        GameObject aWeaponListGO = UIBtn_WeaponArray[0].transform.parent.gameObject;
        if (Game_Common.WeaponSystemManager.CurrentWeaponNewInfo == null) {
            return;
        }
        for (int i = 0; i < aWeaponListGO.transform.childCount; i++) {
            GameObject aWeaponBtnGO = aWeaponListGO.transform.GetChild(i).gameObject;
            // Matching uses the label text, which Init set to the weapon name.
            string aWeaponName = aWeaponBtnGO.transform.Find("Label").GetComponent<UILabel>().text;

            if (aWeaponName == Game_Common.WeaponSystemManager.CurrentWeaponNewInfo.WeaponHaveNewNameStr) {
                // Scrolls the list to the weapon with new info and stops; buttons after the match
                // keep their current marker.
                Game_Utility.SetScrollViewOffset(UIPanel_WeaponList, aWeaponBtnGO);
                Game_Utility.SwitchUINewSign(aWeaponBtnGO, true);
                break;
            } else {
                Game_Utility.SwitchUINewSign(aWeaponBtnGO, false);
            }
        }
    }

    void OnEnable () {
        UIGO_MainGUIManager.instance.SetTitle("Weapon");
        UIGO_MainGUIManager.instance.SetCurrentHierarchyUI(gameObject);
        if (null != ShowGoodsCameraGO) {
            ShowGoodsCameraGO.SetActive(true);
        }

        if (IsInited) {
            // SelectedWeaponNameStr stays null until the delayed EquipWeapon assigns it, so a
            // re-enable in that window skips the refresh.
            if (SelectedWeaponNameStr == null) {
                return;
            }
            SetWeaponProperty(SelectedWeaponNameStr);

            SetNewSign();
        }
    }
    void OnDisable() {
        if (null != ShowGoodsCameraGO) {
            ShowGoodsCameraGO.SetActive(false);
        }
    }

    /// <summary>
    /// The stat labels come from the name and the buy or ammo area from the WeaponInfo, so callers
    /// pass both for the same weapon.
    /// </summary>
    void SetPanel(string theWeaponNameStr, WeaponInfo theWeaponInfoJS) {
        //weapon list
        SetWeaponList();

        //weapon property
        SetWeaponProperty(theWeaponNameStr);

        //set option
        SetOption(theWeaponInfoJS);
    }
    void SetWeaponList() {
        string aEquipedWeaponName = PlayerEquipManager.instance.GetEquipedWeaponName();
        for (int i = 0; i < UIBtn_WeaponArray.Length; i++) {
            UIGO_Param aParam = UIBtn_WeaponArray[i].gameObject.GetComponent<UIGO_Param>();
            bool aBool = false;

            // Only the button whose parameter equals the equipped weapon's name shows the equipped
            // sprite.
            if (aEquipedWeaponName == aParam.ParamArray[0]) {
                aBool = true;
            }
            UIBtn_WeaponArray[i].transform.Find("Sprite_Equiped").gameObject.SetActive(aBool);
        }
    }
    void SetWeaponProperty(string theWeaponNameStr) {
        WeaponSystemManager.WeaponPropertyDisplay aCurrentWPD = Game_Common.WeaponSystemManager.GetCurrentWPD(StoreManager.instance.GetWIBySaveStr(theWeaponNameStr));

        UILabel_Range.text = aCurrentWPD.range.ToString();
        UILabel_Dmg.text = aCurrentWPD.dmg.ToString();
        UILabel_F_Rate.text = aCurrentWPD.f_rate.ToString();
        UILabel_Reload.text = aCurrentWPD.reload.ToString();
        UILabel_AMMO.text = aCurrentWPD.ammo.ToString();
    }
    void SetOption(WeaponInfo theWeaponInfoJS) {
        // Owned weapons show ammo controls and the upgrade marker; unowned ones show their cash
        // and gold prices.
        if (theWeaponInfoJS.owned) {
            UIGO_UnOwnPanel.SetActive(false);
            UIGO_OwnedPanel.SetActive(true);

            SetBullet(theWeaponInfoJS);
            SetNewSignOFBtnUpgrade();
        } else {
            UIBtn_CashBuy.transform.Find("Label").GetComponent<UILabel>().text = theWeaponInfoJS.buyPrice.ToString();
            UIBtn_GoldBuy.transform.Find("Label").GetComponent<UILabel>().text = theWeaponInfoJS.buyGoldPrice.ToString();

            UIGO_UnOwnPanel.SetActive(true);
            UIGO_OwnedPanel.SetActive(false);
        }
    }
    void SetBullet(WeaponInfo theWeaponInfoJS) {
        // Clip count and ammo price come from the primary gun script on the weapon's object; the
        // clip count is rounded for display.
        GunScript aGunScript = (GunScript)theWeaponInfoJS.gameObject.GetComponent("GunScript");
        aGunScript = aGunScript.GetPrimaryGunScript();
        UIBtn_BuyBullet.transform.Find("Label_Price").GetComponent<UILabel>().text = theWeaponInfoJS.ammoPrice.ToString();
        UILabel_BulletNum.text = string.Empty + Mathf.Round(aGunScript.clips);
    }

    void UpgradeBtnOnClick(GameObject theGO) {
        Game_Utility.SwitchUINewSign(theGO, false);
        Game_Utility.OpenUIPanel(UIGO_MainGUIManager.instance.UIGO_TabWeapon_Manager.gameObject, UIGO_MainGUIManager.instance.UIGO_TabWeapon_Manager.UIGO_TabWeapon_Upgrade_Manager.gameObject);
    }
    void PartBtnOnClick(GameObject theGO) {
        Game_Utility.OpenUIPanel(UIGO_MainGUIManager.instance.UIGO_TabWeapon_Manager.gameObject, UIGO_MainGUIManager.instance.UIGO_TabWeapon_Manager.UIGO_TabWeapon_Part_Manager.gameObject);
    }
    void BuyBulletBtnOnClick(GameObject theGO) {
        // Ammo is bought for the equipped weapon, not the selected one, and nothing happens once
        // clips have reached maxClips.
        WeaponInfo aCurrentWeaponInfo = StoreManager.instance.GetWIBySaveStr(PlayerEquipManager.instance.GetEquipedWeaponName());
        GunScript aGunScript = (GunScript)aCurrentWeaponInfo.gameObject.GetComponent("GunScript");

        aGunScript = aGunScript.GetPrimaryGunScript();

        if (aGunScript.maxClips <= aGunScript.clips) {
            return;
        } else {
            StoreManager.instance.CashBuyAMMO(aCurrentWeaponInfo.GetSaveStr(), aCurrentWeaponInfo.ammoPrice);
            SetBullet(aCurrentWeaponInfo);
        }
    }
    void CashBuyBtnOnClick(GameObject theGO) {
        WeaponInfo aWeaponInfo = StoreManager.instance.GetWIBySaveStr(SelectedWeaponNameStr);


        // On success the gun use is saved and the panel redrawn; the gold path below redraws
        // without saving and logs analytics whatever the result.
        if(StoreManager.instance.CashBuyWeapon(SelectedWeaponNameStr, aWeaponInfo.buyPrice)){
            PlayerEquipManager.instance.SaveGunUse();
            SetPanel(SelectedWeaponNameStr, aWeaponInfo);
        }
    }
    void GoldBuyBtnOnClick(GameObject theGO) {
        WeaponInfo aWeaponInfo = StoreManager.instance.GetWIBySaveStr(SelectedWeaponNameStr);

        if (StoreManager.instance.GoldBuyWeapon(SelectedWeaponNameStr, aWeaponInfo.buyGoldPrice)) {
            SetPanel(SelectedWeaponNameStr, aWeaponInfo);
        }
        AnalysisInOne.LogEvent("Gun Gold Buy Btn Click", new AnalysisInOne.Parameter("Product", SelectedWeaponNameStr), new AnalysisInOne.Parameter("Page", "Tabs_GunShop"));
    }
    void WeaponBtnOnClick(GameObject theGO) {
        string aWeaponNameStr = theGO.GetComponent<UIGO_Param>().ParamArray[0];
        WeaponInfo aWeponInfo = StoreManager.instance.GetWIBySaveStr(aWeaponNameStr);
        SelectedWeaponNameStr = aWeaponNameStr;

        // Order matters: upgrades of the currently equipped weapon are removed first, then the
        // chosen weapon is equipped, and each upgrade flagged applied has the flag cleared so
        // ApplyUpgrade runs, after which the flag is set back to true.
        ClearWeaponUpGrades();
        StoreManager.instance.GetStoreJS().equipWeapon(aWeponInfo, 0);
        for (int i = 0; i < aWeponInfo.upgrades.Length; i++) {
            if (aWeponInfo.upgrades[i].applied) {
                aWeponInfo.upgrades[i].applied = false;
                aWeponInfo.upgrades[i].ApplyUpgrade();
                // The weapon is hidden after each reapplied upgrade and shown once after the loop.
                PlayerWeapons.HideWeaponInstant();
                aWeponInfo.updateApplied();
                aWeponInfo.upgrades[i].applied = true;
            }
        }
        PlayerWeapons.ShowWeapon();

        // Only an owned weapon is saved as in use; an unowned one is just previewed.
        if (aWeponInfo.owned) {
            PlayerEquipManager.instance.SaveGunUse();
        }
        SetPanel(SelectedWeaponNameStr, aWeponInfo);

        //new sign
        Game_Utility.SwitchUINewSign(theGO, false);
    }
    /// <summary>
    /// Works on the equipped weapon: it is equipped, each applied upgrade is removed with its
    /// applied flag set to true again only when that upgrade is owned, and the weapon is unequipped
    /// at the end.
    /// </summary>
    void ClearWeaponUpGrades() {
        WeaponInfo aWeponInfo = StoreManager.instance.GetWIBySaveStr(PlayerEquipManager.instance.GetEquipedWeaponName());
        StoreManager.instance.GetStoreJS().equipWeapon(aWeponInfo, 0);
        for (int i = 0; i < aWeponInfo.upgrades.Length; i++) {
            if (aWeponInfo.upgrades[i].applied) {
                aWeponInfo.upgrades[i].RemoveUpgrade();
                PlayerWeapons.HideWeaponInstant();
                aWeponInfo.updateApplied();
                if (aWeponInfo.upgrades[i].owned) {
                    aWeponInfo.upgrades[i].applied = true;
                }
            }
        }
        PlayerWeapons.ShowWeapon();
        StoreManager.instance.GetStoreJS().unEquipWeapon(aWeponInfo, 0);
    }
    /// <summary>
    /// Clears upgrades, waits, then finds the button for the equipped weapon and reuses
    /// WeaponBtnOnClick; if no button matches, the name is still stored but no click runs.
    /// </summary>
    IEnumerator EquipWeapon(float theTime) {
        ClearWeaponUpGrades();
        yield return new WaitForSeconds(theTime);

        SelectedWeaponNameStr = PlayerEquipManager.instance.GetEquipedWeaponName();
        for (int i = 0; i < UIBtn_WeaponArray.Length; i++) {
            if (SelectedWeaponNameStr == UIBtn_WeaponArray[i].gameObject.GetComponent<UIGO_Param>().ParamArray[0]) {
                WeaponBtnOnClick(UIBtn_WeaponArray[i].gameObject);
                break;
            }
        }
    }
}
