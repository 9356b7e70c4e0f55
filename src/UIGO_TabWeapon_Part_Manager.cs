/*
 * Lists the upgrades of the weapon selected in the weapon tab, and lets the player try, toggle and
 * buy them. Each enable turns on the preview camera, rebuilds the list, marks applied parts, shows
 * the equipped weapon's stats and hides the unowned panel; disabling turns the camera off.
 * Clicking a part records it in SelectedSVI and toggles it on the weapon. The click saves the gun
 * config if the part is owned, and shows the stats before and after. The cash and gold buttons act
 * on SelectedSVI, so a part must be clicked before buying.
 */
using UnityEngine;

//Control Weapon Part

public class UIGO_TabWeapon_Part_Manager : MonoBehaviour 
{
    //Weapon Part List
    public GameObject SVItemPrefabGO;
    public UIGrid UIGrid_PartList;
    public GameObject ShowGoodsCameraGO;
    
    //Unit_Info
    public UIButton UIBtn_CashBuy;
    public UIButton UIBtn_GoldBuy;
    public GameObject UIGO_UnOwnPanel;
    public UILabel UILabel_Cash;
    public UILabel UILabel_Gold;
    /// <summary>
    /// Set by the part click handler and read by both buy handlers. Init clears it on Start, so it
    /// is null until the first part click.
    /// </summary>
    private SVItem_WeaponPart SelectedSVI;
    
    //Weapon property.
    public UILabel UILabel_Range;
    public UILabel UILabel_Dmg;
    public UILabel UILabel_F_Rate;
    public UILabel UILabel_Reload;
    public UILabel UILabel_AMMO;
    
    void OnEnable()
    {
        UIGO_MainGUIManager.instance.SetTitle("Part");
        UIGO_MainGUIManager.instance.SetCurrentHierarchyUI( gameObject );
        // The null check lets the panel work in a scene with no preview camera.
        if( null != ShowGoodsCameraGO ){ShowGoodsCameraGO.SetActive(true);}
        
        SetPanel();
    }
    
    void OnDisable()
    {
        if( null != ShowGoodsCameraGO ){ShowGoodsCameraGO.SetActive(false);}
    }

    // Use this for initialization
    void Start () 
    {
        Init();
    }
    
    private void Init()
    {
        SelectedSVI = null;
        
        UIEventListener.Get( UIBtn_CashBuy.gameObject ).onClick = this.CashBuyBtnOnClick;
        UIEventListener.Get( UIBtn_GoldBuy.gameObject ).onClick = this.GoldBuyBtnOnClick;
    }
    
    private void SetPanel()
    {
        // The list must be rebuilt before SetPartList reads its children's flags.
        InitPartsList(0); 
        SetPartList();
        SetWeaponProperty( PlayerEquipManager.instance.GetEquipedWeaponName() );
        UIGO_UnOwnPanel.gameObject.SetActive(false);
    }

    private void SetPartList()
    {
        Transform traChild = null;

        for( int i = 0, n = UIGrid_PartList.transform.childCount; i < n; i++ )
        {
            traChild = UIGrid_PartList.transform.GetChild(i);
            SVItem_WeaponPart tempSVI_WeaponPart = traChild.gameObject.GetComponent<SVItem_WeaponPart>();
            // Every grid child must carry SVItem_WeaponPart; its equipped marker mirrors the
            // upgrade's applied flag.
            traChild.Find("Sprite_Equiped").gameObject.SetActive( tempSVI_WeaponPart.UpgradeJS.applied );
        }
    }
    
    private void SetOption( Upgrade theUpgradeJS )
    {
        // Cash price is cut to an int for display, as the buy handler charges it.
        UILabel_Cash.text = "" + (int)theUpgradeJS.buyPrice;//Upgrade JS
        UILabel_Gold.text = "" + theUpgradeJS.buyGoldPrice;//Upgrade JS
        // Called again after a successful buy, so the panel reflects whatever owned state the
        // purchase left.
        UIGO_UnOwnPanel.gameObject.SetActive( !theUpgradeJS.owned );
    }
    
