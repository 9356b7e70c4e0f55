/*
 * A click adds GoldNum (1 unless set in the Inspector) to the player's gold, then rebuilds the
 * money shop panel.
 */
using UnityEngine;

public class Btn_test_AddGold : MonoBehaviour {
	public int GoldNum = 1;
	void OnClick()
	{
		PlayerDataManager.MoneyManager.AddGold(GoldNum);
		GUI_MoneyShop_Manager.instance.InitMoneyPanel();
	}
}
