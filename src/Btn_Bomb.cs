/*
 * On click, spends one owned bomb, saves and redraws the bomb count, then has the tagged Player
 * throw it.
 */
using UnityEngine;

public class Btn_Bomb : MonoBehaviour 
{
	void OnClick()
	{
			if(StoreManager.instance.BombOwnedNum >= 1)
			{
					StoreManager.instance.BombOwnedNum = StoreManager.instance.BombOwnedNum - 1;
					PlayerEquipManager.instance.SaveBombNum ();
					InGameUIManager.instance.UpdateBombUI();
					
					GameObject.FindWithTag("Player").GetComponent<ThrowBomb>().Throw();
			}
	}
}
