// The new menu (MainScene): its tabs, titles, back button, player bar, settings and money panels,
// the battle, weapon and shop tabs, through the host's scene and a player's clicks.
using Host;
using UnityEngine;
using Xunit;

namespace Tests
{
	/// <summary>
	/// The tests reach MainScene from StartGUI, click through its tabs and panels, and check
	/// titles, visibility, labels and PlayerPrefs; each test ends with Play.NoErrors.
	/// </summary>
	public class MainSceneTests
	{
		const string Main = "UI Root/MainGUI/";
		const string Battle = Main + "Tab_Battle/";
		/// <summary>
		/// Weapon, Upgrade and Part are sibling panels under Tab_Weapon; TrimEnd on these prefixes
		/// gives the panel's own path.
		/// </summary>
		const string Weapon = Main + "Tab_Weapon/Weapon/";
		const string Upgrade = Main + "Tab_Weapon/Upgrade/";
		const string Part = Main + "Tab_Weapon/Part/";
		const string Shop = Main + "Tab_Shop/";

		/// <summary>
		/// A fresh game on the new menu, with theTab's button clicked when one is given.
		/// </summary>
		static void Open(string theTab = null)
		{
			Play.Begin();
			Play.Click("UI Root/StartGUI/Btn_MainMenu");
			Play.Wait(0.2f);
			Assert.Equal("MainScene", Application.loadedLevelName);
			// With no tab given, the battle tab that shows first stays open.
			if (theTab == null) return;
			Play.Click(Main + "ButtomTabs/Btn_" + theTab);
			// The tab is read after a 1 s wait, as in the other Weapon tab tests.
			Play.Wait(1);
		}

		[Fact]
		public void BottomTabsShowOneTabAtATime()
		{
			Open();
			string[] tabs = { "Battle", "Weapon", "Shop", "Arena" };
			Assert.False(Play.Active(Main + "BuyMoney"));
			Assert.False(Play.Active(Main + "Config"));
			Assert.True(Play.Active(Battle + "AllBattle"));
			// Battle comes last, so the menu is left on its first tab; after each click only the
			// clicked Tab_ is active and the other three are not.
			foreach (string shown in new[] { "Shop", "Arena", "Weapon", "Battle" })
			{
				Play.Click(Main + "ButtomTabs/Btn_" + shown);
				foreach (string tab in tabs) Assert.Equal(tab == shown, Play.Active(Main + "Tab_" + tab));
			}
			Play.NoErrors();
		}

		[Fact]
		public void EachPanelSetsTheTitle()
		{
			Open();
			Assert.Equal("Battle", Play.Text(Main + "Label_Title"));
			string tab = Main + "ButtomTabs/Btn_";
			// Each row is a button and the title expected after clicking it; the rows form one
			// chain, so each click starts from the panel the row before left open.
			string[,] steps =
			{
				{ Battle + "AllBattle/Btn_Level", "Stage" }, { Battle + "StageList/Grid/StageBtn(Clone)", "Level" },
				{ tab + "Shop", "Shop" }, { tab + "Battle", "Battle" }, { Battle + "AllBattle/Btn_Survivor", "Survival" },
				{ tab + "Arena", "Arena" }, { tab + "Battle", "Battle" }, { Battle + "AllBattle/Btn_Arena", "Arena" },
				{ tab + "Weapon", "Weapon" }, { Weapon + "Owned/Btn_Upgrade", "Upgrade" },
				{ Main + "PlayerBar/Btn_Back", "Weapon" }, { Weapon + "Owned/Btn_Part", "Part" },
			};
			for (int i = 0; i < steps.GetLength(0); i++)
			{
				Play.Click(steps[i, 0]);
				// Row 8 opens the Weapon tab, the only step that waits 1 s before its title is
				// read.
				Play.Wait(i == 8 ? 1 : 0);
				Assert.Equal(steps[i, 1], Play.Text(Main + "Label_Title"));
			}
			Play.NoErrors();
		}

