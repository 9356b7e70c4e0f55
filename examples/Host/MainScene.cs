// The MainScene scene: the UIGO_* menu with its player bar, bottom tabs (battle, weapon, shop, arena),
// the buy-money panel and the settings panel.
using UnityEngine;
using static Host.Build;

namespace Host
{
	public static class MainScene
	{
		/// <summary>
		/// Stats returns labels in this order, so in each of the three weapon pages stats[0] is the
		/// range label and stats[4] is the ammo label.
		/// </summary>
		static readonly string[] StatNames = { "Label_Range", "Label_Dmg", "Label_F_Rate", "Label_Reload", "Label_AMMO" };

		public static void Build()
		{
			// The store and the weapon preview are built before the UI.
			Common.Store();
			Common.WeaponPreview();
			Go<BackToStart>("BackToStart", null);
			// The goods camera starts inactive. The Weapon page and the Part page are both given
			// this one object.
			GameObject camera = Go("ShowGoodsCamera", null, false);

			GameObject root = Go("UI Root");
			GameObject main = Go("MainGUI", root);
			UIGO_MainGUIManager m = Add<UIGO_MainGUIManager>(main);
			m.UI_tabsTitle = Label(main, "Label_Title");
			m.UIGO_PlayerBar_Manager = PlayerBar(main);
			// The init runs once the component exists, so t.gameObject is already there to parent
			// the four tab buttons.
			m.UIGO_ButtomTabs_Manager = Go<UIGO_ButtomTabs_Manager>("ButtomTabs", main, t =>
			{
				t.UIBtn_Battle = Tab(t.gameObject, "Btn_Battle");
				t.UIBtn_Weapon = Tab(t.gameObject, "Btn_Weapon");
				t.UIBtn_Shop = Tab(t.gameObject, "Btn_Shop");
				t.UIBtn_Arena = Tab(t.gameObject, "Btn_Arena");
			});
			m.UIGO_TabBattle_Manager = TabBattle(main);
			m.UIGO_TabWeapon_Manager = TabWeapon(main, camera);
			m.UIGO_TabShop_Manager = TabShop(main);
			// The arena tab gets no children here and starts inactive.
			m.UIGO_TabArena_Manager = Go<UIGO_TabArena_Manager>("Tab_Arena", main, null, false);
			m.UIGO_BuyMoney_Manager = BuyMoney(main);
			m.UIGO_Config_Manager = Go<UIGO_Config_Manager>("Config", main, c =>
			{
				c.UIBtn_Close = Button(c.gameObject, "Btn_Close");
				c.UIBtn_Audio = Button(c.gameObject, "Btn_Audio");
				// The audio button holds a hidden Sprite_Close child, and the whole config panel
				// starts inactive.
				Sprite(c.UIBtn_Audio.gameObject, "Sprite_Close", false);
			}, false);
		}

		static UIGO_PlayerBar_Manager PlayerBar(GameObject theParent)
		{
			return Go<UIGO_PlayerBar_Manager>("PlayerBar", theParent, b =>
			{
				b.UIBtn_Back = Button(b.gameObject, "Btn_Back");
				b.UIBtn_BuyCash = Button(b.gameObject, "Btn_BuyCash");
				b.UIBtn_BuyGold = Button(b.gameObject, "Btn_BuyGold");
				b.UIBtn_Config = Button(b.gameObject, "Btn_Config");
				b.UILabel_Cash = Label(b.gameObject, "Label_Cash");
				b.UILabel_Gold = Label(b.gameObject, "Label_Gold");
			});
		}

		/// <summary>
		/// Each tab button gets an inactive Sprite_NewSign child.
		/// </summary>
		static UIButton Tab(GameObject theParent, string theName)
		{
			UIButton b = Button(theParent, theName);
			Sprite(b.gameObject, "Sprite_NewSign", false);
			return b;
		}

		/// <summary>
		/// A panel of a tab, with its place in the menu tree for the back button.
		/// </summary>
		static T Page<T>(string theName, GameObject theParent, UIGO_Hierarchy theUp, bool theActive = false) where T : Component
		{
			// The page takes theActive as given, and its UIGO_Hierarchy takes theUp as Parent. The
			// chain runs LevelList → StageList → AllBattle, and AllBattle's Parent is null.
			T c = Go<T>(theName, theParent, null, theActive);
			Add<UIGO_Hierarchy>(c.gameObject, h => h.Parent = theUp);
			return c;
		}

