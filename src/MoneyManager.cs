using UnityEngine;

/// <summary>
/// The player's cash and gold, saved in PlayerPrefs on every change. A spend that falls short changes
/// nothing and opens the old menu's no-money tips when that menu is up; every change refreshes the new
/// menu's player bar when that menu is up.
/// </summary>
public class MoneyManager : MonoBehaviour {

	public int StartCash = 1000;
	public int StartGold = 10;

	private int Cash;
	private int Gold;

	public void Init()
	{
		Cash = PlayerPrefs.GetInt("Cash", StartCash);
		Gold = PlayerPrefs.GetInt("Gold", StartGold);
	}

	public int GetCash()
	{
		return Cash;
	}

	public int GetGold()
	{
		return Gold;
	}

	public void AddCash(int theNum)
	{
		Cash += theNum;
		Save();
	}

	public void AddGold(int theNum)
	{
		Gold += theNum;
		Save();
	}

	public bool SpendCash(int theNum)
	{
		if (Cash < theNum)
		{
			NoMoney();
			return false;
		}
		AddCash(-theNum);
		return true;
	}

	public bool SpendGold(int theNum)
	{
		if (Gold < theNum)
		{
			NoMoney();
			return false;
		}
		AddGold(-theNum);
		return true;
	}

	private void NoMoney()
	{
		if (null != MainGUIManager.instance)
			MainGUIManager.instance.OpenNoMoneyTips();
	}

	private void Save()
	{
		PlayerPrefs.SetInt("Cash", Cash);
		PlayerPrefs.SetInt("Gold", Gold);

		if (null != UIGO_MainGUIManager.instance)
			UIGO_MainGUIManager.instance.UIGO_PlayerBar_Manager.Refresh();
	}
}
