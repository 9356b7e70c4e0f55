// The old menu's scenes, Tabs_Level, Tabs_Gun, Tabs_UpGrade and Tabs_Shop: one layout that
// MainGUIManager opens on the tab its InitGUIState names. Its tab buttons switch tabs by loading the
// other scenes.
using System;
using UnityEngine;
using static Host.Build;

namespace Host
{
	public static class OldMenuScenes
	{
		/// <summary>
		/// The order and names match the old menu scenes that Scenes.Start registers. Each name
		/// becomes a tab button, so Btn_Tabs_Gun loads Tabs_Gun.
		/// </summary>
		static readonly string[] TabScenes = { "Tabs_Level", "Tabs_Gun", "Tabs_UpGrade", "Tabs_Shop" };

		/// <summary>
		/// Builds the scene shared by all four tab scenes, where only theState differs; it reaches
		/// MainGUIManager before any tab exists. The store and the weapon preview come first.
		/// MainGUIManager's panel references are filled in at the end, once the panels are built.
		/// </summary>
		public static void Build(MainGUIManager.EInitGUIState theState)
		{
			Common.Store();
			Common.WeaponPreview();
			Go<BackToStart>("BackToStart", null);

			GameObject root = Go("UI Root");
			// First, so that its Start opens the tab and closes the others before their managers start.
			MainGUIManager main = Go<MainGUIManager>("MainGUI", root, m => m.InitGUIState = theState);
			Camera camera = Go<Camera>("ShopGoodsCamera", root);

			GameObject tabs = Go("Tabs", root);
			foreach (string scene in TabScenes)
				Button<Btn_Start_GoToScene>(tabs, "Btn_" + scene, b => b.SceneNameStr = scene);

			UIPanel level = Level(root);
			UIPanel gunShop = GunShop(root);
			UIPanel upgrades = Upgrades(root);
			UIPanel money = Money(root);

			UIPanel tips = Panel(root, "NoMoneyTips", false);
			Label(tips.gameObject, "Label", "Not enough money. Go to the shop?");
			Button<Btn_NoMoney_OK>(tips.gameObject, "Btn_OK");
			Button<Btn_NoMoney_Cancel>(tips.gameObject, "Btn_Cancel");

			// The button only relays: its click sends the message Open to the SendMessageTest
			// object.
			SendMessageTest opener = Go<SendMessageTest>("UpgradesOpener", root);
			Wired(root, "Btn_OpenUpgrades", () => opener.SendMessage("Open"));

			// These are assigned here rather than in Go's initializer, because main has to be made
			// before the panels they point to.
			main.ShopGoodsCamera = camera;
			main.UILevelGO = level.gameObject;
			main.UILevelPanel = level;
			main.UIGunShopGO = gunShop.gameObject;
			main.UIGunShopPanel = gunShop;
			main.UIUpgradesGO = upgrades.gameObject;
			main.UIUpgradesPanel = upgrades;
			main.UIMoneyGO = money.gameObject;
			main.UIMoneyPanel = money;
			main.UINoMoneyTipsPanel = tips;
		}

		/// <summary>
		/// A list item kept out of the scene, with the child labels and sprites named.
		/// </summary>
		static GameObject Item(string theName, string[] theLabels, string[] theSprites)
		{
			GameObject item = Prefab(theName);
			foreach (string name in theLabels) Label(item, name);
			foreach (string name in theSprites) Sprite(item, name);
			return item;
		}

		/// <summary>
		/// Builds ten star sprites, Star_1 to Star_10. Their count is the top of the scale that
		/// GUI_GunShop_Manager.ToStar uses, so a stat at half its best value shows round(0.5 * 10)
		/// = 5 stars. A stat at 0.04 of its best rounds to 0 and is raised to 1.
		/// </summary>
		static UIGrid StarGrid(GameObject theParent, string theName)
		{
			UIGrid grid = Go<UIGrid>(theName, theParent);
			UISprite[] stars = new UISprite[10];
			for (int i = 0; i < stars.Length; i++) stars[i] = Sprite(grid.gameObject, "Star_" + (i + 1));
			Add<Grid_Detail_Star>(grid.gameObject, s =>
			{
				s.UISpriteList = stars;
				s.Star_WhiteStr = "star_white";
				s.Star_BlueStr = "star_blue";
				s.Star_GrayStr = "star_gray";
				s.Star_RedStr = "star_red";
			});
			return grid;
		}

