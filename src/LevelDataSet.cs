/*
 * Serializable level script edited in the Inspector, nested as waves, each holding spawn
 * positions, each holding enemy groups with prefab ids and stats. LevelManager walks it in that
 * order to spawn enemies.
 */
using UnityEngine;
using System.Collections.Generic;

// 定义这个容器的目的是为了更好的调试,以及修改
public class LevelDataSet : MonoBehaviour {
	[System.Serializable]
	public class EnemyDataSet
	{	
		public int HP;
		public int MoveSpeed;
		public float AttackSpeed;
		public int Attack;
	}
	
	// 每组敌人的数据
	// 注意：这些数据和一般的Trigger类似，动态生成Enemy的数据
	// 和Prefab是不一样的，需要慢慢调整参数。
	[System.Serializable]
	public class SpawnEnemyDataSet
	{	
		/// <summary>
		/// Count for the group; spawning walks prefabIDList instead.
		/// </summary>
		public int spawnNum;
		/// <summary>
		/// One enemy per entry; ids are 1-based into LevelMapData.enemyPrefabsArray.
		/// </summary>
		public List<int> prefabIDList;
		public EnemyDataSet enemyDataSet;
		
		public SpawnEnemyDataSet()
		{
			prefabIDList = new List<int>();
			enemyDataSet = new EnemyDataSet();
		}
	}
	
	// 每个SpawnPos的数据，这里的数据后面贴上每组的SpawnEnemyDataSet
	[System.Serializable]
	public class SpawnPosDataSet
	{
		/// <summary>
		/// 1-based; picks both the spawn point and the waypoint with the same index, and values
		/// outside range skip this entry.
		/// </summary>
		public int spawnPosIndex;
		public List<SpawnEnemyDataSet> spawnEnemyDataSetList;
		/// <summary>
		/// Seconds waited after each single enemy spawned here.
		/// </summary>
		public float spawnDelayTime;
		
		public SpawnPosDataSet()
		{
			spawnEnemyDataSetList = new List<SpawnEnemyDataSet>();
		}
	}
	
	[System.Serializable]
	public class WaveDataSet
	{
		public List<SpawnPosDataSet> spawnPosDataSetList;
		/// <summary>
		/// Seconds waited before this wave starts spawning.
		/// </summary>
		public float waveSpawnDelayTime;
		
		public WaveDataSet()
		{
			spawnPosDataSetList = new List<SpawnPosDataSet>();
		}
	}
	
	public List<WaveDataSet> waveDataSetList;
}
