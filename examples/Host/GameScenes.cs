// The in-game scenes: Stage_0 to the last stage of the level table, Stage_Survivor and Stage_Arena.
// Each holds the player, the store, the HUD with its buttons and panels, and its mode's manager,
// made first so that its Start, which loads the equipment, runs before the HUD's.
// The player stands at the origin and the zombies come from spawn points 30 units ahead.
using System.Collections.Generic;
using UnityEngine;
using static Host.Build;

namespace Host
{
	public static class GameScenes
	{
		/// <summary>
		/// The last stage's levels run on the kit's old spawner (waves of cube sets); the others on
		/// the level data sets.
		/// </summary>
		public static void Stage(int theStageIndex, int theStageCount, int theLevelNum)
		{
			// The old spawner is chosen only for the last stage. With theStageCount 4, stage index
			// 3 takes the cube-set waves and indexes 0 to 2 take the level data sets.
			bool oldSpawn = theStageIndex == theStageCount - 1;
			LevelManager manager = Go<LevelManager>("LevelManager", null, m => m.isOldSpawn = oldSpawn);
			GameObject root = InGame();
			// The prefab has 30 hit points and is worth 10 points. One prefab serves every level
			// of the stage, and the old waves and the level data both refer to it.
			GameObject zombie = Zombie(30, 10);
			// Points makes three new root objects for each call: spawn points at z 30 and
			// waypoints at z 15, each at x -5, 0 and 5.
			Transform[] spawns = Points("SpawnPos", 30);
			Transform[] waypoints = Points("WayPoint", 15);
			if (oldSpawn)
			{
				manager.LevelDataGO = Go("LevelData");
				// The Waypoint components go on the same waypoint objects, so every level's
				// spawner walks the same three positions.
				Waypoint[] marks = System.Array.ConvertAll(waypoints, w => w.gameObject.AddComponent<Waypoint>());
				GameObject[] spawners = new GameObject[theLevelNum];
				for (int i = 0; i < theLevelNum; i++)
				{
					spawners[i] = Go("Level_" + (i + 1), manager.LevelDataGO);
					// Add runs the init before it returns, so the lambda reads the loop's i while
					// it still holds this level's index, even though i itself is captured.
					Add<LevelSpawner>(spawners[i], s =>
					{
						// Each level has two equal waves of 2 + i zombies. Level_1 (i 0) spawns 2
						// and 2, and Level_3 spawns 4 and 4.
						s.waves = new[] { OldWave(zombie, 2 + i), OldWave(zombie, 2 + i) };
						// There is one delay per wave, so this array stays as long as the waves
						// array.
						s.WaveSpawnDelay = new[] { 0f, 5f };
						s.spawners = spawns;
						s.waypoints = marks;
						s.spawnTime = 0.5f;
					});
				}
				// The spawners are listed in level order, so entry i is the object Level_(i + 1).
				Add<LevelData>(manager.LevelDataGO, d => d.LevelDataGOArray = spawners);
			}
			else
			{
				manager.levelMapData = Go<LevelMapData>("LevelMapData", null, d =>
				{
					// The level map holds GameObjects while Points returns Transforms, so both
					// arrays are converted one for one and keep their order.
					d.spawnPosArray = System.Array.ConvertAll(spawns, s => s.gameObject);
					d.wayPointArray = System.Array.ConvertAll(waypoints, w => w.gameObject);
					d.enemyPrefabsArray = new[] { zombie };
					d.levelDataSetArray = new LevelDataSet[theLevelNum];
					for (int i = 0; i < theLevelNum; i++)
						d.levelDataSetArray[i] = Go<LevelDataSet>("Level_" + (i + 1), d.gameObject, s => s.waveDataSetList = Waves(theStageIndex, i));
				});
			}

			UIPanel success = Panel(root, "Success", false);
			manager.UISuccess = success;
			manager.UISuccessLabel = Label(success.gameObject, "Label_Score");
			manager.UIS_CashLabel = Label(success.gameObject, "Label_Cash");
			manager.UIS_GoldLabel = Label(success.gameObject, "Label_Gold");
			manager.UIS_Item_1_Label = Label(Sprite(success.gameObject, "Item_1", false).gameObject, "Label");
			manager.UIS_Item_2_Label = Label(Sprite(success.gameObject, "Item_2", false).gameObject, "Label");
			Button<Btn_Ingame_Next>(success.gameObject, "Btn_Next");
			ExitButtons(success.gameObject);

			UIPanel fail = Panel(root, "Fail", false);
			manager.UIFail = fail;
			manager.UIFailLabel = Label(fail.gameObject, "Label_Score");
			manager.UIF_CashLabel = Label(fail.gameObject, "Label_Cash");
			manager.UIF_GoldLabel = Label(fail.gameObject, "Label_Gold");
			ExitButtons(fail.gameObject);

			Go<test_weaponchnage>("WeaponChange", null, t => t.GunSaveStr = "AK47");
		}

