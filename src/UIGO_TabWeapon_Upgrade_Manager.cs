/*
 * Shows the upgrade screen for one part of the weapon chosen on the weapon tab: current stats, a
 * preview of the one stat the selected part improves, the materials and cash the next upgrade
 * costs, and new markers. The weapon comes from the static name on UIGO_TabWeapon_Weapon_Manager
 * and the part from the static SelectedPartIndex, which part buttons set from their UIGO_Param.
 * SetPanel runs again on enable, on part click and after a successful upgrade, so the display
 * follows the stored part level.
 */
using UnityEngine;
using System;

public class UIGO_TabWeapon_Upgrade_Manager : MonoBehaviour {
    public UILabel UILabel_WeaponName;
    public GameObject[] UIGO_CostUnitArray;
    public UILabel UILabel_CashCost;
    public UIButton[] UIBtn_PartArray;
    public UIButton UIBtn_Upgrade;

    public UILabel UILabel_Range;
    public UILabel UILabel_Dmg;
    public UILabel UILabel_F_Rate;
    public UILabel UILabel_Reload;
    public UILabel UILabel_AMMO;

    /// <summary>
    /// Part indexes run from 1 to 4 as SetWeaponProperty and SetCost use them; being static, the
    /// choice survives disabling the panel, but Init resets it to 1.
    /// </summary>
    public static int SelectedPartIndex = 1;

    void Start () {
		Init();
	}
	void Init () {
        SelectedPartIndex = 1;

        for (int i = 0; i < UIBtn_PartArray.Length; i++) {
            UIEventListener.Get(UIBtn_PartArray[i].gameObject).onClick = PartBtnOnClick;
        }
        UIEventListener.Get(UIBtn_Upgrade.gameObject).onClick = UpgradeBtnOnClick;
        // Unity calls OnEnable before Start, so on first activation the panel is drawn from the
        // selected weapon name and then again here from the equipped weapon.
        SetPanel(PlayerEquipManager.instance.GetEquipedWeaponName(), SelectedPartIndex);
	}
	void OnEnable () {
        UIGO_MainGUIManager.instance.SetTitle("Upgrade");
        UIGO_MainGUIManager.instance.SetCurrentHierarchyUI(gameObject);
        SetPanel(UIGO_TabWeapon_Weapon_Manager.SelectedWeaponNameStr, SelectedPartIndex);

        SetNewSign();
    }
    void PartBtnOnClick(GameObject theGO) {
        // A non-integer parameter throws here, before the panel or markers are updated.
        SelectedPartIndex = int.Parse(theGO.GetComponent<UIGO_Param>().ParamArray[0]);
        SetPanel(UIGO_TabWeapon_Weapon_Manager.SelectedWeaponNameStr, SelectedPartIndex);

        //set sign
        Game_Utility.SwitchUINewSign(theGO, false);
        // Recomputed because the upgrade button's marker depends on whether the newly selected
        // part is the one flagged in the weapon's new info.
        SetNewSignOFBtnUpgrade();
    }
    void UpgradeBtnOnClick(GameObject theGO) {
        // The panel is redrawn only when the upgrade call reports success; the button's new sign
        // is cleared either way.
        if(Game_Common.WeaponSystemManager.UpgradeWeaponPart(UIGO_TabWeapon_Weapon_Manager.SelectedWeaponNameStr, SelectedPartIndex)){
            SetPanel(UIGO_TabWeapon_Weapon_Manager.SelectedWeaponNameStr, SelectedPartIndex);
        }

        //set sign
        Game_Utility.SwitchUINewSign(theGO, false);
    }