		[Fact]
		public void BackClimbsThePanelTree()
		{
			Open();
			Play.Click(Battle + "AllBattle/Btn_Level");
			Play.Click(Battle + "StageList/Grid/StageBtn(Clone)");
			// Back from the level list returns to the stage list, and two more Backs leave
			// AllBattle showing.
			Play.Click(Main + "PlayerBar/Btn_Back");
			Assert.True(Play.Active(Battle + "StageList"));
			Assert.False(Play.Active(Battle + "LevelList"));
			Play.Click(Main + "PlayerBar/Btn_Back");
			Play.Click(Main + "PlayerBar/Btn_Back");
			Assert.True(Play.Active(Battle + "AllBattle"));
			Assert.False(Play.Active(Battle + "StageList"));

			Play.Click(Main + "ButtomTabs/Btn_Weapon");
			Play.Wait(1);
			Play.Click(Weapon + "Owned/Btn_Part");
			Play.Click(Main + "PlayerBar/Btn_Back");
			Assert.True(Play.Active(Weapon.TrimEnd('/')));
			Assert.False(Play.Active(Part.TrimEnd('/')));
			Play.NoErrors();
		}

		[Fact]
		public void PlayerBarShowsMoneyAndOpensItsPanels()
		{
			Open();
			// A new game starts with 1000 cash and 10 gold, and the labels follow MoneyManager
			// changes without any click: 1000 + 5 and 10 - 3.
			Assert.Equal("1000", Play.Text(Main + "PlayerBar/Label_Cash"));
			Assert.Equal("10", Play.Text(Main + "PlayerBar/Label_Gold"));
			PlayerDataManager.MoneyManager.AddCash(5);
			PlayerDataManager.MoneyManager.AddGold(-3);
			Assert.Equal("1005", Play.Text(Main + "PlayerBar/Label_Cash"));
			Assert.Equal("7", Play.Text(Main + "PlayerBar/Label_Gold"));
			foreach (string button in new[] { "Btn_BuyCash", "Btn_BuyGold" })
			{
				Play.Click(Main + "PlayerBar/" + button);
				Assert.True(Play.Active(Main + "BuyMoney"));
				Play.Click(Main + "BuyMoney/Btn_Close");
				Assert.False(Play.Active(Main + "BuyMoney"));
			}
			Play.Click(Main + "PlayerBar/Btn_Config");
			Assert.True(Play.Active(Main + "Config"));
			Play.Click(Main + "Config/Btn_Close");
			Assert.False(Play.Active(Main + "Config"));
			Play.NoErrors();
		}

		[Fact]
		public void AudioButtonSwitchesTheSoundAndItsSign()
		{
			Open();
			Play.Click(Main + "PlayerBar/Btn_Config");
			// Sprite_Close marks the muted state; muting sets the volume to 0 and saves AudioOpen
			// as 0, and a second click brings the volume back to 1.
			Assert.False(Play.Active(Main + "Config/Btn_Audio/Sprite_Close"));
			Play.Click(Main + "Config/Btn_Audio");
			Assert.True(Play.Active(Main + "Config/Btn_Audio/Sprite_Close"));
			Assert.Equal(0, AudioListener.volume);
			Assert.Equal(0, PlayerPrefs.GetInt("AudioOpen"));
			Play.Click(Main + "Config/Btn_Audio");
			Assert.False(Play.Active(Main + "Config/Btn_Audio/Sprite_Close"));
			Assert.Equal(1, AudioListener.volume);
			Play.NoErrors();
		}