		/// <summary>
		/// A level's waves: one more wave and one more zombie a group for each level further on.
		/// </summary>
		static List<LevelDataSet.WaveDataSet> Waves(int theStageIndex, int theLevelIndex)
		{
			// A level index L gives L + 1 waves. Stage 1, level index 2 gives three waves. Each
			// holds one group of 3 zombies with 40 HP, at spawn positions 1, 2 and 3, after 1, 3
			// and 3 seconds.
			var waves = new List<LevelDataSet.WaveDataSet>();
			for (int w = 0; w <= theLevelIndex; w++)
			{
				var group = new LevelDataSet.SpawnEnemyDataSet { spawnNum = 1 };
				// The group gets 2 + theStageIndex entries, all prefab ID 1: two zombies a group
				// in stage 0, three in stage 1.
				for (int n = 0; n < 2 + theStageIndex; n++) group.prefabIDList.Add(1);
				group.enemyDataSet = new LevelDataSet.EnemyDataSet { HP = 30 + 10 * theStageIndex, MoveSpeed = 3, AttackSpeed = 2, Attack = 5 };
				// The spawn position index cycles 1, 2, 3, 1, … over the waves, one step for each
				// of the three points that Points makes.
				var position = new LevelDataSet.SpawnPosDataSet { spawnPosIndex = 1 + w % 3, spawnDelayTime = 0.5f };
				position.spawnEnemyDataSetList.Add(group);
				// The first wave waits 1 second and every later wave waits 3.
				var wave = new LevelDataSet.WaveDataSet { waveSpawnDelayTime = w == 0 ? 1 : 3 };
				wave.spawnPosDataSetList.Add(position);
				waves.Add(wave);
			}
			return waves;
		}

		static Wave OldWave(GameObject theZombie, int theCount)
		{
			// A single cube set spawns theCount copies of the zombie prefab. Its fix gives 30 hit
			// points, 5 damage, attack time 2 and the same force constant of 300000 that Zombie
			// sets on EnemyMovement.
			CubeSet set = new CubeSet
			{
				cubes = new[] { theZombie.transform },
				amts = new[] { theCount },
				Fixs = new[] { new EnemyFix { hitPoints = 30, damage = 5, attackTime = 2, forceConstant = 300000 } },
			};
			return new Wave { cubeSets = new[] { set } };
		}

