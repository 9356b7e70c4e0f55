using UnityEngine;
using DataType;

/// <summary>
/// Stages and their levels, all 0-based here. A stage without a price is open from the start; the
/// others open once bought with cash. The first level of an open stage is open, and clearing a level
/// opens the next one.
/// </summary>
public class LevelsDataManager : MonoBehaviour {

	public StageData[] BasicStageData;

	/// <summary>
	/// One entry per level, the stages one after another.
	/// </summary>
	public LevelAwardData[] LevelAwardDataArray;

	public void Init()
	{
		LevelsTables tables = DataManager.LoadTable<LevelsTables>("LevelsTables");
		BasicStageData = tables.Stages;
		LevelAwardDataArray = tables.LevelAwards;

		// No art here: each stage shows a blank image.
		foreach (StageData stage in BasicStageData)
		{
			stage.StageDisplayImage = new Sprite();
		}
	}

	public bool IfStageUnLock(int theStageIndex)
	{
		return 0 == BasicStageData[theStageIndex].CashPrice
			|| 1 == PlayerPrefs.GetInt("Stage_" + theStageIndex + "_UnLock", 0);
	}

	public bool IfLevelUnLock(int theStageIndex, int theLevelIndex)
	{
		return IfStageUnLock(theStageIndex)
			&& (0 == theLevelIndex || 1 == PlayerPrefs.GetInt("Level_" + theStageIndex + "_" + theLevelIndex + "_UnLock", 0));
	}

	/// <summary>
	/// Fails, spending nothing, when the stage is open already or the cash is short.
	/// </summary>
	public bool CashBuyStage(int theStageIndex)
	{
		if (IfStageUnLock(theStageIndex) || !PlayerDataManager.MoneyManager.SpendCash(BasicStageData[theStageIndex].CashPrice))
			return false;

		PlayerPrefs.SetInt("Stage_" + theStageIndex + "_UnLock", 1);
		return true;
	}

	/// <summary>
	/// Opens the level after the selected one and selects it, so "Next" plays it; after a stage's last
	/// level the selection moves on only when the next stage is open. Returns the selected level's
	/// first-clear gold the first time it is cleared, and 0 after.
	/// </summary>
	public int UnLockNextLevel()
	{
		PlayerEquipManager.SelectedLevel selected = PlayerEquipManager.instance.PlayerSelectedLevel;
		int stage = selected.StageIndex;
		int level = selected.LevelIndex;
		int gold = 0;

		string clearedKey = "Level_" + stage + "_" + level + "_Cleared";
		if (0 == PlayerPrefs.GetInt(clearedKey, 0))
		{
			gold = LevelAwardDataArray[Game_Utility.GetLevelIndex(stage + 1, level + 1) - 1].FirstGoldAward;
			PlayerPrefs.SetInt(clearedKey, 1);
		}

		if (level + 1 < BasicStageData[stage].LevelNum)
		{
			PlayerPrefs.SetInt("Level_" + stage + "_" + (level + 1) + "_UnLock", 1);
			selected.LevelIndex = level + 1;
		}
		else if (stage + 1 < BasicStageData.Length && IfStageUnLock(stage + 1))
		{
			selected.StageIndex = stage + 1;
			selected.LevelIndex = 0;
		}

		return gold;
	}
}
