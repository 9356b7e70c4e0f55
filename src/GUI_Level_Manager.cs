using UnityEngine;

/// <summary>
/// Level screen of the old menu: the stages with their locks and prices, and the levels of the chosen
/// stage. Choosing an open level selects it for Btn_Play.
/// </summary>
public class GUI_Level_Manager : MonoBehaviour {
	public static GUI_Level_Manager instance;
	public UILabel UIGoldLabel;
	public UILabel UICashLabel;

	public UIGrid UIStageListGrid;
	public GameObject StageItemGO_UIGL;
	public UIGrid UILevelListGrid;
	public GameObject LevelItemGO_UIGL;

	public UIPanel UIStagePrice;

	void Awake()
	{
		instance = this;
	}

	// Use this for initialization
	void Start () {
		InitMoneyPanel();
		InitStageList();

		int theStageIndex = PlayerEquipManager.instance.PlayerSelectedLevel.StageIndex;
		ReFlashStageList(theStageIndex);
		ReFlashLevels(theStageIndex);
	}

	public void InitMoneyPanel()
	{
		UICashLabel.text = PlayerDataManager.MoneyManager.GetCash().ToString();
		UIGoldLabel.text = PlayerDataManager.MoneyManager.GetGold().ToString();
	}

	/// <summary>
	/// One button per stage; each keeps its 0-based stage index as its first UIGO_Param entry.
	/// </summary>
	private void InitStageList()
	{
		for (int i = 0; i < Game_Common.LevelsDataManager.BasicStageData.Length; i++)
		{
			GameObject Inst_BtnStage = Instantiate(StageItemGO_UIGL) as GameObject;
			Inst_BtnStage.transform.parent = UIStageListGrid.transform;
			Inst_BtnStage.transform.localScale = Vector3.one;
			Inst_BtnStage.transform.FindChild("Label").GetComponent<UILabel>().text = "Stage " + (i + 1);
			Inst_BtnStage.GetComponent<UIGO_Param>().ParamArray = new string[] { i.ToString() };
			UIEventListener.Get(Inst_BtnStage).onClick = StageBtnOnClick;
		}
		UIStageListGrid.Reposition();
	}

	/// <summary>
	/// Redraws the stage locks, marks the given stage as chosen, and shows its price when it is
	/// locked.
	/// </summary>
	public void ReFlashStageList(int theStageIndex)
	{
		for (int i = 0; i < UIStageListGrid.transform.childCount; i++)
		{
			Transform theItem = UIStageListGrid.transform.GetChild(i);
			theItem.FindChild("Sprite_Lock").gameObject.SetActive(!Game_Common.LevelsDataManager.IfStageUnLock(i));
			theItem.FindChild("Sprite_Selected").gameObject.SetActive(i == theStageIndex);
		}

		bool bLocked = !Game_Common.LevelsDataManager.IfStageUnLock(theStageIndex);
		UIStagePrice.gameObject.SetActive(bLocked);
		if (bLocked)
		{
			UIStagePrice.gameObject.GetComponentInChildren<Btn_StageCashBuy>().SetStageToSale(theStageIndex, Game_Common.LevelsDataManager.BasicStageData[theStageIndex].CashPrice);
		}
	}

	/// <summary>
	/// Rebuilds the level buttons of the given stage with their locks, marking the
	/// selected level. Children are detached before Destroy, because Destroy is deferred.
	/// </summary>
	public void ReFlashLevels(int theStageIndex)
	{
		while (0 < UILevelListGrid.transform.childCount)
		{
			GameObject theChild = UILevelListGrid.transform.GetChild(0).gameObject;
			theChild.transform.parent = null;
			Destroy(theChild);
		}

		PlayerEquipManager.SelectedLevel theSelected = PlayerEquipManager.instance.PlayerSelectedLevel;
		for (int i = 0; i < Game_Common.LevelsDataManager.BasicStageData[theStageIndex].LevelNum; i++)
		{
			GameObject Inst_BtnLevel = Instantiate(LevelItemGO_UIGL) as GameObject;
			Inst_BtnLevel.transform.parent = UILevelListGrid.transform;
			Inst_BtnLevel.transform.localScale = Vector3.one;
			Inst_BtnLevel.transform.FindChild("Label").GetComponent<UILabel>().text = "Level " + (i + 1);
			Inst_BtnLevel.transform.FindChild("Sprite_Lock").gameObject.SetActive(!Game_Common.LevelsDataManager.IfLevelUnLock(theStageIndex, i));
			Inst_BtnLevel.transform.FindChild("Sprite_Selected").gameObject.SetActive(theSelected.StageIndex == theStageIndex && theSelected.LevelIndex == i);
			Inst_BtnLevel.GetComponent<UIGO_Param>().ParamArray = new string[] { theStageIndex.ToString(), i.ToString() };
			UIEventListener.Get(Inst_BtnLevel).onClick = LevelBtnOnClick;
		}
		UILevelListGrid.Reposition();
	}

	private void StageBtnOnClick(GameObject theGO)
	{
		int theStageIndex = int.Parse(theGO.GetComponent<UIGO_Param>().ParamArray[0]);
		ReFlashStageList(theStageIndex);
		ReFlashLevels(theStageIndex);
	}

	/// <summary>
	/// Locked levels ignore the click.
	/// </summary>
	private void LevelBtnOnClick(GameObject theGO)
	{
		int theStageIndex = int.Parse(theGO.GetComponent<UIGO_Param>().ParamArray[0]);
		int theLevelIndex = int.Parse(theGO.GetComponent<UIGO_Param>().ParamArray[1]);
		if (!Game_Common.LevelsDataManager.IfLevelUnLock(theStageIndex, theLevelIndex))
			return;

		PlayerEquipManager.instance.PlayerSelectedLevel.StageIndex = theStageIndex;
		PlayerEquipManager.instance.PlayerSelectedLevel.LevelIndex = theLevelIndex;
		PlayerEquipManager.instance.SaveLevelSelected();
		ReFlashLevels(theStageIndex);
	}
}