		/// <summary>
		/// A button with the script T and a child "Label" for its price.
		/// </summary>
		static T PriceButton<T>(GameObject theParent, string theName) where T : Component
		{
			// The price label is a child named Label, made after the button so that it sits under
			// it.
			T b = Button<T>(theParent, theName);
			Label(b.gameObject, "Label");
			return b;
		}

		/// <summary>
		/// A money shop button with the script T, its "Label-Num" and, when priced, its "Label-Price".
		/// </summary>
		static void ShopButton<T>(GameObject theParent, string theName, Action<T> theInit, bool thePriced = true) where T : Component
		{
			// Label-Price is added before Label-Num and only when the button is priced. The gold
			// button below passes false and gets Label-Num alone.
			GameObject go = Button<T>(theParent, theName, theInit).gameObject;
			if (thePriced) Label(go, "Label-Price");
			Label(go, "Label-Num");
		}

		/// <summary>
		/// Stage and Level are item templates kept out of the scene, each with a UIGO_Param.
		/// GUI_Level_Manager gets them along with the empty Stages and Levels grids.
		/// </summary>
		static UIPanel Level(GameObject theRoot)
		{
			UIPanel tab = Panel(theRoot, "Level");
			GameObject go = tab.gameObject;
			UILabel gold = Label(go, "Label_Gold");
			UILabel cash = Label(go, "Label_Cash");
			GameObject stage = Item("Stage", new[] { "Label" }, new[] { "Sprite_Lock", "Sprite_Selected" });
			Add<UIGO_Param>(stage);
			GameObject level = Item("Level", new[] { "Label" }, new[] { "Sprite_Lock", "Sprite_Selected" });
			Add<UIGO_Param>(level);
			UIGrid stages = Go<UIGrid>("Stages", go);
			UIGrid levels = Go<UIGrid>("Levels", go);
			UIPanel price = Panel(go, "StagePrice", false);
			PriceButton<Btn_StageCashBuy>(price.gameObject, "Btn_StageCashBuy");
			Button<Btn_Play>(go, "Btn_Play");
			Add<GUI_Level_Manager>(go, m =>
			{
				m.UIGoldLabel = gold;
				m.UICashLabel = cash;
				m.UIStageListGrid = stages;
				m.StageItemGO_UIGL = stage;
				m.UILevelListGrid = levels;
				m.LevelItemGO_UIGL = level;
				m.UIStagePrice = price;
			});
			return tab;
		}

		static UIPanel GunShop(GameObject theRoot)
		{
			UIPanel tab = Panel(theRoot, "GunShop");
			GameObject go = tab.gameObject;
			UILabel gold = Label(go, "Label_Gold");
			UILabel cash = Label(go, "Label_Cash");
			// Makes three tab buttons, named Btn_Tab_1 to Btn_Tab_3.
			for (int i = 0; i < 3; i++) Button<Btn_GunShopTab>(go, "Btn_Tab_" + (i + 1), b => b.GunShopTabIndex = i);
			// The child sprite must stay named Equiped, because
			// GUI_GunShop_Manager.SetGunEquipedIcon finds it by that name on every gun button.
			GameObject gun = Item("Gun", new[] { "Label_Name" }, new[] { "Lock", "Equiped" });
			Go<UI2DSprite>("Gun Image", gun);
			Label(gun, "Label_Bullet", "", false);
			Add<SVItem_Btn_Gun>(gun);
			UIGrid guns = Go<UIGrid>("Guns", go);
			// The buy buttons must sit inside these panels. GUI_GunShop_Manager.ReFlashGunDetail
			// and SetGunBulletPricePanel look them up with GetComponentInChildren on GunPrice and
			// BulletPrice.
			UIPanel gunPrice = Panel(go, "GunPrice", false);
			PriceButton<Btn_EquipCashBuy>(gunPrice.gameObject, "Btn_EquipCashBuy");
			PriceButton<Btn_EquipGoldBuy>(gunPrice.gameObject, "Btn_EquipGoldBuy");
			UIPanel bulletPrice = Panel(go, "BulletPrice", false);
			PriceButton<Btn_BulletBuy>(bulletPrice.gameObject, "Btn_BulletBuy");
			Add<GUI_GunShop_Manager>(go, m =>
			{
				m.UIGoldLabel = gold;
				m.UICashLabel = cash;
				m.UIGunListGrid = guns;
				m.GunItemGO_UIGL = gun;
				// Each StarGrid call builds a new grid under the tab while the manager is being
				// set up. The four grids are named by stat.
				m.UIGunDetailStarAccur = StarGrid(go, "Stars_Accur");
				m.UIGunDetailStarDmg = StarGrid(go, "Stars_Dmg");
				m.UIGunDetailStarF_Rate = StarGrid(go, "Stars_F_Rate");
				m.UIGunDetailStarReLoad = StarGrid(go, "Stars_ReLoad");
				m.UIGunPrice = gunPrice;
				m.UIBulletPrice = bulletPrice;
			});
			return tab;
		}