		static UIGO_TabBattle_Manager TabBattle(GameObject theParent)
		{
			// The battle tab starts inactive, while AllBattle inside it is made active, so it
			// shows once the tab does.
			UIGO_TabBattle_Manager tab = Go<UIGO_TabBattle_Manager>("Tab_Battle", theParent, null, false);
			GameObject go = tab.gameObject;

			UIGO_TabBattle_AllBattle_Manager all = Page<UIGO_TabBattle_AllBattle_Manager>("AllBattle", go, null, true);
			all.UIGO_LevelBtnGO = Button(all.gameObject, "Btn_Level").gameObject;
			all.UIGO_SurvivorBtnGO = Button(all.gameObject, "Btn_Survivor").gameObject;
			all.UIGO_ArenaBtnGO = Button(all.gameObject, "Btn_Arena").gameObject;
			UIGO_Hierarchy allUp = all.GetComponent<UIGO_Hierarchy>();

			UIGO_TabBattle_StageList_Manager stages = Page<UIGO_TabBattle_StageList_Manager>("StageList", go, allUp);
			stages.UI_rootGrid = Go<UIGrid>("Grid", stages.gameObject, g => g.arrangement = UIGrid.Arrangement.Vertical);
			stages.StageBtnGO = Prefab("StageBtn");
			Add<UIButton>(stages.StageBtnGO);
			// With no strings, Param gives the stage button prefab an empty ParamArray.
			Param(stages.StageBtnGO);
			Label(stages.StageBtnGO, "Label");
			Go<UI2DSprite>("2D Sprite", stages.StageBtnGO);
			Sprite(stages.StageBtnGO, "Sprite_Lock");

			UIGO_TabBattle_LevelList_Manager levels = Page<UIGO_TabBattle_LevelList_Manager>("LevelList", go, stages.GetComponent<UIGO_Hierarchy>());
			// The stage list keeps the level list's object, and the level list names the stage
			// list as its parent page.
			stages.UIGO_LevelList = levels.gameObject;
			levels.UI_rootGrid = Go<UIGrid>("Grid", levels.gameObject, g => g.arrangement = UIGrid.Arrangement.Vertical);
			levels.LevelBtnGO = Prefab("LevelBtn");
			Add<UIButton>(levels.LevelBtnGO);
			Param(levels.LevelBtnGO);
			Label(levels.LevelBtnGO, "Label");
			// The level button prefab has four award sprites, each with its own Label child.
			foreach (string award in new[] { "Gold_Award", "Cash_Award", "GameItem_1_Award", "GameItem_2_Award" })
				Label(Sprite(levels.LevelBtnGO, award).gameObject, "Label");
			Sprite(levels.LevelBtnGO, "Sprite_Lock");

			UIGO_TabBattle_Arena_Manager arena = Page<UIGO_TabBattle_Arena_Manager>("Arena", go, allUp);
			arena.UIGO_LeaderBoard = Go("LeaderBoard", arena.gameObject);
			// There are eleven rows, Row_1 to Row_11, with position labels "1" to "11" and power
			// labels "0".
			arena.SVItemGOArray = Common.BoardRows(arena.UIGO_LeaderBoard, 11, "Label-Position", "Label-Power");
			arena.UIGO_Loading = Go("Loading", arena.gameObject);
			Label(arena.UIGO_Loading, "Label", "Loading...");
			arena.UILabel_Time = Label(arena.gameObject, "Label_Time");
			// Label_PlayerInfo is a direct child of LeaderBoard, beside the rows rather than
			// inside one.
			arena.UILabel_PlayerInfo = Label(arena.UIGO_LeaderBoard, "Label_PlayerInfo");

			UIGO_TabBattle_Survival_Manager survival = Page<UIGO_TabBattle_Survival_Manager>("Survival", go, allUp);
			GameObject s = survival.gameObject;
			// Loading starts shown and Data hidden. The rank info, the update info and the ten
			// score rows all sit under Data.
			survival.UIWC_Loading = Go<UIWidget>("Loading", s);
			Label(survival.UIWC_Loading.gameObject, "Label", "Loading...");
			survival.UIWC_Data = Go<UIWidget>("Data", s, null, false);
			survival.UIWC_RankInfo = Go<UIWidget>("RankInfo", survival.UIWC_Data.gameObject);
			Label(survival.UIWC_RankInfo.gameObject, "Label-Rank");
			Label(survival.UIWC_RankInfo.gameObject, "Label-Group");
			survival.UIWC_UpdateInfo = Go<UIWidget>("UpdateInfo", survival.UIWC_Data.gameObject);
			Label(survival.UIWC_UpdateInfo.gameObject, "Label-NextRank");
			survival.UIGO_DataArray = Common.BoardRows(survival.UIWC_Data.gameObject, 10, "Label-Position", "Label-Score");
			survival.UIBtn_Survival = Button(s, "Btn_Survival");

			tab.UIGO_TabBattle_AllBattle_Manager = all;
			tab.UIGO_TabBattle_StageList_Manager = stages;
			tab.UIGO_TabBattle_LevelList_Manager = levels;
			tab.UIGO_TabBattle_Arena_Manager = arena;
			tab.UIGO_TabBattle_Survival_Manager = survival;
			return tab;
		}

