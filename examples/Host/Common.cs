// The parts several scenes share: the object kept across scenes, the store of guns, the weapon
// preview of the menus, and the leaderboard rows.
using UnityEngine;
using static Host.Build;

namespace Host
{
	public static class Common
	{
		/// <summary>
		/// The managers' object, made by the first Start scene and kept from then on.
		/// </summary>
		public static void KeptObject(string theServerUrl)
		{
			if (Game_Common.instance != null) return;
			GameObject go = Go("Game");
			Add<Game_Common>(go);
			Add<DataManager>(go);
			Add<MoneyManager>(go);
			Add<PlayerDataManager>(go);
			Add<LevelsDataManager>(go);
			Add<WeaponSystemManager>(go);
			Add<AudioManager>(go);
			Add<ArenaManager>(go);
			Add<RandomShopSystemManager>(go);
			Add<PlayerEquipManager>(go);
			Add<FakeLeaderBoard>(go);
			Add<AdInOne>(go);
			Add<QY_UnityAnalytics>(go, a => a.ClientVersionCode = 1);
			if (theServerUrl != null) Add<FPS_Request>(go, r => r.urlStr = theServerUrl);
			Add<LeaderBoardInOne>(go);
		}

		static readonly string[] UpgradeNames = { "Scope", "Silencer", "Extended Mag" };

		/// <summary>
		/// The store with the eight guns of WeaponSystemManager.WeaponNameStrArray; the first is owned
		/// from the start. Guns get dearer and stronger down the list.
		/// </summary>
		public static void Store()
		{
			GameObject controller = Go("StoreController");
			Add<DBStoreController>(controller);
			Go<StoreManager>("Store", null, s =>
			{
				s.StoreController = controller;
				s.HealGoldPrice = 2;
				s.BombGoldPrice = 3;
				s.CashGoldPrice = 0.01f;
			});
			string[] names = WeaponSystemManager.WeaponNameStrArray;
			for (int i = 0; i < names.Length; i++)
			{
				GameObject weapon = Go(names[i], controller);
				GunScript gun = Add<GunScript>(weapon, g =>
				{
					g.damage = 10 + 5 * i;
					g.fireRate = 0.3f;
					g.range = 40 + 5 * i;
					g.reloadTime = 1.5f;
					g.ammoPerClip = 12;
					g.ammoLeft = 12;
					g.clips = 3;
					g.maxClips = 6;
				});
				Upgrade[] upgrades = new Upgrade[UpgradeNames.Length];
				for (int u = 0; u < upgrades.Length; u++)
				{
					upgrades[u] = Go<Upgrade>(UpgradeNames[u], weapon, up =>
					{
						up.upgradeName = UpgradeNames[u];
						up.upgradeType = u == 2 ? "Ammo" : "Damage";
						up.gun = gun;
						up.DisplayImage = new Sprite();
						up.buyPrice = 300 + 100 * i;
						up.buyGoldPrice = 3 + i;
						up.damageAdd = 5;
						up.rangeAdd = u == 0 ? 20 : 0;
						up.ammoPerClipAdd = u == 2 ? 6 : 0;
					});
				}
				Add<WeaponInfo>(weapon, w =>
				{
					w.gunName = names[i];
					w.owned = i == 0;
					w.upgrades = upgrades;
					w.buyPrice = 800 * i;
					w.buyGoldPrice = 8 * i;
					w.ammoPrice = 100 + 20 * i;
					w.DisplayImage = new Sprite();
				});
			}
		}

		/// <summary>
		/// The menus show the gun in use on a preview stand, which holds it like a player would; the
		/// stand's reflection shares the stand's materials.
		/// </summary>
		public static void WeaponPreview()
		{
			GameObject preview = Go<PlayerWeapons>("WeaponPreview", null).gameObject;
			Renderer stand = Go<Renderer>("Stand", preview, r => r.sharedMaterials = new[] { new Material { name = "stand" } });
			Add<SharedM>(Add<Renderer>(Go("Reflection", preview)).gameObject, m => m.TargetRender = stand);
		}

		/// <summary>
		/// A leaderboard's rows, each with a position, a name and a value label.
		/// </summary>
		public static GameObject[] BoardRows(GameObject theParent, int theCount, string thePositionName, string theValueName)
		{
			GameObject[] rows = new GameObject[theCount];
			for (int i = 0; i < theCount; i++)
			{
				rows[i] = Go("Row_" + (i + 1), theParent);
				Label(rows[i], thePositionName, (i + 1).ToString());
				Label(rows[i], "Label-PlayerName", "PlayerName");
				Label(rows[i], theValueName, "0");
			}
			return rows;
		}
	}
}