		[Fact]
		public void CashPackIsBoughtWithGold()
		{
			Open();
			Play.Click(Main + "PlayerBar/Btn_BuyCash");
			// Btn_Cash_1000 trades 10 gold for 1000 cash, giving 1000 + 1000 = 2000 and 10 - 10 =
			// 0.
			Assert.Equal("x 1000", Play.Text(Main + "BuyMoney/Btn_Cash_1000/Label_Num"));
			Assert.Equal("10", Play.Text(Main + "BuyMoney/Btn_Cash_1000/Label_Price"));
			// The gold pack buttons show no price label.
			Assert.False(Play.Active(Main + "BuyMoney/Btn_Gold_10/Label_Price"));
			Play.Click(Main + "BuyMoney/Btn_Cash_1000");
			Assert.Equal(2000, Play.Cash);
			Assert.Equal(0, Play.Gold);
			Assert.Equal("2000", Play.Text(Main + "PlayerBar/Label_Cash"));
			// With no gold left, Btn_Cash_500 leaves the balance at 2000.
			Play.Click(Main + "BuyMoney/Btn_Cash_500");
			Assert.Equal(2000, Play.Cash);
			Play.NoErrors();
		}

		[Fact]
		public void StagesAndLevelsShowLocksAndAwardsAndPlayTheOpenLevel()
		{
			Open();
			Play.Click(Battle + "AllBattle/Btn_Level");
			// Only the first stage is open, and clicking the locked second stage opens no level
			// list.
			Assert.False(Play.Active(Battle + "StageList/Grid/StageBtn(Clone)/Sprite_Lock"));
			Assert.True(Play.Active(Battle + "StageList/Grid/StageBtn(Clone)#2/Sprite_Lock"));
			Play.Click(Battle + "StageList/Grid/StageBtn(Clone)#2");
			Assert.False(Play.Active(Battle + "LevelList"));
			Play.Click(Battle + "StageList/Grid/StageBtn(Clone)");
			// Level 4 is locked but still lists its awards, so clicking it keeps the player on the
			// menu.
			string level = Battle + "LevelList/Grid/LevelBtn(Clone)#4/";
			Assert.Equal("Level 4", Play.Text(level + "Label"));
			Assert.Equal("x 250", Play.Text(level + "Cash_Award/Label"));
			Assert.Equal("x 1", Play.Text(level + "Gold_Award/Label"));
			Assert.Equal("x 2", Play.Text(level + "GameItem_1_Award/Label"));
			Assert.Equal("Stuff_Barrel_1", Find(level + "GameItem_2_Award").spriteName);
			Assert.True(Play.Active(level + "Sprite_Lock"));
			// The first level's button lists no item award.
			Assert.False(Play.Active(Battle + "LevelList/Grid/LevelBtn(Clone)/GameItem_1_Award"));
			Assert.False(Play.Active(Battle + "LevelList/Grid/LevelBtn(Clone)/Sprite_Lock"));
			Play.Click(level.TrimEnd('/'));
			Assert.Equal("MainScene", Application.loadedLevelName);

			// The open level goes through the Loading scene and saves index 0 before Stage_0
			// loads; the default of -1 tells a missing key apart from 0.
			Play.Click(Battle + "LevelList/Grid/LevelBtn(Clone)");
			Assert.Equal("Loading", Application.loadedLevelName);
			Assert.Equal(0, PlayerPrefs.GetInt("SelectedLevelIndex", -1));
			Play.Wait(0.2f);
			Assert.Equal("Stage_0", Application.loadedLevelName);
			Play.NoErrors();
		}

		/// <summary>
		/// Returns the UISprite at the path, for asserts on sprite names.
		/// </summary>
		static UISprite Find(string thePath)
		{
			return Play.Find(thePath).GetComponent<UISprite>();
		}

