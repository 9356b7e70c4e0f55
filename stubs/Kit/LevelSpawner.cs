// Stand-in for the FPS weapon kit's wave spawner settings; the game's level manager does the
// spawning from them.
using UnityEngine;

public class LevelSpawner : MonoBehaviour
{
	public bool spawning;
	public int curWave;
	public Wave[] waves = new Wave[0];
	public float[] WaveSpawnDelay = new float[0];
	public Transform[] spawners = new Transform[0];
	public Waypoint[] waypoints = new Waypoint[0];
	/// <summary>
	/// Seconds between two zombies of a cube set.
	/// </summary>
	public float spawnTime;

	/// <summary>
	/// Starts over from the first wave; calling it again changes nothing.
	/// </summary>
	public void BeginSpwan()
	{
		curWave = 0;
		spawning = false;
	}
}
