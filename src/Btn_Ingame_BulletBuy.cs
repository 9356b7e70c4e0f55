/*
 * Buys one more clip for the equipped weapon in slot 0 with cash, checking its primary gun script.
 */
using UnityEngine;

public class Btn_Ingame_BulletBuy : MonoBehaviour {

	void OnClick()
	{
        WeaponInfo theWeap = (WeaponInfo)PlayerWeapons.PW.weapons[0].GetComponent("WeaponInfo");
        GunScript gs = (GunScript)theWeap.gameObject.GetComponent("GunScript");
        gs = gs.GetPrimaryGunScript();
 
        // Buying is refused once clips has reached maxClips.
        if (gs.maxClips <= gs.clips)
        {             
            return;
        }

        StoreManager.instance.CashBuyAMMO(theWeap.GetSaveStr(),theWeap.ammoPrice);
	}
}
