/*
 * Runs one level from start to result. Start reads the chosen level, resets the shared enemy
 * count, starts either the old LevelSpawner waves or the configured LevelDataSet waves, equips the
 * weapon and unfreezes the player. Spawning adds to EnemyMovement.enemies and ends with
 * AllSpawned; IfSuccess runs after that and after each AddPoint, and wins once spawning is done
 * and the count is zero. ResultSuccess grants cash, gold and items and shows the win panel;
 * ResultFail is public and pays weighted score plus 100 cash. Both save and show an interstitial
 * ad.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LevelManager : MonoBehaviour {
	public enum EGameDifficulty
	{
		EGD_Easy,
		EGD_Normal,
		EGD_Hard,
	}
	
	public enum ELevelState
	{
		ELS_Normal,
		ELS_Success,
		ELS_Fail,
	}
	
	private EGameDifficulty GameDifficulty = EGameDifficulty.EGD_Normal;
	
	
	public GameObject LevelDataGO;
	
	private int LevelIndex;
	
	private int ScorePoint = 0;
	
	private bool bSpawnedAll = false;
	
	public ELevelState LevelState = ELevelState.ELS_Normal;
	
	/// <summary>
	/// Set in Awake; other scripts call AddPoint and ResultFail through it.
	/// </summary>
	public static LevelManager instance;

	// In Game UI
	public UIPanel UISuccess;
	public UILabel UISuccessLabel;
	
	public UILabel UIS_CashLabel;
	public UILabel UIS_GoldLabel;
	
	public UIPanel UIFail;
	public UILabel UIFailLabel;
	
	public UILabel UIF_CashLabel;
	public UILabel UIF_GoldLabel;
	
	public UILabel PlayerScore;
	
	public UILabel UIS_Item_1_Label;
	public UILabel UIS_Item_2_Label;
	
	public LevelMapData levelMapData;
	
	// 这个开关是为了测试老系统保存，还能正常的生成敌人
	// 因为新系统是配置表呀，这个作用是测试老系统是否完整
	public bool isOldSpawn = false;

	void Awake()
	{
		instance = this;
		
		LevelState = ELevelState.ELS_Normal;
		GameDifficulty = EGameDifficulty.EGD_Normal;
	}

	void Start () {
		// Must come first: LevelIndex is only known after Init and picks both spawn sources.
		Init();
		
		// Zeroed before any spawn coroutine starts counting enemies.
		EnemyMovement.enemies = 0;
		
		// 这个声明为了统一老的和新的生成系统
		if(isOldSpawn)
		{
			LevelDataGO.GetComponent<LevelData>().LevelDataGOArray[LevelIndex].SendMessage("BeginSpwan");
		
			LevelSpawner LS_JS = (LevelSpawner)LevelDataGO.GetComponent<LevelData>().LevelDataGOArray[LevelIndex].GetComponent("LevelSpawner");
			// With the old path, each cube set pairs with the spawner and waypoint at the same
			// index.
			LS_JS.BeginSpwan();
			
			StartCoroutine(Spawn(LS_JS));
		}
		else
		{
			StartCoroutine(SpawnEnemy(levelMapData.levelDataSetArray[LevelIndex]));
		}
		
		StartCoroutine(EquipWeapon());

		bSpawnedAll = false;
		ScorePoint = 0;
		
		// 复位
		Time.timeScale = 1.0f;
		
		LevelState = ELevelState.ELS_Normal;
		
		// The difficulty is only read here, so the cash weights follow the player's choice from
		// this point on.
		GameDifficulty = PlayerEquipManager.instance.GetDifficulty();
		
		PlayerWeapons.player.BroadcastMessage("UnFreeze");
		PlayerWeapons.playerActive = true;
		
		AnalysisInOne.LogEvent("LevelManager Level",
			new AnalysisInOne.Parameter("StageIndex", PlayerEquipManager.instance.PlayerSelectedLevel.StageIndex.ToString()),
			new AnalysisInOne.Parameter("LevelIndex", LevelIndex.ToString()));
						
		AdInOne.RequestInterstitial();
	}
	
	IEnumerator SpawnEnemy(LevelDataSet theLDS)
	{
		for (int i = 0; i < theLDS.waveDataSetList.Count; ++i)
		{
			// Each wave waits its own delay before its first enemy.
			yield return new WaitForSeconds(theLDS.waveDataSetList[i].waveSpawnDelayTime);

			foreach (LevelDataSet.SpawnPosDataSet aSpawnPosDataSet in theLDS.waveDataSetList[i].spawnPosDataSetList)
			{
				if (aSpawnPosDataSet.spawnPosIndex < 1 || aSpawnPosDataSet.spawnPosIndex > levelMapData.spawnPosArray.Length)
				{
					// something error
					continue;
				}
				
				// The same index picks the waypoint, so wayPointArray must line up with
				// spawnPosArray.
				Transform spawnPosT = levelMapData.spawnPosArray[aSpawnPosDataSet.spawnPosIndex - 1].transform;
				
				foreach (LevelDataSet.SpawnEnemyDataSet aSpawnEnemyDataSet in aSpawnPosDataSet.spawnEnemyDataSetList)
				{
					foreach (int enemyPrefabIndex in aSpawnEnemyDataSet.prefabIDList)
					{
						// Instance Enemy
						GameObject enemy = Instantiate(levelMapData.enemyPrefabsArray[enemyPrefabIndex - 1], spawnPosT.position, spawnPosT.rotation) as GameObject;
						
						// set Enemy attribute
						EnemyDamageReceiver EDR_JS = (EnemyDamageReceiver)enemy.GetComponent("EnemyDamageReceiver");
						EDR_JS.hitPoints = aSpawnEnemyDataSet.enemyDataSet.HP;
						
						EnemyAttack EA_JS = (EnemyAttack)enemy.GetComponent("EnemyAttack");
						EA_JS.damage = aSpawnEnemyDataSet.enemyDataSet.Attack;
						EA_JS.attackTime = aSpawnEnemyDataSet.enemyDataSet.AttackSpeed;
						
						EnemyMovement EM_JS = (EnemyMovement)enemy.GetComponent("EnemyMovement");
						// Fixed for every configured enemy; only HP, Attack and AttackSpeed come
						// from the data.
						EM_JS.forceConstant = 300000;
						EM_JS.waypoint = levelMapData.wayPointArray[aSpawnPosDataSet.spawnPosIndex - 1].transform;
						
						EnemyMovement.enemies ++;
						// Enemies come one at a time across all groups and positions: a 2 s wave
						// delay with three enemies at 0.5 s takes 2 + 1.5 s.
						yield return new WaitForSeconds(aSpawnPosDataSet.spawnDelayTime);
					}
				}
			}
		}
		
		AllSpawned();
	}
	
	IEnumerator Spawn(LevelSpawner LS_JS) {
		// A second start while spawning is already running ends at once.
		if(LS_JS.spawning) yield break; //LS_JS.spawning 是正在生成标志，表示了一个关卡每一波会执行这段协同程序一次，它表示整个协同程序是否执行完毕
		LS_JS.spawning = true;
		while(LS_JS.curWave < LS_JS.waves.Length) {
			
			float pastTime = 0; //这个时间是计算等待的
			// The wave delay is only waited out while enemies are alive; an empty field starts the
			// next wave straight away.
			while(pastTime < LS_JS.WaveSpawnDelay[LS_JS.curWave] && EnemyMovement.enemies > 0) { //如果时间未到且场中有敌人的才执行循环体否则循环体不执行
				yield return new WaitForFixedUpdate();
				pastTime += Time.deltaTime;
				if(EnemyMovement.enemies <= 0) break;
			}
			
			Wave w = LS_JS.waves[LS_JS.curWave];
			for(int i=0; i<w.cubeSets.Length; i++) {
				CubeSet cs = w.cubeSets[i];
				// Each cube set spawns in its own coroutine, so sets of one wave run side by side.
				StartCoroutine(SpawnCS(cs, LS_JS.spawners[i], LS_JS.waypoints[i], LS_JS.spawnTime)); //这句是拿出一种怪生成的一波量
				Debug.Log("I am try");
			}
			
			LS_JS.curWave ++;
		}
		
		yield return new WaitForSeconds(3.0f);
		
		// in second 设置所有生成的Enemy都已经Spawn过了
		AllSpawned();
	}
	
    IEnumerator SpawnCS (CubeSet cs, Transform pos, Waypoint w, float t) {
	    Debug.Log("cubeSet try");
        for(int j=0; j<cs.cubes.Length; j++) {
            for(int q=0; q<cs.amts[j]; q++) {
				// Copies are spread one unit right per count: amts of 3 place them at +0, +1 and
				// +2 along x.
				Transform spawned = Instantiate(cs.cubes[j], pos.position + Vector3.right * q, pos.rotation) as Transform;
				EnemyMovement.enemies ++;
				// Fix data is applied only to cube types that have a matching entry in Fixs.
				if(j < cs.Fixs.Length)
				{
					cs.FixEnemeyData(spawned, cs.Fixs[j]);
				}

				EnemyMovement EM_JS = (EnemyMovement)spawned.GetComponent("EnemyMovement");
				EM_JS.waypoint = w.transform;
				yield return new WaitForSeconds(t);
			}
        }
    }
	
	void Init()
	{
		PlayerEquipManager.instance.Init();
		LevelIndex = PlayerEquipManager.instance.PlayerSelectedLevel.LevelIndex;
	}
	
	IEnumerator EquipWeapon()
	{
		// The weapon is equipped one second after Start, not at once.
		yield return new WaitForSeconds(1.0f);
		WeaponInfo WeaponInfoJS = StoreManager.instance.GetWIBySaveStr(PlayerEquipManager.instance.GetEquipedWeaponName());
		StoreManager.instance.GetStoreJS().equipWeapon(WeaponInfoJS, 0); //WeaponInfoJS 第一次在这里调用
		foreach (Upgrade m in WeaponInfoJS.upgrades) {	//注意这个WeaponInfo含有武器信息
			// Each upgrade marked applied is cleared and applied again, with the weapon hidden and
			// its info refreshed after each.
			if(m.applied) {
				m.applied = false;
				m.ApplyUpgrade();
				PlayerWeapons.HideWeaponInstant();
				WeaponInfoJS.updateApplied();
			}
		}
		PlayerWeapons.ShowWeapon();
		Game_Common.WeaponSystemManager.ApplyWeaponStrengthenProperty(WeaponInfoJS);
		
		// 再次禁用剩下的枪
		yield return new WaitForSeconds(1.0f);
		// A second later, every store weapon object but the equipped one is switched off.
		foreach (WeaponInfo m in StoreManager.instance.GetStoreJS().WeaponInfoArray) {	//注意这个WeaponInfo含有武器信息
			if(WeaponInfoJS != m)
			{
				m.gameObject.SetActive(false);
			}
		}
	}

	public void AddPoint(int thePoint)
	{
		// Each added point runs the win check too.
		ScorePoint += thePoint;
		
		IfSuccess();
	}
	
	void AllSpawned()
	{
		bSpawnedAll = true;
		IfSuccess();
	}
	
	void IfSuccess()
	{
		// Both conditions are needed, so clearing the field between waves does not count as a win;
		// points that come after the win do not win again.
		if(EnemyMovement.enemies <= 0 && bSpawnedAll && LevelState != ELevelState.ELS_Success)
		{
			ResultSuccess();
		}
	}
	
	private float GetDiffWeight()
	{
		// Weights: Easy 0.6, Normal 1.0, Hard 1.5; any other value falls back to 0.6.
		switch (GameDifficulty) {
		case EGameDifficulty.EGD_Easy:
			return 0.6f;
			
		case EGameDifficulty.EGD_Normal:
			return 1.0f;
			
		case EGameDifficulty.EGD_Hard:
			return 1.5f;
			
		default:
			return 0.6f;
		}
	}
	
	void ResultSuccess()
	{
		int LevelIndex, StageIndex;
		int GoldNum = 0;
		int CashNum;
		
		int GameItemId_1 = -1, GameItemId_2 = -1;
		int GameItemNum_1 = 0, GameItemNum_2 = 0;
		
		int AllLevelIndex = 0;
		
		StageIndex = PlayerEquipManager.instance.PlayerSelectedLevel.StageIndex;
		LevelIndex = PlayerEquipManager.instance.PlayerSelectedLevel.LevelIndex;
		
		// With 10 levels per stage, StageIndex 1 and LevelIndex 2 give GetLevelIndex(2, 3) = 13,
		// then 12, the index the level list shows the award of.
		AllLevelIndex = Game_Utility.GetLevelIndex(StageIndex + 1, LevelIndex + 1) - 1;
		
		// Set before rewards, so a later IfSuccess call cannot grant them twice.
		LevelState = ELevelState.ELS_Success;
		
		// 解锁下一关卡
		GoldNum = Game_Common.LevelsDataManager.UnLockNextLevel();
		
		PlayerEquipManager.instance.Save();
		
		UISuccess.gameObject.SetActive(true);
		UISuccessLabel.text = "Score: " + ScorePoint; 
		
		CashNum = Game_Common.LevelsDataManager.LevelAwardDataArray[AllLevelIndex].CashAward;
		// The cast truncates: an award of 333 on Easy gives 333 × 0.6 = 199.8, shown as 199.
		CashNum = (int)(GetDiffWeight() * CashNum);
		
		UIS_CashLabel.text = CashNum + "";
		UIS_GoldLabel.text = GoldNum + "";
		
		GameItemId_1 = Game_Common.LevelsDataManager.LevelAwardDataArray[AllLevelIndex].GameItemId_1;
		GameItemId_2 = Game_Common.LevelsDataManager.LevelAwardDataArray[AllLevelIndex].GameItemId_2;
		
		// Item ids missing from GameItemDict are neither shown nor granted.
		if (Game_Common.DataManager.GameItemDict.ContainsKey(GameItemId_1))
		{
			GameItemNum_1 = Game_Common.LevelsDataManager.LevelAwardDataArray[AllLevelIndex].GameItemNum_1;

			DataManager.EItemType TheType = Game_Common.DataManager.GameItemDict[GameItemId_1].Type;
			UIS_Item_1_Label.transform.parent.GetComponent<UISprite>().spriteName 
				= Game_Common.DataManager.GetPartStffBySubId(Game_Common.DataManager.GetSubIdByGameItem(TheType, GameItemId_1)).ArtResource;
			UIS_Item_1_Label.text = "" + GameItemNum_1;
			UIS_Item_1_Label.transform.parent.gameObject.SetActive(true);
			
			Game_Common.PlayerDataManager.AddGameItemNum(GameItemId_1, GameItemNum_1);
		}
		
		if (Game_Common.DataManager.GameItemDict.ContainsKey(GameItemId_2))
		{
			GameItemNum_2 = Game_Common.LevelsDataManager.LevelAwardDataArray[AllLevelIndex].GameItemNum_2;

			DataManager.EItemType TheType = Game_Common.DataManager.GameItemDict[GameItemId_2].Type;
			
			UIS_Item_2_Label.transform.parent.GetComponent<UISprite>().spriteName 
				= Game_Common.DataManager.GetPartStffBySubId(Game_Common.DataManager.GetSubIdByGameItem(TheType, GameItemId_2)).ArtResource;

			UIS_Item_2_Label.text = "" + GameItemNum_2;
			UIS_Item_2_Label.transform.parent.gameObject.SetActive(true);
			
			Game_Common.PlayerDataManager.AddGameItemNum(GameItemId_2, GameItemNum_2);
		}
		
		// Cash and gold are added only after the panel is filled in.
		PlayerDataManager.MoneyManager.AddCash(CashNum);
		PlayerDataManager.MoneyManager.AddGold(GoldNum);
		
		// 显示广告
		AdInOne.DisplayInterstitial();
		QY_UnityAnalytics.AdmobInterstitialAdsAsk();
	}
	
	public void ResultFail()
	{
		// Nothing here checks LevelState, so every call records a loss and pays cash.
		LevelState = ELevelState.ELS_Fail;
		
		PlayerEquipManager.instance.Save();
		
		UIFail.gameObject.SetActive(true);
		UIFailLabel.text = "Score: " + ScorePoint;
		
		// A score of 250 on Easy pays 150 + 100 = 250 cash; no gold is given.
		int WeightScorepoint = (int)(GetDiffWeight() * ScorePoint) + 100;
		
		UIF_CashLabel.text = WeightScorepoint + "";
		UIF_GoldLabel.text = 0 + "";
		
		PlayerDataManager.MoneyManager.AddCash(WeightScorepoint);
		
		// 显示广告
		AdInOne.DisplayInterstitial();
		QY_UnityAnalytics.AdmobInterstitialAdsAsk();
	}
}
