/*
 * Holds a LevelSpawner reference set in the Inspector; nothing more.
 */
using UnityEngine;

public class LevelSpawnHelper : MonoBehaviour {
	public LevelSpawner LS_JS;
}
