/*
 * Runs survivor mode: it spawns endless waves of zombies with randomized stats, equips the saved
 * weapon, keeps the score, and pays out cash and gold at the end. Start resets shared state, then
 * starts three coroutines: the wave loop, the start message and delayed weapon equipping. Zombie
 * kills add points through AddPoint. SurvivorResult shows the result, grants money, and opens the
 * name-submit panel 2.8 seconds later unless it is already open. SubmitScore then saves the name
 * and sends ScorePoint to the leaderboard.
 */
using UnityEngine;
using System.Collections;

public class SurvivorManager : MonoBehaviour 
{
	public static SurvivorManager instance;
	
	/// <summary>
	/// Set when the submit panel is opened, not when a score is sent. It stops the delayed open
	/// from showing the panel a second time.
	/// </summary>
	bool bSubmited;
	int ScorePoint;
	
	public GameObject[] Prefabs_Zombie;
	public Transform[] Spawn_Pos;
	public Transform[] WP_Pos;
	
	public float Delay_Spawn;
	public float Delay_Wave;
	
	public GameObject Prefabs_BossSign;
	
	public UIPanel UIResult;
	public UILabel UIResultScoreLabel;
	public UILabel UIR_CashLabel;
	public UILabel UIR_GoldLabel;

	public UIPanel UIPanel_Submit;
    public UILabel UILabel_PlayerName;
	public UILabel UILabel_PlayerScore;
	
	void Awake () 
	{
		instance = this;
	}
	
	void Start () 
	{
		Init ();
		
		bSubmited = false;
		// Clears the shared enemy counter, which NewWave increases once for each spawn.
		EnemyMovement.enemies = 0;
		
		InGameUIManager.instance.OpenScoreUI ();
		StartCoroutine (InGameUIManager.instance.ShowStartMessage ("Survivor"));
		// The first wave starts after 3 seconds. Each later wave waits Delay_Wave.
		StartCoroutine (NewWave (3));
		StartCoroutine (EquipWeapon ());
		ScorePoint = 0;
		Time.timeScale = 1;
		
		PlayerWeapons.player.BroadcastMessage("UnFreeze");
		PlayerWeapons.playerActive = true;
		
		AnalysisInOne.LogEvent ("SurvivorManager Level");
		
		AdInOne.RequestInterstitial ();                                             // request a interstitial
	}
	
	void Init()
	{
		PlayerEquipManager.instance.Init ();
	}
	
	IEnumerator NewWave(float theTime)
	{
		yield return new WaitForSeconds (theTime);
		
		StartCoroutine (InGameUIManager.instance.ShowMessage ("New Wave"));
		
		// Each wave spawns five zombies, Delay_Spawn seconds apart.
		for(int i = 0; i < 5; i++) 
		{
			// This index picks both the spawn point and its waypoint, so WP_Pos needs at least as
			// many entries as Spawn_Pos.
			int tempPosInt = Random.Range(0,Spawn_Pos.Length);
			int tempZombieInt = Random.Range(0,Prefabs_Zombie.Length);
			// Each zombie in a wave is moved one more unit along world x, from 0 to 4, so they do
			// not stack.
			GameObject spawned = Instantiate(Prefabs_Zombie[tempZombieInt], Spawn_Pos[tempPosInt].position+new Vector3(1,0,0)*i,Spawn_Pos[tempPosInt].rotation) as GameObject;
			EnemyMovement.enemies++;
			
			FixZombieData(spawned);
			
			EnemyMovement EM_JS = spawned.GetComponent<EnemyMovement>(); 
            EM_JS.waypoint = WP_Pos[tempPosInt];
			
			yield return new WaitForSeconds(Delay_Spawn);
		}
		
		// Each wave starts the next one, so waves keep coming until the object is destroyed or its
		// coroutines stop.
		StartCoroutine (NewWave (Delay_Wave));
	}
	
	void FixZombieData(GameObject theSpawned)
	{
		int tempBossRoll =0;
		int tempPoint = 0;
		EnemyDamageReceiver EDamageReceiveJS = theSpawned.GetComponent<EnemyDamageReceiver>();
		EnemyAttack EAttackJS = theSpawned.GetComponent<EnemyAttack>();
		EnemyMovement  EMoveJS = theSpawned.GetComponent<EnemyMovement>();
		
		EDamageReceiveJS.hitPoints = Random.Range(30f,80f);
        EAttackJS.damage = Random.Range(5f,8f);
		EAttackJS.attackTime = Random.Range(2f,5f);
		EMoveJS.forceConstant = Random.Range(150000f,250000f);
		
		// The roll is 0 to 9, so 8 or 9 makes a boss: about 2 in 10 spawns. A boss gets more
		// health and damage, less force and a sign 2 units above it.
		tempBossRoll = Random.Range(0,10);
		if(tempBossRoll >= 8)                   //spawn a boss zombie
		{
				EDamageReceiveJS.hitPoints = EDamageReceiveJS.hitPoints + Random.Range(100f,220f);
				EAttackJS.damage = EAttackJS.damage + Random.Range(10f,20f);
				EMoveJS.forceConstant = EMoveJS.forceConstant - Random.Range(20000f,50000f);
				GameObject tempBossMark = Instantiate(Prefabs_BossSign) as GameObject;
				tempBossMark.transform.parent = theSpawned.transform;
				tempBossMark.transform.localPosition = new Vector3(0,2,0);
		}
		
		// The kill value is truncated health plus truncated damage plus 50 divided by attackTime.
		// For example, 50, 6.4 and 2.5 give 50 + 6 + 20 = 76.
		tempPoint += (int)EDamageReceiveJS.hitPoints;
		tempPoint += (int)EAttackJS.damage;
		tempPoint += (int)(50 / EAttackJS.attackTime);
		theSpawned.GetComponent<ZombiePointReceiver>().Point = tempPoint;
	}
	