		public static void Survivor()
		{
			// The survivor zombie has 50 hit points and is worth 10 points. Spawns come 1 apart
			// and waves 5 apart.
			SurvivorManager manager = Go<SurvivorManager>("SurvivorManager", null);
			GameObject root = InGame();
			manager.Prefabs_Zombie = new[] { Zombie(50, 10) };
			manager.Spawn_Pos = Points("SpawnPos", 30);
			manager.WP_Pos = Points("WayPoint", 15);
			manager.Delay_Spawn = 1;
			manager.Delay_Wave = 5;
			manager.Prefabs_BossSign = Prefab("BossSign");

			// The result panel starts inactive under the UI root, beside the HUD. Only the
			// manager's references reach its labels.
			UIPanel result = Panel(root, "Result", false);
			manager.UIResult = result;
			manager.UIResultScoreLabel = Label(result.gameObject, "Label_Score");
			manager.UIR_CashLabel = Label(result.gameObject, "Label_Cash");
			manager.UIR_GoldLabel = Label(result.gameObject, "Label_Gold");
			ExitButtons(result.gameObject);

			// The submit panel starts inactive and holds the name label, the score label and two
			// buttons.
			UIPanel submit = Panel(root, "Submit", false);
			manager.UIPanel_Submit = submit;
			manager.UILabel_PlayerName = Label(submit.gameObject, "Input_PlayerName");
			manager.UILabel_PlayerScore = Label(submit.gameObject, "Label_PlayerScore");
			// The Btn_RandomName script and the manager hold the very same label object, so
			// anything it writes there is what the manager's UILabel_PlayerName refers to.
			Button<test>(submit.gameObject, "Btn_RandomName", t => t.UILabel_Name = manager.UILabel_PlayerName);
			Button<Btn_Submit>(submit.gameObject, "Btn_Submit");
		}

		/// <summary>
		/// Arena zombies are worth more points, as the score must reach an opponent's power.
		/// </summary>
		public static void Arena()
		{
			// Arena zombies have 60 hit points and are worth 100 points each, ten times a stage
			// zombie. Spawns come 2 apart.
			ArenaBattleManager manager = Go<ArenaBattleManager>("ArenaBattleManager", null);
			GameObject root = InGame();
			manager.Prefabs_Zombie = new[] { Zombie(60, 100) };
			manager.Spawn_Pos = Points("SpawnPos", 30);
			manager.WP_Pos = Points("WayPoint", 15);
			manager.Delay_Spawn = 2;
			// The arena result panel has one label and only a Main button, with no Restart.
			manager.UIResult = Panel(root, "Result", false);
			manager.UIResultLabel = Label(manager.UIResult.gameObject, "Label");
			Button<Btn_Ingame_Main>(manager.UIResult.gameObject, "Btn_Main");
		}

		/// <summary>
		/// These are the Restart and Main buttons shared by the stage success panel, the stage fail
		/// panel and the survivor result panel.
		/// </summary>
		static void ExitButtons(GameObject theParent)
		{
			Button<Btn_Ingame_Restart>(theParent, "Btn_Restart");
			Button<Btn_Ingame_Main>(theParent, "Btn_Main");
		}

		/// <summary>
		/// The points are named theName_1 to theName_3. Points("SpawnPos", 30) gives SpawnPos_1 at
		/// (-5, 0, 30), SpawnPos_2 at (0, 0, 30) and SpawnPos_3 at (5, 0, 30).
		/// </summary>
		static Transform[] Points(string theName, float theZ)
		{
			Transform[] points = new Transform[3];
			for (int i = 0; i < points.Length; i++)
			{
				points[i] = Go(theName + "_" + (i + 1)).transform;
				points[i].position = new Vector3(5 * (i - 1), 0, theZ);
			}
			return points;
		}

