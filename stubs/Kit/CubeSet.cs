// Stand-in for the FPS weapon kit's cube set: zombie prefabs with how many of each to spawn, and
// the stats (EnemyFix) to give each kind.
using UnityEngine;

[System.Serializable]
public class CubeSet
{
	public Transform[] cubes = new Transform[0];
	public int[] amts = new int[0];
	public EnemyFix[] Fixs = new EnemyFix[0];

	/// <summary>
	/// Writes the fix's stats onto a spawned zombie.
	/// </summary>
	public void FixEnemeyData(Transform theEnemy, EnemyFix theFix)
	{
		theEnemy.GetComponent<EnemyDamageReceiver>().hitPoints = theFix.hitPoints;
		EnemyAttack attack = theEnemy.GetComponent<EnemyAttack>();
		attack.damage = theFix.damage;
		attack.attackTime = theFix.attackTime;
		theEnemy.GetComponent<EnemyMovement>().forceConstant = theFix.forceConstant;
	}
}

[System.Serializable]
public class EnemyFix
{
	public float hitPoints;
	public float damage;
	public float attackTime;
	public float forceConstant;
}