		[Fact]
		public void SurvivalTabShowsTheLocalBoardAndStarts()
		{
			Open();
			Play.Click(Battle + "AllBattle/Btn_Survivor");
			// The board fills from the local fake list, so the loading sign stays hidden; the rows
			// are numbered from 1 while the list starts at 0.
			Assert.False(Play.Active(Battle + "Survival/Loading"));
			var board = FakeLeaderBoard.instance.fakeLocalScoreList;
			for (int i = 0; i < 10; i++)
			{
				string row = Battle + "Survival/Data/Row_" + (i + 1) + "/";
				Assert.Equal(board[i].PlayerName, Play.Text(row + "Label-PlayerName"));
				Assert.Equal(board[i].PlayerScore.ToString(), Play.Text(row + "Label-Score"));
			}
			Assert.Equal("NextRank: 2", Play.Text(Battle + "Survival/Data/UpdateInfo/Label-NextRank"));
			Play.Click(Battle + "Survival/Btn_Survival");
			Assert.Equal("Loading", Application.loadedLevelName);
			Play.Wait(0.2f);
			Assert.Equal("Stage_Survivor", Application.loadedLevelName);
			Play.NoErrors();
		}

		[Fact]
		public void WeaponTabSelectsBuysAndLoadsAmmo()
		{
			Play.Begin();
			// Item 1001 is added before the menu opens, which lights the new sign on the Weapon
			// tab and on its Upgrade button; opening the tab clears the tab's sign.
			Game_Common.PlayerDataManager.AddGameItemNum(1001, 2);
			Play.Click("UI Root/StartGUI/Btn_MainMenu");
			Play.Wait(0.2f);
			Assert.True(Play.Active(Main + "ButtomTabs/Btn_Weapon/Sprite_NewSign"));
			Play.Click(Main + "ButtomTabs/Btn_Weapon");
			Play.Wait(1);
			Assert.False(Play.Active(Main + "ButtomTabs/Btn_Weapon/Sprite_NewSign"));
			Assert.True(Play.Active(Weapon + "WeaponList/Grid/Weapon_000/Sprite_Equiped"));
			Assert.True(Play.Active(Weapon + "Owned/Btn_Upgrade/Sprite_NewSign"));

			// Ammo costs 100, so cash goes from 1000 to 900 and the clip count reaches 4.
			Play.Click(Weapon + "Owned/Btn_BuyBullet");
			Assert.Equal("4", Play.Text(Weapon + "Owned/Label_BulletNum"));
			Assert.Equal(900, Play.Cash);

			// M1911 has range 45 and costs 800 cash, leaving 900 - 800 = 100; buying it equips it
			// and clears the Upgrade new sign.
			Play.Click(Weapon + "WeaponList/Grid/Weapon_001");
			Assert.Equal("45", Play.Text(Weapon + "Label_Range"));
			Assert.Equal("800", Play.Text(Weapon + "UnOwned/Btn_CashBuy/Label"));
			Play.Click(Weapon + "UnOwned/Btn_CashBuy");
			Assert.Equal(100, Play.Cash);
			Assert.True(Play.Active(Weapon + "Owned"));
			Assert.False(Play.Active(Weapon + "Owned/Btn_Upgrade/Sprite_NewSign"));
			Assert.True(Play.Active(Weapon + "WeaponList/Grid/Weapon_001/Sprite_Equiped"));
			Assert.Equal("M1911", PlayerPrefs.GetString("EquipedWeapon"));

			// AK47 costs 16 gold, exactly 10 + 6.
			PlayerDataManager.MoneyManager.AddGold(6);
			Play.Click(Weapon + "WeaponList/Grid/Weapon_002");
			Assert.Equal("16", Play.Text(Weapon + "UnOwned/Btn_GoldBuy/Label"));
			Play.Click(Weapon + "UnOwned/Btn_GoldBuy");
			Assert.Equal(0, Play.Gold);
			Assert.True(Play.Active(Weapon + "Owned"));
			Assert.Equal(1, PlayerPrefs.GetInt("Weapon_AK47_Owned"));
			Play.NoErrors();
		}

