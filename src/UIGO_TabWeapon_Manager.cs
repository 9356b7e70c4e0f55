/*
 * Each time the weapon tab is enabled, opens its weapon sub-panel from this object through
 * Game_Utility.OpenUIPanel, then sets the title.
 */
using UnityEngine;

public class UIGO_TabWeapon_Manager : MonoBehaviour 
{
	public UIGO_TabWeapon_Upgrade_Manager UIGO_TabWeapon_Upgrade_Manager;
    public UIGO_TabWeapon_Weapon_Manager UIGO_TabWeapon_Weapon_Manager;
    public UIGO_TabWeapon_Part_Manager UIGO_TabWeapon_Part_Manager;
    
	void OnEnable()
    {
        Game_Utility.OpenUIPanel( gameObject, UIGO_TabWeapon_Weapon_Manager.gameObject );
        UIGO_MainGUIManager.instance.SetTitle("Weapon");
    }
}