    void SetPanel(string theWeaponNameStr, int thePartIndex) {
        int aPartLv = 1;

        // The dictionary indexer throws if the weapon has no strengthen data; when it succeeds the
        // initial 1 is always overwritten.
        aPartLv = Game_Common.PlayerDataManager.WeaponStrengthenDataDict[theWeaponNameStr].GetLv(thePartIndex);

        UILabel_WeaponName.text = theWeaponNameStr;

        SetWeaponProperty(theWeaponNameStr, thePartIndex);
        SetCost(thePartIndex, aPartLv);
    }
    void SetWeaponProperty(string theWeaponNameStr, int thePartIndex) {
        WeaponSystemManager.WeaponPropertyDisplay aCurrentWPD = Game_Common.WeaponSystemManager.GetCurrentWPD( StoreManager.instance.GetWIBySaveStr(theWeaponNameStr) );
        WeaponSystemManager.WeaponPropertyDisplay aUpgradeWPD = Game_Common.WeaponSystemManager.GetUpgradeWPD(StoreManager.instance.GetWIBySaveStr(theWeaponNameStr), thePartIndex);

        UILabel_Range.text = aCurrentWPD.range.ToString();
        UILabel_Range.color = Color.white;
        UILabel_Dmg.text = aCurrentWPD.dmg.ToString(); 
        UILabel_Dmg.color = Color.white;
        UILabel_F_Rate.text = aCurrentWPD.f_rate.ToString();
        UILabel_F_Rate.color = Color.white;
        UILabel_Reload.text = aCurrentWPD.reload.ToString();
        UILabel_Reload.color = Color.white;
        UILabel_AMMO.text = aCurrentWPD.ammo.ToString();
        UILabel_AMMO.color = Color.white;
        // All labels were just reset to plain white values; only the stat of the selected part
        // gets " -> next" in green, e.g. part 2 with fire rate 5 and upgraded 6 shows "5 -> 6".
        // Range is never previewed, and an index outside 1 to 4 previews nothing.
        switch (thePartIndex) {
            case 1:
                UILabel_Dmg.text += " -> " + aUpgradeWPD.dmg.ToString();
                UILabel_Dmg.color = Color.green;
                break;
            case 2:
                UILabel_F_Rate.text += " -> " + aUpgradeWPD.f_rate.ToString();
                UILabel_F_Rate.color = Color.green;
                break;
            case 3:
                UILabel_Reload.text += " -> " + aUpgradeWPD.reload.ToString();
                UILabel_Reload.color = Color.green;
                break;
            case 4:
                UILabel_AMMO.text += " -> " + aUpgradeWPD.ammo.ToString();
                UILabel_AMMO.color = Color.green;
                break;
        }
    }
    void SetCost(int thePartIndex, int thePartLv) {
        // Each part owns a block of seven material ids starting at (part-1)*7+1; e.g. part 3 gives
        // offset 14, so cost units show ids 15, 16 and onward, one per unit. Cost rows are indexed
        // by level minus 1, so level 1 reads the first row.
        int aStuffIndex = (thePartIndex - 1) * 7;

        for (int i = 0; i < UIGO_CostUnitArray.Length; i++) {
            SetCostUnit(UIGO_CostUnitArray[i], aStuffIndex + i + 1, thePartLv);
        }

        UILabel_CashCost.text = Game_Common.DataManager.WeaponPartUpgradeCostArray[thePartLv - 1].CashCost.ToString();
    }
    void SetCostUnit(GameObject theUnitGO, int thePartStuffId, int thePartLv) {
        int aHaveStuffNum = 0;
        // The required count is taken from the level's cost row at the material's quality type;
        // material ids are 1-based, hence the -1 into PartStuffArray.
        int aNeedStuffNum = Game_Common.DataManager.WeaponPartUpgradeCostArray[thePartLv - 1].StuffCostArray[Game_Common.DataManager.PartStuffArray[thePartStuffId-1].QualityType];
        
        aHaveStuffNum = Game_Common.PlayerDataManager.GetGameItemNum(DataManager.EItemType.PartStuff, thePartStuffId);
        theUnitGO.transform.Find("Label_Name").GetComponent<UILabel>().text = Game_Common.DataManager.PartStuffArray[thePartStuffId - 1].Name;
        theUnitGO.transform.Find("Label_Have").GetComponent<UILabel>().text = aHaveStuffNum.ToString();
        theUnitGO.transform.Find("Label_Cost").GetComponent<UILabel>().text = "/ " + aNeedStuffNum.ToString();
        theUnitGO.transform.Find("Sprite").GetComponent<UISprite>().spriteName = Game_Common.DataManager.PartStuffArray[thePartStuffId - 1].ArtResource;

        // The owned count turns red only when it is below the requirement; an equal count stays
        // white.
        if (aNeedStuffNum > aHaveStuffNum) {
            theUnitGO.transform.Find("Label_Have").GetComponent<UILabel>().color = Color.red;
        } else {
            theUnitGO.transform.Find("Label_Have").GetComponent<UILabel>().color = Color.white;
        }
    }

    void SetNewSign() {
        SetNewSignOFPartList();
        SetNewSignOFBtnUpgrade();
    }
    void SetNewSignOFPartList() {
        // The parent of the first part button is treated as the list, so every child must carry a
        // UIGO_Param whose first entry is an integer.
        GameObject aPartListGO = UIBtn_PartArray[0].transform.parent.gameObject;
        if (Game_Common.WeaponSystemManager.CurrentWeaponNewInfo == null) {
            return;
        }
        for (int i = 0; i < aPartListGO.transform.childCount; i++) {
            GameObject aPartBtnGO = aPartListGO.transform.GetChild(i).gameObject;
            int aPartIndex = int.Parse(aPartBtnGO.GetComponent<UIGO_Param>().ParamArray[0]);

            // The loop stops at the matching part, so buttons after it keep whatever marker they
            // already had.
            if (aPartIndex == Game_Common.WeaponSystemManager.CurrentWeaponNewInfo.PartIndex) {
                Game_Utility.SwitchUINewSign(aPartBtnGO, true);
                break;
            } else {
                Game_Utility.SwitchUINewSign(aPartBtnGO, false);
            }
        }
    }
    void SetNewSignOFBtnUpgrade() {
        bool aBool = false;

        if (Game_Common.WeaponSystemManager.CurrentWeaponNewInfo != null) {
            // The upgrade button's marker shows only when the selected part is the part flagged in
            // the weapon's new info.
            if (SelectedPartIndex == Game_Common.WeaponSystemManager.CurrentWeaponNewInfo.PartIndex) {
                aBool = true;
            }
        }
        Game_Utility.SwitchUINewSign(UIBtn_Upgrade.gameObject, aBool);
    }
}