		static UIPanel Upgrades(GameObject theRoot)
		{
			UIPanel tab = Panel(theRoot, "Upgrades");
			GameObject go = tab.gameObject;
			UILabel gold = Label(go, "Label_Gold");
			UILabel cash = Label(go, "Label_Cash");
			GameObject part = Item("Part", new[] { "Label_Name" }, new[] { "Lock", "Equiped" });
			Go<UI2DSprite>("Part Image", part);
			Add<SVItem_Btn_Part>(part);
			UIGrid parts = Go<UIGrid>("Parts", go);
			UIPanel partPrice = Panel(go, "PartPrice", false);
			PriceButton<Btn_UpGradeCashBuy>(partPrice.gameObject, "Btn_UpGradeCashBuy");
			PriceButton<Btn_UpGradeGoldBuy>(partPrice.gameObject, "Btn_UpGradeGoldBuy");
			Add<GUI_UpGrade_Manager>(go, m =>
			{
				m.UIGoldLabel = gold;
				m.UICashLabel = cash;
				m.UIPartsListGrid = parts;
				m.PartsItemGO_UIGL = part;
				// The Upgrades tab builds its own four star grids, with the same names as the gun
				// shop's but under this tab.
				m.UIGunDetailStarAccur = StarGrid(go, "Stars_Accur");
				m.UIGunDetailStarDmg = StarGrid(go, "Stars_Dmg");
				m.UIGunDetailStarF_Rate = StarGrid(go, "Stars_F_Rate");
				m.UIGunDetailStarReLoad = StarGrid(go, "Stars_ReLoad");
				m.UIPartPrice = partPrice;
			});
			return tab;
		}

		static UIPanel Money(GameObject theRoot)
		{
			UIPanel tab = Panel(theRoot, "Money");
			GameObject go = tab.gameObject;
			UILabel gold = Label(go, "Label_Gold");
			UILabel cash = Label(go, "Label_Cash");
			UILabel heal = Label(go, "Label_Heal");
			UILabel bomb = Label(go, "Label_Bomb");
			Add<GUI_MoneyShop_Manager>(go, m =>
			{
				m.UIGoldLabel = gold;
				m.UICashLabel = cash;
				m.UIHealLabel = heal;
				m.UIBombLabel = bomb;
			});

			// The amounts set here go into each button script's field. Btn_BuyGold is the only
			// unpriced button.
			ShopButton<Btn_BuyCash>(go, "Btn_BuyCash", b => b.CashNum = 100);
			ShopButton<Btn_BuyBomb>(go, "Btn_BuyBomb", b => b.BombNum = 1);
			ShopButton<Btn_BuyHeal>(go, "Btn_BuyHeal", b => b.HealNum = 1);
			ShopButton<Btn_BuyGold>(go, "Btn_BuyGold", b => b.GoldNum = 10, false);
			Button<Btn_test_AddCash>(go, "Btn_test_AddCash");
			Button<Btn_test_AddGold>(go, "Btn_test_AddGold");

			// Builds four units, Unit_1 to Unit_4, each with a name, a money type sprite, an image
			// and a price. The array goes to GUI_RandomShop_Manager in that order.
			GameObject shop = Go("RandomShop", go);
			GameObject[] units = new GameObject[4];
			for (int i = 0; i < units.Length; i++)
			{
				units[i] = Go("Unit_" + (i + 1), shop);
				Label(units[i], "Label_Name");
				Sprite(units[i], "Sprite_MoneyType");
				Sprite(units[i], "Sprite_Image");
				Label(units[i], "Label_Price");
			}
			Add<GUI_RandomShop_Manager>(shop, r => r.UIUnitWindowGOArray = units);
			return tab;
		}
	}
}
