// The old menu (Tabs_Level, Tabs_Gun, Tabs_UpGrade, Tabs_Shop), played through the host.
using UnityEngine;
using Xunit;

namespace Tests
{
	/// <summary>
	/// The tests play the older tab scenes through Play and check panels, labels, star sprites and
	/// PlayerPrefs; each test calls Play.NoErrors.
	/// </summary>
	public class OldMenuTests
	{
		const string Level = "UI Root/Level/";
		const string Gun = "UI Root/GunShop/";
		const string Up = "UI Root/Upgrades/";
		const string Money = "UI Root/Money/";

		[Fact]
		public void TabsLoadTheirScenesAndShortMoneyOpensTheTips()
		{
			Play.Begin();
			// Btn_Start leads to Tabs_Level, where only the Level panel is active.
			Play.Click("UI Root/StartGUI/Btn_Start");
			Play.Wait(0.2f);
			Assert.Equal("Tabs_Level", Application.loadedLevelName);
			Assert.True(Play.Active("UI Root/Level"));
			Assert.False(Play.Active("UI Root/GunShop") || Play.Active("UI Root/Upgrades") || Play.Active("UI Root/Money"));

			Play.Click("UI Root/Tabs/Btn_Tabs_Gun");
			Play.Wait(0.2f);
			Assert.Equal("Tabs_Gun", Application.loadedLevelName);
			Assert.True(Play.Active("UI Root/GunShop"));
			Assert.False(Play.Active("UI Root/Level"));

			// AK47 costs 1600 cash; the player has 1000.
			Play.Click(Gun + "Guns/Gun(Clone)#3");
			Play.Click(Gun + "GunPrice/Btn_EquipCashBuy");
			// The purchase the player cannot afford opens NoMoneyTips and charges nothing.
			Assert.True(Play.Active("UI Root/NoMoneyTips"));
			Assert.Equal(1000, Play.Cash);
			Assert.False(StoreManager.instance.IfGunBuyed("AK47"));
			Play.Click("UI Root/NoMoneyTips/Btn_Cancel");
			Assert.False(Play.Active("UI Root/NoMoneyTips"));

			Play.Click(Gun + "GunPrice/Btn_EquipCashBuy");
			// OK on the tips opens the Money panel and hides the gun shop.
			Play.Click("UI Root/NoMoneyTips/Btn_OK");
			Assert.True(Play.Active("UI Root/Money"));
			Assert.False(Play.Active("UI Root/GunShop") || Play.Active("UI Root/NoMoneyTips"));
			Play.NoErrors();
		}

		[Fact]
		public void LevelTabBuysAStageSelectsALevelAndPlaysIt()
		{
			Play.Begin();
			Play.Go("Tabs_Level");
			// Stage 2 is locked and costs 2000; selecting it still marks it and shows its first
			// level locked.
			Play.Click(Level + "Stages/Stage(Clone)#2");
			Assert.True(Play.Active(Level + "Stages/Stage(Clone)#2/Sprite_Lock"));
			Assert.True(Play.Active(Level + "Stages/Stage(Clone)#2/Sprite_Selected"));
			Assert.Equal("2000", Play.Text(Level + "StagePrice/Btn_StageCashBuy/Label"));
			Assert.True(Play.Active(Level + "Levels/Level(Clone)/Sprite_Lock"));

			PlayerDataManager.MoneyManager.AddCash(1000);
			// 1000 + 1000 = 2000 pays exactly, leaving 0.
			Play.Click(Level + "StagePrice/Btn_StageCashBuy");
			Assert.Equal(0, Play.Cash);
			Assert.Equal("0", Play.Text(Level + "Label_Cash"));
			Assert.False(Play.Active(Level + "Stages/Stage(Clone)#2/Sprite_Lock"));
			Assert.False(Play.Active(Level + "StagePrice"));
			Assert.False(Play.Active(Level + "Levels/Level(Clone)/Sprite_Lock"));
			// Buying the stage opens only its first level.
			Assert.True(Play.Active(Level + "Levels/Level(Clone)#2/Sprite_Lock"));

			// The locked second level cannot be selected; SelectedStageIndex stores 1 for the
			// second stage, which Btn_Play loads as Stage_1.
			Play.Click(Level + "Levels/Level(Clone)#2");
			Assert.False(Play.Active(Level + "Levels/Level(Clone)#2/Sprite_Selected"));
			Play.Click(Level + "Levels/Level(Clone)");
			Assert.True(Play.Active(Level + "Levels/Level(Clone)/Sprite_Selected"));
			Assert.Equal(1, PlayerPrefs.GetInt("SelectedStageIndex"));

			Play.Click(Level + "Btn_Play");
			Play.Wait(0.1f);
			Assert.Equal("Stage_1", Application.loadedLevelName);
			Play.NoErrors();
		}