		/// <summary>
		/// The zombie prefab with the kit's enemy parts and the game's reactions to them.
		/// </summary>
		static GameObject Zombie(float theHitPoints, int thePoint)
		{
			GameObject zombie = Prefab("Zombie");
			Add<EnemyMovement>(zombie, m => m.forceConstant = 300000);
			Add<EnemyAttack>(zombie, a =>
			{
				a.damage = 5;
				a.attackTime = 2;
			});
			// The hit points depend on the mode: 30 in stages, 50 in survivor and 60 in arena.
			Add<EnemyDamageReceiver>(zombie, r => r.hitPoints = theHitPoints);
			// The Animation and AudioSource components sit on the same object as ZombieAnim and
			// ZombieSound.
			Add<Animation>(zombie);
			Add<ZombieAnim>(zombie, a =>
			{
				// The clips are named objects with set lengths: idle and walk 1 second, hurt 0.3
				// and attack 0.5.
				a.IdleClip = new AnimationClip { name = "idle", length = 1 };
				a.MoveClip = new AnimationClip { name = "walk", length = 1 };
				a.beHurtClip = new AnimationClip { name = "hurt", length = 0.3f };
				a.AttackClip = new AnimationClip { name = "attack", length = 0.5f };
			});
			Add<AudioSource>(zombie);
			Add<ZombieSound>(zombie, s =>
			{
				s.SpawnSound = new AudioClip { name = "zombie_spawn" };
				s.AttackSound = new AudioClip { name = "zombie_attack" };
				s.StunSound = new AudioClip { name = "zombie_hurt" };
			});
			// The points per zombie are 10 in stages and survivor and 100 in arena.
			Add<ZombiePointReceiver>(zombie, p => p.Point = thePoint);
			return zombie;
		}

