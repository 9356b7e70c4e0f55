/*
 * On Die, awards Point to the first manager that exists, checked in the order LevelManager,
 * SurvivorManager, ArenaBattleManager.
 */
using UnityEngine;

public class ZombiePointReceiver : MonoBehaviour {

	public int Point = 10;

	void Die() {

		if(null != LevelManager.instance) LevelManager.instance.AddPoint(Point);
		else if(null != SurvivorManager.instance) SurvivorManager.instance.AddPoint(Point);
		else if(null != ArenaBattleManager.instance) ArenaBattleManager.instance.AddPoint(Point);
	}
}
