/*
 * Wires the four bottom tab buttons so that a click shows exactly one of the four tab panels held
 * by the main GUI manager and hides the other three. Each handler also turns off the new sign on
 * the clicked button. Handlers are registered in Start, so all four button fields must be assigned
 * in the scene before then.
 */
using UnityEngine;

public class UIGO_ButtomTabs_Manager : MonoBehaviour {
    public UIButton UIBtn_Battle;
    public UIButton UIBtn_Weapon;
    public UIButton UIBtn_Shop;
    public UIButton UIBtn_Arena;


    void Start () {
		Init();
	}
    /// <summary>
    /// Assigning onClick with = replaces any delegate already on that listener instead of adding
    /// one, so running Init again still leaves a single handler per button.
    /// </summary>
    void Init() {
        UIEventListener.Get(UIBtn_Battle.gameObject).onClick = TabBattleBtnOnClick;
        UIEventListener.Get(UIBtn_Weapon.gameObject).onClick = TabWeaponBtnOnClick;
        UIEventListener.Get(UIBtn_Shop.gameObject).onClick = TabShopBtnOnClick;
        UIEventListener.Get(UIBtn_Arena.gameObject).onClick = TabArenaBtnOnClick;
    }
    /// <summary>
    /// Every handler sets all four panels explicitly, so the result does not depend on which tab
    /// was open before; adding a tab means adding a SetActive line to every handler.
    /// </summary>
    void TabBattleBtnOnClick(GameObject theGO) {
        Game_Utility.SwitchUINewSign(theGO, false);
        UIGO_MainGUIManager.instance.UIGO_TabBattle_Manager.gameObject.SetActive(true);
        UIGO_MainGUIManager.instance.UIGO_TabWeapon_Manager.gameObject.SetActive(false);
        UIGO_MainGUIManager.instance.UIGO_TabShop_Manager.gameObject.SetActive(false);
        UIGO_MainGUIManager.instance.UIGO_TabArena_Manager.gameObject.SetActive(false);
    }
    void TabWeaponBtnOnClick(GameObject theGO) {
        Game_Utility.SwitchUINewSign(theGO, false);
        UIGO_MainGUIManager.instance.UIGO_TabBattle_Manager.gameObject.SetActive(false);
        UIGO_MainGUIManager.instance.UIGO_TabWeapon_Manager.gameObject.SetActive(true);
        UIGO_MainGUIManager.instance.UIGO_TabShop_Manager.gameObject.SetActive(false);
        UIGO_MainGUIManager.instance.UIGO_TabArena_Manager.gameObject.SetActive(false);
    }
    void TabShopBtnOnClick(GameObject theGO) {
        Game_Utility.SwitchUINewSign(theGO, false);
        UIGO_MainGUIManager.instance.UIGO_TabBattle_Manager.gameObject.SetActive(false);
        UIGO_MainGUIManager.instance.UIGO_TabWeapon_Manager.gameObject.SetActive(false);
        UIGO_MainGUIManager.instance.UIGO_TabShop_Manager.gameObject.SetActive(true);
        UIGO_MainGUIManager.instance.UIGO_TabArena_Manager.gameObject.SetActive(false);
    }
    void TabArenaBtnOnClick(GameObject theGO) {
        Game_Utility.SwitchUINewSign(theGO, false);
        UIGO_MainGUIManager.instance.UIGO_TabBattle_Manager.gameObject.SetActive(false);
        UIGO_MainGUIManager.instance.UIGO_TabWeapon_Manager.gameObject.SetActive(false);
        UIGO_MainGUIManager.instance.UIGO_TabShop_Manager.gameObject.SetActive(false);
        UIGO_MainGUIManager.instance.UIGO_TabArena_Manager.gameObject.SetActive(true);
    }
}
