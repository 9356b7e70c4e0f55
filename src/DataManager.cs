using UnityEngine;
using System.Collections.Generic;
using LitJson;
using DataType;

/// <summary>
/// The game's data tables, loaded from Resources. A game item id is (type + 1) * 1000 + sub id, so
/// the part stuffs, sub ids 1 to 28, are items 1001 to 1028.
/// </summary>
public class DataManager : MonoBehaviour {

	public enum EItemType
	{
		PartStuff,
	}

	public Dictionary<int, GameItemData> GameItemDict;

	/// <summary>
	/// Four parts of seven qualities each; a stuff's quality is its place in its part's block.
	/// </summary>
	public PartStuffData[] PartStuffArray;

	/// <summary>
	/// One entry per weapon of WeaponSystemManager.WeaponNameStrArray, in that order.
	/// </summary>
	public WeaponStrengthenInfo[] WeaponStrengthenInfoArray;

	/// <summary>
	/// One entry per part level: entry Lv - 1 is the cost of raising a part from level Lv.
	/// </summary>
	public WeaponPartUpgradeCost[] WeaponPartUpgradeCostArray;

	public void Init()
	{
		GameDataTables tables = LoadTable<GameDataTables>("GameDataTables");

		GameItemDict = new Dictionary<int, GameItemData>();
		foreach (GameItemData item in tables.GameItems)
		{
			GameItemDict.Add(item.Id, item);
		}

		PartStuffArray = tables.PartStuffs;
		WeaponStrengthenInfoArray = tables.WeaponStrengthenInfos;
		WeaponPartUpgradeCostArray = tables.WeaponPartUpgradeCosts;
	}

	public static T LoadTable<T>(string theName)
	{
		return JsonMapper.ToObject<T>((Resources.Load(theName) as TextAsset).text);
	}

	public int GetGameItemIdBySubId(EItemType theType, int theSubId)
	{
		return ((int)theType + 1) * 1000 + theSubId;
	}

	public int GetSubIdByGameItem(EItemType theType, int theGameItemId)
	{
		return theGameItemId - ((int)theType + 1) * 1000;
	}

	public PartStuffData GetPartStffBySubId(int theSubId)
	{
		return PartStuffArray[theSubId - 1];
	}
}

namespace DataType
{
	public class GameDataTables
	{
		public GameItemData[] GameItems;
		public PartStuffData[] PartStuffs;
		public WeaponStrengthenInfo[] WeaponStrengthenInfos;
		public WeaponPartUpgradeCost[] WeaponPartUpgradeCosts;
	}

	public class GameItemData
	{
		public int Id;
		public DataManager.EItemType Type;
		public int CashPrice;
		public int GoldPrice;
	}

	public class PartStuffData
	{
		public string Name;
		public string ArtResource;
		public int QualityType;
	}

	/// <summary>
	/// A stat at part level Lv is Param_A * (Lv - 1) ^ Param_N + Param_B.
	/// </summary>
	public class StrengthenParam
	{
		public float Param_A;
		public float Param_N;
		public float Param_B;
	}

	public class WeaponStrengthenInfo
	{
		public StrengthenParam dmg;
		public StrengthenParam f_rate;
		public StrengthenParam reload;
		public StrengthenParam ammo;
	}

	/// <summary>
	/// StuffCostArray holds the number of each quality of the part's stuff, quality 0 first.
	/// </summary>
	public class WeaponPartUpgradeCost
	{
		public int CashCost;
		public int GoldCost;
		public int[] StuffCostArray;
	}

	public class LevelsTables
	{
		public StageData[] Stages;
		public LevelAwardData[] LevelAwards;
	}

	public class StageData
	{
		public int LevelNum;
		public int CashPrice;
		public Sprite StageDisplayImage;
	}

	public class LevelAwardData
	{
		public int CashAward;
		public int FirstGoldAward;
		public int GameItemId_1;
		public int GameItemNum_1;
		public int GameItemId_2;
		public int GameItemNum_2;
	}
}