		[Fact]
		public void LoopScrollViewMovesAHorizontalListsEndPastItsOtherEnd()
		{
			Play.Begin();
			// Eight cells 100 wide sit at x from 0 to 700 under a clip 300 wide centred at 100,
			// which covers -50 to 250.
			UIPanel panel = Build.Panel(null, "List");
			panel.baseClipRegion = new Vector4(100, 0, 300, 100);
			UIGrid grid = Build.Go<UIGrid>("Grid", panel.gameObject, g => g.cellWidth = 100);
			UIWidget[] items = new UIWidget[8];
			for (int i = 0; i < items.Length; i++) items[i] = Build.Go<UIWidget>("Item", grid.gameObject);
			grid.Reposition();
			Build.Add<SZUILoopScrollView>(grid.gameObject);
			Play.Wait(0.02f);
			// On start the last item is moved from 700 to -100, one cell in front of the first.
			Assert.Equal(-100, items[7].transform.localPosition.x);
			// Shifting the clip 500 to the right, to cover 450 to 750, brings the last item back
			// to 700.
			panel.clipOffset = new Vector2(500, 0);
			Play.Wait(0.02f);
			Assert.Equal(700, items[7].transform.localPosition.x);
			Play.NoErrors();
		}

		[Fact]
		public void StrengthenShowsCostsAndSpendsMaterialsCashAndGold()
		{
			Play.Begin();
			// SetLv(2, 5) puts part 2 at 5, and the upgrade raises it to 6, saved in
			// Weapon_M9_PartIndex_2.
			Game_Common.PlayerDataManager.WeaponStrengthenDataDict["M9"].SetLv(2, 5);
			int[] stuff = { 6, 4, 3, 2, 1 };
			// Items 1008 to 1012 receive 6, 4, 3, 2 and 1; Unit_2 shows the 4 held of item 1009.
			for (int i = 0; i < stuff.Length; i++) Game_Common.PlayerDataManager.AddGameItemNum(1008 + i, stuff[i]);
			Play.Click("UI Root/StartGUI/Btn_MainMenu");
			Play.Wait(0.2f);
			Play.Click(Main + "ButtomTabs/Btn_Weapon");
			Play.Wait(1);
			Play.Click(Weapon + "Owned/Btn_Upgrade");
			// Part 2 has enough materials, so its new sign is lit; the Upgrade button's sign
			// appears only once that part is selected.
			Assert.True(Play.Active(Upgrade + "Parts/Btn_Part_2/Sprite_NewSign"));
			Assert.False(Play.Active(Upgrade + "Btn_Upgrade/Sprite_NewSign"));
			Play.Click(Upgrade + "Parts/Btn_Part_2");
			Assert.True(Play.Active(Upgrade + "Btn_Upgrade/Sprite_NewSign"));
			Assert.Equal("Common Trigger", Play.Text(Upgrade + "Costs/Unit_2/Label_Name"));
			Assert.Equal("4", Play.Text(Upgrade + "Costs/Unit_2/Label_Have"));
			Assert.Equal("/ 4", Play.Text(Upgrade + "Costs/Unit_2/Label_Cost"));
			Assert.Equal("1000", Play.Text(Upgrade + "Label_CashCost"));
			Assert.Equal("0.24 -> 0.225", Play.Text(Upgrade + "Label_F_Rate"));

			// The upgrade spends all 4 materials, all 1000 cash and 1 of the 10 gold; the next
			// level needs 5 materials and 1200 cash, and the fire rate steps down by 0.015 again.
			Play.Click(Upgrade + "Btn_Upgrade");
			Assert.Equal(0, Play.Cash);
			Assert.Equal(9, Play.Gold);
			Assert.Equal("0", Play.Text(Upgrade + "Costs/Unit_2/Label_Have"));
			Assert.Equal("/ 5", Play.Text(Upgrade + "Costs/Unit_2/Label_Cost"));
			Assert.Equal("1200", Play.Text(Upgrade + "Label_CashCost"));
			Assert.Equal("0.225 -> 0.21", Play.Text(Upgrade + "Label_F_Rate"));
			Assert.Equal(6, PlayerPrefs.GetInt("Weapon_M9_PartIndex_2"));
			Assert.False(Play.Active(Upgrade + "Btn_Upgrade/Sprite_NewSign"));
			Play.NoErrors();
		}

