// The game's own managers: money, data tables, strengthening, level unlocks, the random shop, the
// local leaderboard, saved equipment and the online replies' parsing.
using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests
{
	public class GameDataTests
	{
		[Fact]
		public void MoneyIsSpentOnlyWhenThereIsEnough()
		{
			Play.Begin();
			MoneyManager money = PlayerDataManager.MoneyManager;
			money.AddCash(500);
			// Spending 1500 after adding 500 succeeds and leaves cash at 0, so a fresh game starts
			// with 1000 cash; the failed spends that follow must leave both cash and gold
			// untouched.
			Assert.True(money.SpendCash(1500));
			Assert.Equal(0, Play.Cash);
			Assert.False(money.SpendCash(1));
			Assert.False(money.SpendGold(Play.Gold + 1));
			Assert.Equal(0, Play.Cash);
			// Gold is read back from PlayerPrefs rather than from the manager, so this also checks
			// that the starting 10 gold was saved.
			Assert.Equal(10, PlayerPrefs.GetInt("Gold"));
			Play.NoErrors();
		}

		[Fact]
		public void TablesGiveEveryPartStuffAnItemIdAndAPrice()
		{
			Play.Begin();
			DataManager data = Game_Common.DataManager;
			Assert.Equal(28, data.PartStuffArray.Length);
			Assert.Equal(WeaponSystemManager.WeaponNameStrArray.Length, data.WeaponStrengthenInfoArray.Length);
			Assert.Equal(1013, data.GetGameItemIdBySubId(DataManager.EItemType.PartStuff, 13));
			Assert.Equal(13, data.GetSubIdByGameItem(DataManager.EItemType.PartStuff, 1013));
			Assert.Equal(5, data.GetPartStffBySubId(13).QualityType);
			Assert.Equal(Enumerable.Range(1001, 28), data.GameItemDict.Keys.OrderBy(k => k));
			Assert.True(data.GameItemDict[1028].GoldPrice > data.GameItemDict[1022].GoldPrice);
			Assert.Equal(12f, data.WeaponStrengthenInfoArray[0].ammo.Param_B);
			Play.NoErrors();
		}

		[Fact]
		public void StrengtheningSpendsItsCostAndStopsAtTheTopLevel()
		{
			Play.Begin();
			WeaponSystemManager weapons = Game_Common.WeaponSystemManager;
			PlayerDataManager player = Game_Common.PlayerDataManager;
			// With none of the needed part items, the upgrade is refused and the part stays at
			// level 1.
			Assert.False(weapons.UpgradeWeaponPart("M9", 2));
			Assert.Equal(1, player.WeaponStrengthenDataDict["M9"].GetLv(2));

			player.AddGameItemNum(1008, 3);
			Assert.True(weapons.UpgradeWeaponPart("M9", 2));
			Assert.Equal(2, player.WeaponStrengthenDataDict["M9"].GetLv(2));
			Assert.Equal(1, player.GetGameItemNum(1008));
			// Going from level 1 to 2 took 2 of item 1008 (3 down to 1) and 200 of the starting
			// 1000 cash, and the new level was saved under the weapon-and-part key.
			Assert.Equal(800, Play.Cash);
			Assert.Equal(2, PlayerPrefs.GetInt("Weapon_M9_PartIndex_2"));

			for (int i = 1001; i <= 1028; i++) player.AddGameItemNum(i, 100);
			PlayerDataManager.MoneyManager.AddCash(100000);
			PlayerDataManager.MoneyManager.AddGold(100);
			// A ninth cost row is a ninth level, whatever the count of weapons.
			DataManager data = Game_Common.DataManager;
			data.WeaponPartUpgradeCostArray = data.WeaponPartUpgradeCostArray.Append(data.WeaponPartUpgradeCostArray[7]).ToArray();
			// This loops until an upgrade is refused, which with this much stock can only be the
			// top level, so the 9 below shows that the appended row added one level.
			while (weapons.UpgradeWeaponPart("M9", 2)) { }
			Assert.Equal(9, player.WeaponStrengthenDataDict["M9"].GetLv(2));
			// Gold started at 10 and 100 was added, so the final 100 means the climb from level 2
			// to 9 cost 10 gold in all, written out as 1 + 2 + 3 + 4.
			Assert.Equal(100 - 1 - 2 - 3 - 4, Play.Gold - 10);
			Play.NoErrors();
		}

		[Fact]
		public void ClearingALevelOpensTheNextAndPaysFirstClearGoldOnce()
		{
			Play.Begin();
			LevelsDataManager levels = Game_Common.LevelsDataManager;
			PlayerEquipManager.SelectedLevel selected = PlayerEquipManager.instance.PlayerSelectedLevel;
			Assert.True(levels.IfLevelUnLock(0, 0));
			Assert.False(levels.IfLevelUnLock(0, 1));
			Assert.False(levels.IfStageUnLock(1));

			// The first clear of level 0 returns 1, opens level 1 and moves the selection there;
			// clearing level 0 again returns 0.
			Assert.Equal(1, levels.UnLockNextLevel());
			Assert.True(levels.IfLevelUnLock(0, 1));
			Assert.Equal(1, selected.LevelIndex);
			selected.LevelIndex = 0;
			Assert.Equal(0, levels.UnLockNextLevel());

			selected.LevelIndex = 3;
			// Level 3 is treated as the last of stage 0: clearing it while stage 1 is still locked
			// leaves the selection in stage 0.
			levels.UnLockNextLevel();
			Assert.Equal(0, selected.StageIndex);

			// Buying the stage fails until 1000 more cash is added, and afterwards cash is 0, so
			// the stage cost exactly all the cash held.
			Assert.False(levels.CashBuyStage(1));
			Assert.False(levels.IfStageUnLock(1));
			PlayerDataManager.MoneyManager.AddCash(1000);
			Assert.True(levels.CashBuyStage(1));
			Assert.Equal(0, Play.Cash);
			Assert.True(levels.IfLevelUnLock(1, 0));
			Assert.False(levels.IfLevelUnLock(1, 1));
			// Once stage 1 is open, clearing level 3 of stage 0 moves the selection to stage 1,
			// level 0, where only that first level is unlocked.
			selected.LevelIndex = 3;
			levels.UnLockNextLevel();
			Assert.Equal(1, selected.StageIndex);
			Assert.Equal(0, selected.LevelIndex);
			Play.NoErrors();
		}

		[Fact]
		public void RandomShopKeepsItsStockWithinTheHourAndMarksSoldOut()
		{
			Play.Begin();
			RandomShopSystemManager shop = Game_Common.RandomShopSystemManager;
			RandomShopSystemManager.ItemSellInfo[] first = shop.GetItemSellInfos();
			Assert.Equal(System.DateTime.Now.Hour, shop.LastUpdateHour);
			Assert.All(first, i => Assert.InRange(i.Id, 1001, 1028));
			// Slot numbers count from 1: marking slot 2 sold out shows on again[1] and not on
			// again[0].
			shop.MarkIsRandomShopItemSellOut(2);
			RandomShopSystemManager.ItemSellInfo[] again = shop.GetItemSellInfos();
			// A second read within the same hour returns the same items, and RefreshItem then
			// clears the sold-out mark.
			Assert.Equal(first.Select(i => i.Id), again.Select(i => i.Id));
			Assert.True(again[1].IsSellOut);
			Assert.False(again[0].IsSellOut);
			shop.RefreshItem();
			Assert.False(shop.GetIsRandomShopItemSellOut(2));
			Play.NoErrors();
		}

		[Fact]
		public void LocalBoardKeepsThePlayersBestInScoreOrder()
		{
			Play.Begin();
			PlayerEquipManager.SavePlayerName("Ann");
			LeaderBoardInOne.SumbitScore(700);
			LeaderBoardInOne.SumbitScore(300);
			FakeLeaderBoard board = FakeLeaderBoard.instance;
			// The local board is always 30 rows in descending score order, and the player's row
			// keeps the better of the two scores (700, not the later 300) under the saved name.
			Assert.Equal(30, board.fakeLocalScoreList.Count);
			Assert.Equal(board.fakeLocalScoreList.Select(d => d.PlayerScore).OrderByDescending(s => s), board.fakeLocalScoreList.Select(d => d.PlayerScore));
			Assert.Equal(700, board.GetPlayerScore().PlayerScore);
			Assert.Equal("Ann", board.GetPlayerScore().PlayerName);
			Assert.False(board.GetPlayerScore().IsBAT);
			Play.NoErrors();
		}

		[Fact]
		public void EquipmentIsSavedAndLoadedWithTheScene()
		{
			Play.Begin();
			Play.Go("Stage_Survivor");
			Play.Wait(0.1f);
			WeaponInfo ak = StoreManager.instance.GetWIBySaveStr("AK47");
			Assert.False(StoreManager.instance.IfGunBuyed("AK47"));
			Assert.True(StoreManager.instance.IfGunBuyed("M9"));
			ak.owned = true;
			ak.upgrades[1].owned = true;
			ak.upgrades[1].ApplyUpgrade();
			ak.GetComponent<GunScript>().clips = 5;
			// Ownership, applied upgrades and clip counts are saved here and must come back after
			// the scene is loaded again; only upgrade index 1 was bought, so index 0 must stay
			// off.
			PlayerEquipManager.instance.Save();

			Play.Go("Stage_Survivor");
			Play.Wait(0.1f);
			ak = StoreManager.instance.GetWIBySaveStr("AK47");
			Assert.True(ak.owned && ak.upgrades[1].owned && ak.upgrades[1].applied);
			Assert.False(ak.upgrades[0].owned || ak.upgrades[0].applied);
			Assert.Equal(5, ak.GetComponent<GunScript>().clips);
			// Upgrade index 1 of the AK47 is the one stored under the "AK47_Silencer" name.
			Assert.True(StoreManager.instance.IfUpGradeBuyed("AK47_Silencer"));
			Play.NoErrors();
		}

		[Fact]
		public void OnlineScoreReplyFillsTheBoardWithThePlayersRow()
		{
			Play.Begin();
			Play.Click("UI Root/StartGUI/Btn_LeaderBoard");
			FPS_Request request = Play.Find("Game").AddComponent<FPS_Request>();
			// A reply of "0" leaves the board rows unfilled, so Bob cannot appear yet.
			request.HandleLeaderBoardDataStr("0");
			Assert.NotEqual("Bob", Play.Text("UI Root/StartGUI/LeaderBoard/Data/Row_1/Label-PlayerName"));

			// After a leading row count of 2, rows are separated by "_ROW_" and fields by "_COL_";
			// Bob's row fills Row_1, the row scored 50 fills Row_2 in yellow and sets the rank
			// line to 2, and Row_3 keeps its "PlayerName" placeholder because only two rows came.
			request.HandleLeaderBoardDataStr("2_ROW_0_COL_x_COL_Bob_COL_900_COL_1_COL_1_COL_1_ROW_1_COL_Not Windows Phone_COL_Me_COL_50_COL_2_COL_1_COL_0");
			Assert.Equal("Bob", Play.Text("UI Root/StartGUI/LeaderBoard/Data/Row_1/Label-PlayerName"));
			Assert.Equal("50", Play.Text("UI Root/StartGUI/LeaderBoard/Data/Row_2/Label-Score"));
			Assert.Equal(Color.yellow, Play.Find("UI Root/StartGUI/LeaderBoard/Data/Row_2/Label-Score").GetComponent<UILabel>().color);
			Assert.Equal("YourRank: 2", Play.Text("UI Root/StartGUI/LeaderBoard/Data/RankInfo/Label-Rank"));
			Assert.Equal("PlayerName", Play.Text("UI Root/StartGUI/LeaderBoard/Data/Row_3/Label-PlayerName"));
			Play.NoErrors();
		}
	}
}