		static UILabel[] Stats(GameObject theParent)
		{
			// ConvertAll keeps the order of StatNames, and each call makes a new set of labels
			// under theParent.
			return System.Array.ConvertAll(StatNames, n => Label(theParent, n));
		}

		/// <summary>
		/// The weapon list shows four of the eight guns at a time; the loop scroll view moves the
		/// ones out of sight round to the other end.
		/// </summary>
		static UIGO_TabWeapon_Manager TabWeapon(GameObject theParent, GameObject theCamera)
		{
			UIGO_TabWeapon_Manager tab = Go<UIGO_TabWeapon_Manager>("Tab_Weapon", theParent, null, false);

			UIGO_TabWeapon_Weapon_Manager w = Page<UIGO_TabWeapon_Weapon_Manager>("Weapon", tab.gameObject, null, true);
			GameObject wgo = w.gameObject;
			w.ShowGoodsCameraGO = theCamera;
			w.UIPanel_WeaponList = Panel(wgo, "WeaponList");
			// The clip region is centred at (0, -150) and is 200 wide and 400 tall. With cells 100
			// apart, four weapon rows fit at a time.
			w.UIPanel_WeaponList.baseClipRegion = new Vector4(0, -150, 200, 400);
			UIGrid grid = Go<UIGrid>("Grid", w.UIPanel_WeaponList.gameObject, g =>
			{
				g.arrangement = UIGrid.Arrangement.Vertical;
				g.cellHeight = 100;
			});
			// The loop scroll view's perfix is "Weapon", the same start as the cell names
			// Weapon_000 and on.
			Add<SZUILoopScrollView>(grid.gameObject, l => l.perfix = "Weapon");
			// The button count follows WeaponNameStrArray, the list Common.Store builds its guns
			// from, so button i and the store's gun i share an index.
			w.UIBtn_WeaponArray = new UIButton[WeaponSystemManager.WeaponNameStrArray.Length];
			for (int i = 0; i < w.UIBtn_WeaponArray.Length; i++)
			{
				// D3 pads the index, giving Weapon_000 to Weapon_007 for eight guns. Text order of
				// the names then matches index order.
				GameObject b = Sprite(grid.gameObject, string.Format("Weapon_{0:D3}", i)).gameObject;
				w.UIBtn_WeaponArray[i] = Add<UIButton>(b);
				Add<UIGO_Param>(b);
				Label(b, "Label");
				Sprite(b, "Sprite_Equiped", false);
				Sprite(b, "Sprite_NewSign", false);
			}
			// The grid is repositioned only after all cells exist, so the layout counts every one
			// of them.
			grid.Reposition();
			UILabel[] stats = Stats(wgo);
			w.UILabel_Range = stats[0];
			w.UILabel_Dmg = stats[1];
			w.UILabel_F_Rate = stats[2];
			w.UILabel_Reload = stats[3];
			w.UILabel_AMMO = stats[4];
			// The UnOwned and Owned panels both start inactive.
			w.UIGO_UnOwnPanel = Go("UnOwned", wgo, false);
			w.UIBtn_CashBuy = Button(w.UIGO_UnOwnPanel, "Btn_CashBuy");
			Label(w.UIBtn_CashBuy.gameObject, "Label");
			w.UIBtn_GoldBuy = Button(w.UIGO_UnOwnPanel, "Btn_GoldBuy");
			Label(w.UIBtn_GoldBuy.gameObject, "Label");
			w.UIGO_OwnedPanel = Go("Owned", wgo, false);
			w.UIBtn_Upgrade = Button(w.UIGO_OwnedPanel, "Btn_Upgrade");
			Sprite(w.UIBtn_Upgrade.gameObject, "Sprite_NewSign", false);
			w.UIBtn_Part = Button(w.UIGO_OwnedPanel, "Btn_Part");
			w.UIBtn_BuyBullet = Button(w.UIGO_OwnedPanel, "Btn_BuyBullet");
			Label(w.UIBtn_BuyBullet.gameObject, "Label_Price");
			w.UILabel_BulletNum = Label(w.UIGO_OwnedPanel, "Label_BulletNum");
			// The Upgrade page and the Part page both name the Weapon page as their parent page.
			UIGO_Hierarchy up = w.GetComponent<UIGO_Hierarchy>();

			UIGO_TabWeapon_Upgrade_Manager u = Page<UIGO_TabWeapon_Upgrade_Manager>("Upgrade", tab.gameObject, up);
			GameObject ugo = u.gameObject;
			u.UILabel_WeaponName = Label(ugo, "Label_WeaponName");
			GameObject costs = Go("Costs", ugo);
			// There are seven cost units, Unit_1 to Unit_7, under Costs. Each has name, have and
			// cost labels and a sprite.
			u.UIGO_CostUnitArray = new GameObject[7];
			for (int i = 0; i < u.UIGO_CostUnitArray.Length; i++)
			{
				GameObject unit = u.UIGO_CostUnitArray[i] = Go("Unit_" + (i + 1), costs);
				Label(unit, "Label_Name");
				Label(unit, "Label_Have");
				Label(unit, "Label_Cost");
				Sprite(unit, "Sprite");
			}
			u.UILabel_CashCost = Label(ugo, "Label_CashCost");
			GameObject parts = Go("Parts", ugo);
			u.UIBtn_PartArray = new UIButton[4];
			for (int i = 0; i < u.UIBtn_PartArray.Length; i++)
			{
				u.UIBtn_PartArray[i] = Button(parts, "Btn_Part_" + (i + 1));
				// Each part button's param is its number as text, from "1" to "4".
				Param(u.UIBtn_PartArray[i].gameObject, (i + 1).ToString());
				Sprite(u.UIBtn_PartArray[i].gameObject, "Sprite_NewSign", false);
			}
			u.UIBtn_Upgrade = Button(ugo, "Btn_Upgrade");
			Sprite(u.UIBtn_Upgrade.gameObject, "Sprite_NewSign", false);
			// Stats makes a fresh set of five labels under the Upgrade page. Only the stats
			// variable is reused.
			stats = Stats(ugo);
			u.UILabel_Range = stats[0];
			u.UILabel_Dmg = stats[1];
			u.UILabel_F_Rate = stats[2];
			u.UILabel_Reload = stats[3];
			u.UILabel_AMMO = stats[4];

			UIGO_TabWeapon_Part_Manager p = Page<UIGO_TabWeapon_Part_Manager>("Part", tab.gameObject, up);
			GameObject pgo = p.gameObject;
			p.ShowGoodsCameraGO = theCamera;
			// The part item prefab lies outside the scene and holds a button, the
			// SVItem_WeaponPart script, a label and an equipped sprite.
			p.SVItemPrefabGO = Prefab("PartItem");
			Add<UIButton>(p.SVItemPrefabGO);
			Add<SVItem_WeaponPart>(p.SVItemPrefabGO);
			Label(p.SVItemPrefabGO, "Label");
			Sprite(p.SVItemPrefabGO, "Sprite_Equiped");
			p.UIGrid_PartList = Go<UIGrid>("Grid", pgo, g => g.arrangement = UIGrid.Arrangement.Vertical);
			p.UIGO_UnOwnPanel = Go("UnOwned", pgo, false);
			p.UIBtn_CashBuy = Button(p.UIGO_UnOwnPanel, "Btn_CashBuy");
			p.UILabel_Cash = Label(p.UIBtn_CashBuy.gameObject, "Label");
			p.UIBtn_GoldBuy = Button(p.UIGO_UnOwnPanel, "Btn_GoldBuy");
			p.UILabel_Gold = Label(p.UIBtn_GoldBuy.gameObject, "Label");
			stats = Stats(pgo);
			p.UILabel_Range = stats[0];
			p.UILabel_Dmg = stats[1];
			p.UILabel_F_Rate = stats[2];
			p.UILabel_Reload = stats[3];
			p.UILabel_AMMO = stats[4];

			tab.UIGO_TabWeapon_Weapon_Manager = w;
			tab.UIGO_TabWeapon_Upgrade_Manager = u;
			tab.UIGO_TabWeapon_Part_Manager = p;
			return tab;
		}

