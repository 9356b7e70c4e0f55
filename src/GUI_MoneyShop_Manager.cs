/*
 * Fills the shop labels with the player's cash and gold and the owned heal and bomb counts at
 * Start. Both panel methods are public and can be called again to refresh the labels.
 */
using UnityEngine;

public class GUI_MoneyShop_Manager : MonoBehaviour {
	public static GUI_MoneyShop_Manager instance;
	public UILabel UIGoldLabel;
	public UILabel UICashLabel;

	public UILabel UIHealLabel;
	public UILabel UIBombLabel;

	void Awake()
	{
		// Set in Awake so other scripts can reach it from their Start, which runs after every
		// Awake.
		instance = this;
	}

	// Use this for initialization
	void Start () {
		Init();
	}
	
	void Init()
	{
		InitMoneyPanel();
		InitItemPanel();
	}

	public void InitMoneyPanel()
	{
		UICashLabel.text = PlayerDataManager.MoneyManager.GetCash().ToString();
		UIGoldLabel.text = PlayerDataManager.MoneyManager.GetGold().ToString();
	}

	public void InitItemPanel()
	{
		UIHealLabel.text = StoreManager.instance.HealOwnedNum.ToString();
		UIBombLabel.text = StoreManager.instance.BombOwnedNum.ToString();
	}
}