		/// <summary>
		/// What every in-game scene holds: the store, the player, the touch input, the in-game offer
		/// and the HUD with its buttons and panels. Returns the UI root.
		/// </summary>
		static GameObject InGame()
		{
			// Each in-game scene builds its own store objects through Common.Store, the same as
			// MainScene.
			Common.Store();
			Go<BackToMain>("BackToMain", null);
			Go<InGameIAPGoodManager>("InGameIAPGood", null, g =>
			{
				g.HealSprite = new Sprite { name = "Heal" };
				g.BombSprite = new Sprite { name = "Bomb" };
			});

			GameObject root = Go("UI Root");
			GameObject hud = Go("HUD", root);
			// RedWindow starts inactive. The Hurt sprite made below is its child, so the sprite
			// stays out of the active hierarchy until the window is turned on.
			GameObject redWindow = Go("RedWindow", hud, false);

			GameObject player = Go("Player");
			player.tag = "Player";
			// The weapon camera is a child of the player, and MobileInputManager is handed its
			// transform as PlayerCam.
			GameObject weaponCamera = Go("Weapon Camera", player);
			Add<Camera>(weaponCamera);
			Add<PlayerWeapons>(player);
			Add<PlayerHealth>(player, h => h.redWindowGO = redWindow);
			Add<AddHealth>(player);
			Add<ThrowBomb>(player, t => t.BombGO = Prefab("Bomb"));
			Add<PlayerMessageReceiver>(player);
			Go<MobileInputManager>("MobileInput", null, m => m.PlayerCam = weaponCamera.transform);
			Go<VCAnalogJoystickBase>("Joystick", null, j => j.vcName = "stick");

			InGameUIManager ui = Add<InGameUIManager>(hud);
			ui.HurtSprite = Sprite(redWindow, "Hurt");
			ui.UIHPSprite = Sprite(hud, "HP");
			ui.UIAMMOLabel = Label(hud, "Label_AMMO");
			ui.UIBombLabel = Label(hud, "Label_Bomb");
			ui.UIHealLabel = Label(hud, "Label_Heal");
			// Aim, the score label, the HUD point label and the message label all start inactive.
			// Show skips them until something activates them.
			ui.AimUIGO = Go("Aim", hud, false);
			ui.UILabel_Score = Label(hud, "Label_Score", "", false);
			ui.UILabel_HUDPoint = Label(hud, "Label_HUDPoint", "", false);
			Add<UnActiveTime>(ui.UILabel_HUDPoint.gameObject);
			ui.UILabel_Message = Label(hud, "Label_Message", "", false);

			Button<Btn_Fire>(hud, "Btn_Fire");
			Button<Btn_Bomb>(hud, "Btn_Bomb");
			Button<Btn_Heal>(hud, "Btn_Heal");
			Button<Btn_SwitchType>(hud, "Btn_Aim");
			Button<Btn_Ingame_BulletBuy>(hud, "Btn_BulletBuy");
			Button<Btn_InGame_Buy>(hud, "Btn_Shop");
			// These two buttons carry no script of their own. Their UIEventListener onClick makes
			// Show list them as click targets, and they look up InGameUIManager.instance only when
			// clicked, not while the scene is built.
			Wired(hud, "Btn_SwitchGun", () => InGameUIManager.instance.OCSwitchGunUI(true));
			Wired(hud, "Btn_Offer", () => InGameUIManager.instance.SwitchInGameIAPUI(true, true));
			Button<Btn_test>(hud, "Btn_TestEquip");
			Button<Btn_Bomb_test>(hud, "Btn_TestHeal");

			// The gun switch panel holds an empty grid, a wired close button and the GunItem
			// prefab, which lies outside the scene.
			ui.UISwitchGun = Panel(root, "SwitchGun", false);
			ui.UIGunGrid = Go<UIGrid>("Grid", ui.UISwitchGun.gameObject);
			Wired(ui.UISwitchGun.gameObject, "Btn_Close", () => InGameUIManager.instance.OCSwitchGunUI(false));
			ui.GunItemGO_UI = Prefab("GunItem");
			Add<SVItem_Btn_Gun_Select>(ui.GunItemGO_UI);
			Go<UI2DSprite>("Gun Image", ui.GunItemGO_UI);
			Label(ui.GunItemGO_UI, "Label_Name");

			ui.UIPanel_IGIAP = Panel(root, "Offer", false);
			ui.UIButton_IGIAP2DSpirte = Go<UI2DSprite>("Good", ui.UIPanel_IGIAP.gameObject);
			ui.UILabel_IGIAPGoodNum = Label(ui.UIPanel_IGIAP.gameObject, "Label_GoodNum");
			ui.BtnScript_IGIAPBuy = Button<Btn_InGame_IAP_BuyGood>(ui.UIPanel_IGIAP.gameObject, "Btn_Buy");
			Label(ui.BtnScript_IGIAPBuy.gameObject, "Label");
			// Button<T> adds the UIButton to the same object as the script, so GetComponent finds
			// the button of Btn_RemoveAd.
			ui.UIButton_IGIAPRemoveAd = Button<Btn_InGame_IAP_Buttons>(ui.UIPanel_IGIAP.gameObject, "Btn_RemoveAd", b => b.ButtonType = Btn_InGame_IAP_Buttons.EInGameIAPButtonType.EIGIAPBT_RemoveAd).GetComponent<UIButton>();
			Button<Btn_InGame_IAP_Buttons>(ui.UIPanel_IGIAP.gameObject, "Btn_Later", b => b.ButtonType = Btn_InGame_IAP_Buttons.EInGameIAPButtonType.EIGIAPBT_Later);

			ui.UIPanel_IGShop = Panel(root, "GoldShop", false);
			// Each pass makes its own gold variable, and the init runs at once. This gives
			// Btn_Gold_100 with GoldNum 100 and Btn_Gold_500 with GoldNum 500, each with a
			// Label-gold child.
			foreach (int gold in new[] { 100, 500 })
				Label(Button<Btn_InGame_BuyGold>(ui.UIPanel_IGShop.gameObject, "Btn_Gold_" + gold, b => b.GoldNum = gold).gameObject, "Label-gold");
			ui.UIButton_IGShopRemoveAd = Button<Btn_InGame_Buy_Buttons>(ui.UIPanel_IGShop.gameObject, "Btn_RemoveAd", b => b.ButtonType = Btn_InGame_Buy_Buttons.EInGameBuyButtonType.EIGBBT_RemoveAd).GetComponent<UIButton>();
			Button<Btn_InGame_Buy_Buttons>(ui.UIPanel_IGShop.gameObject, "Btn_Later", b => b.ButtonType = Btn_InGame_Buy_Buttons.EInGameBuyButtonType.EIGBBT_Later);
			// The UI root goes back to the mode builders, which hang their result, success, fail
			// or submit panels under it, beside the HUD.
			return root;
		}
	}
}