		/// <summary>
		/// Six slots of the random shop (the first three for cash, the others for gold), then heal
		/// and bomb packs for gold.
		/// </summary>
		static UIGO_TabShop_Manager TabShop(GameObject theParent)
		{
			return Go<UIGO_TabShop_Manager>("Tab_Shop", theParent, t =>
			{
				GameObject go = t.gameObject;
				// The number of shop slots comes from RandomShopSystemManager.ShopItemCount. Each
				// slot is a button Unit_(i + 1) whose param is "1", "2" and so on.
				t.UIUnitWindowGOArray = new GameObject[RandomShopSystemManager.ShopItemCount];
				for (int i = 0; i < t.UIUnitWindowGOArray.Length; i++)
				{
					GameObject unit = t.UIUnitWindowGOArray[i] = Button(go, "Unit_" + (i + 1)).gameObject;
					Param(unit, (i + 1).ToString());
					Label(unit, "Label_Name");
					// The sold-out label starts inactive in every slot.
					Label(unit, "Label_SellOut", "Sold out", false);
					Sprite(unit, "Sprite_MoneyType");
					Sprite(unit, "Sprite_Image");
					Label(unit, "Label_Price");
				}
				t.UIBtn_Refresh = Button(go, "Btn_Refresh");
				// The heal pack and the bomb pack both carry the param "2".
				t.UIBtn_BuyHeal = Pack(go, "Btn_BuyHeal", "2");
				t.UIBtn_BuyBomb = Pack(go, "Btn_BuyBomb", "2");
				t.UILabel_HealNum = Label(go, "Label_HealNum");
				t.UILabel_BombNum = Label(go, "Label_BombNum");
			}, false);
		}

