/*
 * A click adds CashNum (500 unless set in the Inspector) to the player's cash, then rebuilds the
 * money shop panel.
 */
using UnityEngine;

public class Btn_test_AddCash : MonoBehaviour {
	public int CashNum = 500;
	void OnClick()
	{
		PlayerDataManager.MoneyManager.AddCash(CashNum);
		GUI_MoneyShop_Manager.instance.InitMoneyPanel();
	}
}