		[Fact]
		public void GunShopSelectsShowsStarsBuysGunsAndAmmo()
		{
			Play.Begin();
			Play.Go("Tabs_Gun");
			Play.Wait(0.6f);
			Assert.Equal("15/X", Play.Text(Gun + "Guns/Gun(Clone)/Label_Bullet"));
			Assert.True(Play.Active(Gun + "Guns/Gun(Clone)/Equiped"));
			Assert.Equal("100", Play.Text(Gun + "BulletPrice/Btn_BulletBuy/Label"));
			// The second tab pages the list so that MK11 is its eighth entry, and #n picks the nth
			// clone.
			Play.Click(Gun + "Btn_Tab_2");
			Assert.Equal("MK11", Play.Text(Gun + "Guns/Gun(Clone)#8/Label_Name"));
			Assert.True(Play.Active(Gun + "Guns/Gun(Clone)#2/Lock"));

			// M9 does 10 damage of the 100 that fill ten stars; M1911 does 15.
			Assert.Equal("star_gray", Star(Gun + "Stars_Dmg", 2));
			// M1911's 15 lights the second star but not the third.
			Play.Click(Gun + "Guns/Gun(Clone)#2");
			Assert.Equal("star_white", Star(Gun + "Stars_Dmg", 2));
			Assert.Equal("star_gray", Star(Gun + "Stars_Dmg", 3));
			Assert.Equal("800", Play.Text(Gun + "GunPrice/Btn_EquipCashBuy/Label"));
			Assert.Equal("8", Play.Text(Gun + "GunPrice/Btn_EquipGoldBuy/Label"));

			// 800 cash leaves 1000 - 800 = 200, and the bought gun is equipped in place of M9.
			Play.Click(Gun + "GunPrice/Btn_EquipCashBuy");
			Assert.Equal(200, Play.Cash);
			Assert.Equal("200", Play.Text(Gun + "Label_Cash"));
			Assert.True(StoreManager.instance.IfGunBuyed("M1911"));
			Assert.Equal("M1911", PlayerPrefs.GetString("EquipedWeapon"));
			Assert.False(Play.Active(Gun + "Guns/Gun(Clone)#2/Lock"));
			Assert.True(Play.Active(Gun + "Guns/Gun(Clone)#2/Equiped"));
			Assert.False(Play.Active(Gun + "Guns/Gun(Clone)/Equiped"));

			// M1911 ammo costs 120, 200 - 120 = 80, and the clip count reaches 4.
			Play.Click(Gun + "BulletPrice/Btn_BulletBuy");
			Assert.Equal(80, Play.Cash);
			Assert.Equal("16/X", Play.Text(Gun + "Guns/Gun(Clone)#2/Label_Bullet"));
			Assert.Equal(4, PlayerPrefs.GetInt("Weapon_M1911_Clips"));

			// AK47 costs 16 gold, exactly 10 + 6.
			PlayerDataManager.MoneyManager.AddGold(6);
			Play.Click(Gun + "Guns/Gun(Clone)#3");
			Play.Click(Gun + "GunPrice/Btn_EquipGoldBuy");
			Assert.Equal(0, Play.Gold);
			Assert.True(StoreManager.instance.IfGunBuyed("AK47"));
			Assert.Equal("AK47", PlayerPrefs.GetString("EquipedWeapon"));
			Assert.False(Play.Active(Gun + "Guns/Gun(Clone)#3/Lock"));
			Play.NoErrors();
		}

