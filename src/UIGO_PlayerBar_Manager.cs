/*
 * The top bar of the main menu. It wires its buttons to the main GUI manager and shows the
 * player's cash and gold.
 */
using UnityEngine;

public class UIGO_PlayerBar_Manager : MonoBehaviour {
	
	//button
	public UIButton UIBtn_Back;
	public UIButton UIBtn_BuyCash;
	public UIButton UIBtn_BuyGold;
	public UIButton UIBtn_Config;
	
	//label
	public UILabel UILabel_Cash;
	public UILabel UILabel_Gold;

	// Use this for initialization
	void Start () {
		Init();
	}
	
	/// <summary>
	/// Uses assignment, not +=, so each button has exactly one click handler from this script. Both
	/// buy buttons open the same buy-money panel.
	/// </summary>
	void Init()
	{
		//Btn
		UIEventListener.Get(UIBtn_Back.gameObject).onClick = BackBtnOnClick;
		UIEventListener.Get(UIBtn_BuyCash.gameObject).onClick = BuyMoneyBtnOnClick;
		UIEventListener.Get(UIBtn_BuyGold.gameObject).onClick = BuyMoneyBtnOnClick;
		UIEventListener.Get(UIBtn_Config.gameObject).onClick = ConfigBtnOnClick;
	}

	void SetPanel()
	{
		SetMoney();
	}

	/// <summary>
	/// Reads cash and gold from MoneyManager at call time. The labels change only when this runs
	/// again.
	/// </summary>
	void SetMoney()
	{
		UILabel_Cash.text = PlayerDataManager.MoneyManager.GetCash().ToString();
		UILabel_Gold.text = PlayerDataManager.MoneyManager.GetGold().ToString();
	}

	void BuyMoneyBtnOnClick(GameObject theGO)
	{
		UIGO_MainGUIManager.instance.SetBuyMoneyPanel(true);
	}

	void BackBtnOnClick(GameObject theGO)
	{
		// Back goes to the parent of whatever screen UIGO_MainGUIManager is currently tracking.
		UIGO_MainGUIManager.instance.BackToHierarchyUI();
	}

	void ConfigBtnOnClick(GameObject theGO)
	{
		UIGO_MainGUIManager.instance.SetConfigPanel(true);
	}

	/// <summary>
	/// Called from UIGO_MainGUIManager.Init after the battle tab opens, so the labels show money on
	/// startup.
	/// </summary>
	public void Refresh()
	{
		SetMoney();
	}
}