	IEnumerator EquipWeapon()
	{
		// The one-second wait comes before the store and weapon lookups.
		yield return new WaitForSeconds(1);
		WeaponInfo WeaponInfoJS = StoreManager.instance.GetWIBySaveStr(PlayerEquipManager.instance.GetEquipedWeaponName());
		StoreManager.instance.GetStoreJS().equipWeapon(WeaponInfoJS, 0);
		// Every upgrade marked applied is cleared and applied again, so its effect lands on the
		// newly equipped weapon.
		for(int i = 0; i < WeaponInfoJS.upgrades.Length; i++)
		{
				if(WeaponInfoJS.upgrades[i].applied)
				{
						WeaponInfoJS.upgrades[i].applied = false;
						WeaponInfoJS.upgrades[i].ApplyUpgrade();
						PlayerWeapons.HideWeaponInstant();
						WeaponInfoJS.updateApplied();
				}
		}
		
		PlayerWeapons.ShowWeapon ();
		
		Game_Common.WeaponSystemManager.ApplyWeaponStrengthenProperty (WeaponInfoJS);
		
		yield return new WaitForSeconds(1);
		// After another second, every weapon object except the equipped one is turned off.
		for (int i = 0; i < StoreManager.instance.GetStoreJS().WeaponInfoArray.Length; i++) {
				if(WeaponInfoJS != StoreManager.instance.GetStoreJS().WeaponInfoArray[i])
				{
						StoreManager.instance.GetStoreJS().WeaponInfoArray[i].gameObject.SetActive(false);
				}
		}
	}
	
	public void AddPoint (int thePoint)
	{
		ScorePoint += thePoint;
		InGameUIManager.instance.ShowPointHUD (thePoint);
		InGameUIManager.instance.SetScoreUI (ScorePoint);
	}
	
	public void SurvivorResult ()
	{
		int tempGoldCount = 0;
		// Gold tiers: 4500 points or more gives 2 or 3 gold, 1800 or more gives 1 or 2, 800 or
		// more gives 0 or 1, and anything lower gives 0.
		if(ScorePoint >= 4500)
		{
				tempGoldCount = Random.Range(2,4) % 4;
		}else if(ScorePoint >= 1800)
		{
				tempGoldCount = Random.Range(1,3) % 3;
		}else if(ScorePoint >= 800)
		{
				tempGoldCount = Random.Range(0,2) % 2;
		}
		StartCoroutine (OpenSubmitUIAfterTime(2.8f));
		
		PlayerEquipManager.instance.Save ();
		
		UIResult.gameObject.SetActive (true);
		UIResultScoreLabel.text = "Score: " + ScorePoint.ToString ();
		// Cash is the score divided by ten, rounded down, plus 100. For example, 2345 points pay
		// 234 + 100 = 334.
		int tempCountCash = ScorePoint / 10 + 100;
		UIR_CashLabel.text = tempCountCash.ToString ();
		UIR_GoldLabel.text = tempGoldCount.ToString ();
		PlayerDataManager.MoneyManager.AddCash (tempCountCash);
		PlayerDataManager.MoneyManager.AddGold (tempGoldCount);
		
		AdInOne.DisplayInterstitial ();                                             // display interstitial
		
		QY_UnityAnalytics.AdmobInterstitialAdsAsk();								// for admob
	}
	
	IEnumerator OpenSubmitUIAfterTime(float theTime)
	{
		yield return new WaitForSeconds (theTime);
		
		// Skips opening if OpenSubmitUI has already run, for example when it was called directly.
		if (bSubmited == false) {
			OpenSubmitUI();
		}
	}
	
  	public bool IfSubmited()
	{
		return bSubmited;
	}
	
	public void SubmitScore()
	{
		string tempStr = UILabel_PlayerName.text;
		PlayerEquipManager.SavePlayerName (tempStr);
		LeaderBoardInOne.SumbitScore (ScorePoint);
		UIPanel_Submit.gameObject.SetActive (false);
	}
		
	public void OpenSubmitUI()
	{
		bSubmited = true;
		UILabel_PlayerScore.text = ScorePoint.ToString ();
		UIPanel_Submit.gameObject.SetActive (true);
		UILabel_PlayerName.text = PlayerEquipManager.GetPlayerName ();
	}

}