		[Fact]
		public void UpgradesTryApplyRemoveAndBuyParts()
		{
			Play.Begin();
			Play.Go("Tabs_UpGrade");
			Play.Wait(0.6f);
			Assert.Equal("Scope  :  Damage", Play.Text(Up + "Parts/Part(Clone)/Label_Name"));
			// The list is built twice as the tab opens; the second build lays out only its own items.
			Assert.Equal(Vector3.zero, Play.Find(Up + "Parts/Part(Clone)").transform.localPosition);
			Assert.True(Play.Active(Up + "Parts/Part(Clone)/Lock"));

			// The scope adds 20 range to M9's 40: two blue stars after four white ones, not kept.
			Play.Click(Up + "Parts/Part(Clone)");
			Assert.Equal("star_white", Star(Up + "Stars_Accur", 4));
			Assert.Equal("star_blue", Star(Up + "Stars_Accur", 6));
			Assert.Equal("star_gray", Star(Up + "Stars_Accur", 7));
			Assert.Equal("300", Play.Text(Up + "PartPrice/Btn_UpGradeCashBuy/Label"));
			Assert.Equal("3", Play.Text(Up + "PartPrice/Btn_UpGradeGoldBuy/Label"));
			// Trying the part leaves Applied at 0.
			Assert.Equal(0, PlayerPrefs.GetInt("Weapon_Config_M9_Scope_Applied"));

			// 1000 - 300 = 700, and buying the part applies it and hides the price panel.
			Play.Click(Up + "PartPrice/Btn_UpGradeCashBuy");
			Assert.Equal(700, Play.Cash);
			Assert.Equal("700", Play.Text(Up + "Label_Cash"));
			Assert.True(StoreManager.instance.IfUpGradeBuyed("M9_Scope"));
			Assert.Equal(1, PlayerPrefs.GetInt("Weapon_Config_M9_Scope_Applied"));
			Assert.False(Play.Active(Up + "Parts/Part(Clone)/Lock"));
			Assert.True(Play.Active(Up + "Parts/Part(Clone)/Equiped"));
			Assert.False(Play.Active(Up + "PartPrice"));

			// Clicking the applied part takes it off, and star 5 turns gray as range falls back to
			// 40.
			Play.Click(Up + "Parts/Part(Clone)");
			Assert.False(Play.Active(Up + "Parts/Part(Clone)/Equiped"));
			Assert.Equal("star_gray", Star(Up + "Stars_Accur", 5));
			Assert.Equal(0, PlayerPrefs.GetInt("Weapon_Config_M9_Scope_Applied"));

			// The silencer adds 5 damage to M9's 10: bought with gold, its star turns white.
			Play.Click(Up + "Parts/Part(Clone)#2");
			Assert.Equal("star_blue", Star(Up + "Stars_Dmg", 2));
			// The silencer costs 3 gold, 10 - 3 = 7.
			Play.Click(Up + "PartPrice/Btn_UpGradeGoldBuy");
			Assert.Equal(7, Play.Gold);
			Assert.True(StoreManager.instance.IfUpGradeBuyed("M9_Silencer"));
			Assert.True(Play.Active(Up + "Parts/Part(Clone)#2/Equiped"));
			Assert.Equal("star_white", Star(Up + "Stars_Dmg", 2));
			Play.NoErrors();
		}