    private void SetWeaponProperty( string theWeaponNameStr )
    {
        // Resolves the weapon info from its save string, then shows its current display stats in
        // white, with no comparison.
        WeaponSystemManager.WeaponPropertyDisplay tempCurrentWPD = Game_Common.WeaponSystemManager.GetCurrentWPD( StoreManager.instance.GetWIBySaveStr( theWeaponNameStr ) );
        
        UILabel_Range.text = tempCurrentWPD.range.ToString();
        UILabel_Range.color = Color.white;
        
        UILabel_Dmg.text = tempCurrentWPD.dmg.ToString();
        UILabel_Dmg.color = Color.white;
        
        UILabel_F_Rate.text = tempCurrentWPD.f_rate.ToString();
        UILabel_F_Rate.color = Color.white;
        
        UILabel_Reload.text = tempCurrentWPD.reload.ToString();
        UILabel_Reload.color = Color.white;
        
        UILabel_AMMO.text = tempCurrentWPD.ammo.ToString();
        UILabel_AMMO.color = Color.white;
    }

    private void SetWeaponProperty( WeaponSystemManager.WeaponPropertyDisplay theBaiscWPD, WeaponSystemManager.WeaponPropertyDisplay theAppliedWPD )
    {
        // Shows the basic stats in white. When an applied set is given, appends " -> new" in green
        // to every stat but range; for example, dmg 20 and 25 shows "20 -> 25".
        UILabel_Range.text = theBaiscWPD.range.ToString();
        UILabel_Range.color = Color.white;
        
        UILabel_Dmg.text = theBaiscWPD.dmg.ToString();
        UILabel_Dmg.color = Color.white;
        
        UILabel_F_Rate.text = theBaiscWPD.f_rate.ToString();
        UILabel_F_Rate.color = Color.white;
        
        UILabel_Reload.text = theBaiscWPD.reload.ToString();
        UILabel_Reload.color = Color.white;
        
        UILabel_AMMO.text = theBaiscWPD.ammo.ToString();
        UILabel_AMMO.color = Color.white;
        
        // Null is passed when the click removed the upgrade, so only the "before" figures appear.
        if( null != theAppliedWPD )
        {
            UILabel_Dmg.text += " -> " + theAppliedWPD.dmg.ToString();
            UILabel_Dmg.color = Color.green;
            
            UILabel_F_Rate.text += " -> " + theAppliedWPD.f_rate.ToString();
            UILabel_F_Rate.color = Color.green;
        
            UILabel_Reload.text += " -> " + theAppliedWPD.reload.ToString();
            UILabel_Reload.color = Color.green;
        
            UILabel_AMMO.text += " -> " + theAppliedWPD.ammo.ToString();
            UILabel_AMMO.color = Color.green;
        }
    }

    private void ClearPartsList()
    {
        // Always takes the last child. Detaching before Destroy matters because Destroy is
        // deferred to frame end, and without it childCount would not drop and the loop would not
        // end.
        while( 0 < UIGrid_PartList.transform.childCount )
        {
            GameObject tempSVItemPrefabGO = UIGrid_PartList.transform.GetChild( UIGrid_PartList.transform.childCount - 1 ).gameObject;
            tempSVItemPrefabGO.transform.parent = null;
            Destroy( tempSVItemPrefabGO );
        }
    }
    
    public void InitPartsList( int theTabIndex )
    {
        ClearPartsList();
        // The source is the weapon selected in the weapon tab, through its static
        // SelectedWeaponNameStr.
        Upgrade[] tempUpgradeJSArray = StoreManager.instance.GetWIBySaveStr( UIGO_TabWeapon_Weapon_Manager.SelectedWeaponNameStr ).upgrades;
        
        for( int i = 0; i < tempUpgradeJSArray.Length; i++ )
        {
            GameObject go = Instantiate( SVItemPrefabGO ) as GameObject;
            go.transform.Find("Label").GetComponent<UILabel>().text = tempUpgradeJSArray[i].upgradeName + "\n<" + tempUpgradeJSArray[i].upgradeType + ">";
            go.GetComponent<SVItem_WeaponPart>().UpgradeJS = tempUpgradeJSArray[ i ];
            // Every item gets the same WeaponInfo, which the click handler changes and saves.
            go.GetComponent<SVItem_WeaponPart>().WeaponInfoJS = StoreManager.instance.GetWIBySaveStr( UIGO_TabWeapon_Weapon_Manager.SelectedWeaponNameStr );
            UIEventListener.Get( go ).onClick = this.SVItemBtnOnClick;
            
            // Local position, rotation and scale are reset after parenting; Reposition at the end
            // then lays the items out.
            go.transform.parent = UIGrid_PartList.transform;
            go.transform.localPosition = new Vector3( 0, 0, 0 );
            go.transform.localEulerAngles = new Vector3( 0, 0, 0 );
            go.transform.localScale = new Vector3( 1, 1, 1 );
        }

        UIGrid_PartList.Reposition();
    }
    
