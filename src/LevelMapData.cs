/*
 * Scene references for one map: spawn points and waypoints in matching order, enemy prefabs
 * addressed by 1-based ids, and one LevelDataSet per level.
 */
using UnityEngine;

// 这个类目的在于绑定GameResource.prefab上面一级,存储这个地图
// 关卡中的所有spawnPos，waypoint等
public class LevelMapData : MonoBehaviour {
	public GameObject[] spawnPosArray;
	public GameObject[] wayPointArray;
	public GameObject[] enemyPrefabsArray;
	
	public LevelDataSet[] levelDataSetArray;
}