		[Fact]
		public void MoneyShopSellsCashBombsAndHealsForGoldAndTestButtonsAdd()
		{
			Play.Begin();
			Play.Go("Tabs_Shop");
			// One gold buys 100 cash, giving 1000 + 100 with gold going from 10 to 9.
			Assert.Equal("1", Play.Text(Money + "Btn_BuyCash/Label-Price"));
			Assert.Equal("100", Play.Text(Money + "Btn_BuyCash/Label-Num"));
			Play.Click(Money + "Btn_BuyCash");
			Assert.Equal(1100, Play.Cash);
			Assert.Equal(9, Play.Gold);
			// A bomb and a heal together cost 5 gold, 9 - 5 = 4, and each count goes from 3 to 4.
			Play.Click(Money + "Btn_BuyBomb");
			Play.Click(Money + "Btn_BuyHeal");
			Assert.Equal(4, Play.Gold);
			Assert.Equal("4", Play.Text(Money + "Label_Bomb"));
			Assert.Equal("4", Play.Text(Money + "Label_Heal"));
			Assert.Equal(4, PlayerPrefs.GetInt("BombNum"));
			Assert.Equal(4, PlayerPrefs.GetInt("HealNum"));

			// The test buttons add 500 cash and 1 gold, 1100 + 500 = 1600 and 4 + 1 = 5, and cash
			// is saved under Cash.
			Play.Click(Money + "Btn_test_AddCash");
			Play.Click(Money + "Btn_test_AddGold");
			Assert.Equal("1600", Play.Text(Money + "Label_Cash"));
			Assert.Equal("5", Play.Text(Money + "Label_Gold"));
			Assert.Equal(1600, PlayerPrefs.GetInt("Cash"));
			Play.NoErrors();
		}

		[Fact]
		public void RandomShopFillsFourSlotsWithPartStuffsTwoForCashTwoForGold()
		{
			// Forty seeds vary the random fill, and each run starts a new game with its seed.
			for (int seed = 1; seed <= 40; seed++)
			{
				Play.Begin(null, seed);
				Play.Go("Tabs_Shop");
				for (int i = 1; i <= 4; i++)
				{
					string unit = Money + "RandomShop/Unit_" + i + "/";
					// The name label splits at " x " into a part stuff name and a count from 1 to
					// 3.
					string[] nameAndCount = Play.Text(unit + "Label_Name").Split(" x ");
					Assert.Contains(Game_Common.DataManager.PartStuffArray, p => p.Name == nameAndCount[0]);
					Assert.InRange(int.Parse(nameAndCount[1]), 1, 3);
					Assert.True(int.Parse(Play.Text(unit + "Label_Price")) > 0);
					Assert.NotEqual(string.Empty, Play.Find(unit + "Sprite_Image").GetComponent<UISprite>().spriteName);
					// Slots 1 and 2 show the Cash sprite, and slots 3 and 4 the sprite named glod.
					Assert.Equal(i <= 2 ? "Cash" : "glod", Play.Find(unit + "Sprite_MoneyType").GetComponent<UISprite>().spriteName);
				}
				Play.NoErrors();
			}
		}

		[Fact]
		public void MessageOpensTheUpgradesTab()
		{
			Play.Begin();
			Play.Go("Tabs_Level");
			// The button opens Upgrades in place of Level, with the cash label and the part list
			// already filled.
			Play.Click("UI Root/Btn_OpenUpgrades");
			Assert.True(Play.Active("UI Root/Upgrades"));
			Assert.False(Play.Active("UI Root/Level"));
			Assert.Equal("1000", Play.Text(Up + "Label_Cash"));
			Assert.Equal("Extended Mag  :  Ammo", Play.Text(Up + "Parts/Part(Clone)#3/Label_Name"));
			Play.NoErrors();
		}

		/// <summary>
		/// Returns the sprite name of the numbered star in a star grid, for color checks.
		/// </summary>
		static string Star(string theGrid, int theNumber)
		{
			return Play.Find(theGrid + "/Star_" + theNumber).GetComponent<UISprite>().spriteName;
		}
	}
}
