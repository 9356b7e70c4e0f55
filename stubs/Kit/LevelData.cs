// Stand-in for the FPS weapon kit's level list: one spawner object per level.
using UnityEngine;

public class LevelData : MonoBehaviour
{
	public GameObject[] LevelDataGOArray = new GameObject[0];
}
