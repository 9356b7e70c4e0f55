using UnityEngine;
using System.Collections;

/// <summary>
/// Arena battle: zombies come one after another, and the score that reaches the opponent's power wins
/// his place; death loses the battle.
/// </summary>
public class ArenaBattleManager : MonoBehaviour
{
	public static ArenaBattleManager instance;

	public GameObject[] Prefabs_Zombie;
	public Transform[] Spawn_Pos;
	public Transform[] WP_Pos;
	public float Delay_Spawn;

	public UIPanel UIResult;
	public UILabel UIResultLabel;

	int ScorePoint;
	bool bOver;

	void Awake()
	{
		instance = this;
	}

	void Start()
	{
		PlayerEquipManager.instance.Init();

		bOver = false;
		ScorePoint = 0;
		EnemyMovement.enemies = 0;

		InGameUIManager.instance.OpenScoreUI();
		StartCoroutine(InGameUIManager.instance.ShowStartMessage("Arena: " + Game_Common.ArenaManager.OpponentName));
		StartCoroutine(Spawn());
		StartCoroutine(EquipWeapon());
		Time.timeScale = 1;

		PlayerWeapons.player.BroadcastMessage("UnFreeze");
		PlayerWeapons.playerActive = true;
	}

	/// <summary>
	/// One zombie every Delay_Spawn seconds, at a random spawn point, heading for the waypoint of the
	/// same index, until the battle is over.
	/// </summary>
	IEnumerator Spawn()
	{
		while (!bOver)
		{
			int tempPosInt = Random.Range(0, Spawn_Pos.Length);
			GameObject spawned = Instantiate(Prefabs_Zombie[Random.Range(0, Prefabs_Zombie.Length)], Spawn_Pos[tempPosInt].position, Spawn_Pos[tempPosInt].rotation) as GameObject;
			EnemyMovement.enemies++;
			spawned.GetComponent<EnemyMovement>().waypoint = WP_Pos[tempPosInt];

			yield return new WaitForSeconds(Delay_Spawn);
		}
	}

	/// <summary>
	/// After 1 s, equips the saved weapon with its upgrades and strengthening.
	/// </summary>
	IEnumerator EquipWeapon()
	{
		yield return new WaitForSeconds(1);
		Game_Common.WeaponSystemManager.EquipInGame(StoreManager.instance.GetWIBySaveStr(PlayerEquipManager.instance.GetEquipedWeaponName()));
	}

	public void AddPoint(int thePoint)
	{
		if (bOver)
			return;

		ScorePoint += thePoint;
		InGameUIManager.instance.ShowPointHUD(thePoint);
		InGameUIManager.instance.SetScoreUI(ScorePoint);

		if (ScorePoint >= Game_Common.ArenaManager.OpponentPower)
		{
			Game_Common.ArenaManager.ArenaBattleWin(ScorePoint);
			ShowResult("You win! Place " + Game_Common.ArenaManager.OpponentPosition + " is yours.");
		}
	}

	public void ResultFail()
	{
		if (bOver)
			return;

		ShowResult("You lose.");
	}

	void ShowResult(string theStr)
	{
		bOver = true;
		PlayerWeapons.playerActive = false;
		PlayerEquipManager.instance.Save();

		UIResult.gameObject.SetActive(true);
		UIResultLabel.text = theStr;
	}
}