    private void RemoveUnownedWeaponUpGrades( WeaponInfo theWeaponInfoJS )
    {
        for( int i = 0; i < theWeaponInfoJS.upgrades.Length; i++ )
        {
            // Takes off upgrades that are applied but not owned, so a tried-on unbought part is
            // removed before the next part is evaluated and previews do not stack.
            if( theWeaponInfoJS.upgrades[i].applied && (!theWeaponInfoJS.upgrades[i].owned) )
            {
                theWeaponInfoJS.upgrades[i].RemoveUpgrade();
                theWeaponInfoJS.upgrades[i].applied = false;
            }
        }
    }
    
    //Event Handle Method
    private void SVItemBtnOnClick( GameObject theGO )
    {
        SelectedSVI = theGO.GetComponent<SVItem_WeaponPart>();
        
        Upgrade tempUpgradeJS = theGO.GetComponent<SVItem_WeaponPart>().UpgradeJS;
        WeaponInfo tempWeaponInfoJS = theGO.GetComponent<SVItem_WeaponPart>().WeaponInfoJS;

        WeaponSystemManager.WeaponPropertyDisplay tempBasicWPD = null;
        WeaponSystemManager.WeaponPropertyDisplay tempAppliedWPD = null;
        
        bool tempIfApplied = tempUpgradeJS.applied;
        
        // SelectedSVI is already set at this point, so even for an unowned weapon the buy buttons
        // target this part.
        if( !tempWeaponInfoJS.owned ) return;
        PlayerWeapons.HideWeaponInstant();

        RemoveUnownedWeaponUpGrades( tempWeaponInfoJS );
        
        // Captured after stripping unowned previews but before the toggle, so these are the
        // "before" figures.
        tempBasicWPD = Game_Common.WeaponSystemManager.GetCurrentWPD( tempWeaponInfoJS );

        // If the upgrade was not applied, it ends up applied, with the weapon's applied state
        // recomputed between the remove and the final apply. If it was applied, it is removed.
        if( false == tempIfApplied )
        {
            tempUpgradeJS.ApplyUpgrade();
            tempUpgradeJS.RemoveUpgrade();
            tempWeaponInfoJS.updateApplied();
            tempUpgradeJS.ApplyUpgrade();
        }
        else
        {
            tempUpgradeJS.RemoveUpgrade();
        }
        
        // Recomputes the applied state after the toggle; HideWeaponInstant and ShowWeapon bracket
        // the whole change.
        tempWeaponInfoJS.updateApplied();
        PlayerWeapons.ShowWeapon();
        
        // Only owned upgrades are saved, so a preview of an unbought part is not written to the
        // gun config.
        if( tempUpgradeJS.owned )
        {
            PlayerEquipManager.instance.SaveGunConfig( tempWeaponInfoJS );
        }
        
        SetPartList();
        
        // "After" figures exist only when this click applied the upgrade.
        if( false == tempIfApplied ) 
        {
            tempAppliedWPD = Game_Common.WeaponSystemManager.GetCurrentWPD( tempWeaponInfoJS );
        }
        
        SetWeaponProperty( tempBasicWPD, tempAppliedWPD );
        
        SetOption( tempUpgradeJS );
    }
    
    private void CashBuyBtnOnClick( GameObject theGO )
    {
        // SelectedSVI must have been set by a part click first; before that it is null.
        Upgrade tempUpgradeJS = SelectedSVI.gameObject.GetComponent<SVItem_WeaponPart>().UpgradeJS;

        // The cash price is cut to an int, the same value SetOption shows; if the purchase fails,
        // the labels are left as they were.
        if( StoreManager.instance.CashBuyUpgrade( tempUpgradeJS.GetSaveStr(), (int)tempUpgradeJS.buyPrice ) )
        {
            SetOption( tempUpgradeJS );
        }
    }
    
    private void GoldBuyBtnOnClick( GameObject theGO )
    {
        Upgrade tempUpgradeJS = SelectedSVI.gameObject.GetComponent<SVItem_WeaponPart>().UpgradeJS;

        if( StoreManager.instance.GoldBuyUpgrade( tempUpgradeJS.GetSaveStr(), tempUpgradeJS.buyGoldPrice ) )
        {
            SetOption( tempUpgradeJS );
        }
    }
}