		[Fact]
		public void PartsAreTriedAppliedRemovedAndBought()
		{
			Open("Weapon");
			Play.Click(Weapon + "Owned/Btn_Part");
			string item = Part + "Grid/PartItem(Clone)";
			// Clicking an unowned part tries it on and marks it Equiped, showing its 300 price;
			// clicking the first item moves the mark there.
			Play.Click(item + "#2");
			Assert.True(Play.Active(item + "#2/Sprite_Equiped"));
			Assert.Equal("300", Play.Text(Part + "UnOwned/Btn_CashBuy/Label"));
			Play.Click(item);
			Assert.False(Play.Active(item + "#2/Sprite_Equiped"));
			Assert.True(Play.Active(item + "/Sprite_Equiped"));
			// Buying the scope for 300 leaves 700 and applies it.
			Play.Click(Part + "UnOwned/Btn_CashBuy");
			Assert.Equal(700, Play.Cash);
			Assert.False(Play.Active(Part + "UnOwned"));
			Assert.Equal(1, PlayerPrefs.GetInt("Weapon_Config_M9_Scope_Applied"));

			// The third part is bought for 3 gold, 10 - 3 = 7; clicking the applied scope then
			// takes it off, leaving the mag marked.
			Play.Click(item + "#3");
			Play.Click(Part + "UnOwned/Btn_GoldBuy");
			Assert.Equal(7, Play.Gold);
			Assert.Equal(1, PlayerPrefs.GetInt("Weapon_Config_M9_Extended Mag_Owned"));
			Play.Click(item);
			Assert.False(Play.Active(item + "/Sprite_Equiped"));
			Assert.True(Play.Active(item + "#3/Sprite_Equiped"));
			Assert.Equal(0, PlayerPrefs.GetInt("Weapon_Config_M9_Scope_Applied"));
			Play.NoErrors();
		}

		[Fact]
		public void ShopSellsSlotsOnceRefreshesAndSellsHealAndBombs()
		{
			Open("Shop");
			string unit = Shop + "Unit_1/";
			int id = PlayerPrefs.GetInt("RandomShop_Item_1_ID"), count = PlayerPrefs.GetInt("RandomShop_Item_1_SellCount");
			// The slot's price is the item's cash price times the count sold: 50 * 3 = 150.
			int price = Game_Common.DataManager.GameItemDict[id].CashPrice * count;
			Assert.Equal(price.ToString(), Play.Text(unit + "Label_Price"));
			for (int i = 1; i <= 6; i++) Assert.False(Play.Active(Shop + "Unit_" + i + "/Label_SellOut"));
			PlayerDataManager.MoneyManager.AddCash(price * 2);
			int cash = Play.Cash;
			// Cash is topped up by twice the price, yet the two clicks charge once and add the
			// count once, and the slot then shows sold out until Btn_Refresh.
			Play.Click(unit.TrimEnd('/'));
			Play.Click(unit.TrimEnd('/'));
			Assert.Equal(cash - price, Play.Cash);
			Assert.Equal(count, Game_Common.PlayerDataManager.GetGameItemNum(id));
			Assert.True(Play.Active(unit + "Label_SellOut"));
			Play.Click(Shop + "Btn_Refresh");
			Assert.False(Play.Active(unit + "Label_SellOut"));

			// The heal and bomb buttons each take their count from 3 to 5 and together spend the
			// 10 starting gold.
			Play.Click(Shop + "Btn_BuyHeal");
			Play.Click(Shop + "Btn_BuyBomb");
			Assert.Equal("5", Play.Text(Shop + "Label_HealNum"));
			Assert.Equal("5", Play.Text(Shop + "Label_BombNum"));
			Assert.Equal(0, Play.Gold);
			Assert.Equal(5, PlayerPrefs.GetInt("BombNum"));
			Play.NoErrors();
		}
	}
}