		static UIButton Pack(GameObject theParent, string theName, string theCount)
		{
			UIButton b = Button(theParent, theName);
			Param(b.gameObject, theCount);
			Label(b.gameObject, "Label_Num");
			Label(b.gameObject, "Label_Price");
			return b;
		}

		/// <summary>
		/// Cash packs bought with gold, and gold packs bought from the platform's store.
		/// </summary>
		static UIGO_BuyMoney_Manager BuyMoney(GameObject theParent)
		{
			return Go<UIGO_BuyMoney_Manager>("BuyMoney", theParent, b =>
			{
				b.UIBtn_Close = Button(b.gameObject, "Btn_Close");
				// The cash packs are 500, 1000 and 5000, named Btn_Cash_500 and so on, each
				// carrying its amount as its param.
				b.UIBtn_BuyCashArray = System.Array.ConvertAll(new[] { 500, 1000, 5000 }, n => MoneyPack(b.gameObject, "Btn_Cash_" + n, n));
				// The gold packs are 10, 50 and 100, built the same way as the cash packs.
				b.UIBtn_BuyGoldArray = System.Array.ConvertAll(new[] { 10, 50, 100 }, n => MoneyPack(b.gameObject, "Btn_Gold_" + n, n));
			}, false);
		}

		static UIButton MoneyPack(GameObject theParent, string theName, int theAmount)
		{
			UIButton b = Button(theParent, theName);
			// The amount goes into the param as text, so the 500 pack holds "500".
			Param(b.gameObject, theAmount.ToString());
			Sprite(b.gameObject, "Sprite_Image");
			Label(b.gameObject, "Label_Num");
			Label(b.gameObject, "Label_Price");
			Sprite(b.gameObject, "Sprite_MoneyType");
			return b;
		}
	}
}
