/*
 * Uses one owned heal during play: it lowers the count, saves it, updates the HUD and heals the
 * object tagged "Player".
 */
using UnityEngine;

public class Btn_Heal : MonoBehaviour {

	void OnClick()
	{
	 	// Below one owned heal the click does nothing.
	 	if(StoreManager.instance.HealOwnedNum>=1)
		{	
			StoreManager.instance.HealOwnedNum--;
			PlayerEquipManager.instance.SaveHealNum();
			InGameUIManager.instance.UpdateHealUI();
			GameObject.FindWithTag("Player").GetComponent<AddHealth>().Add();
		}
	}
}
