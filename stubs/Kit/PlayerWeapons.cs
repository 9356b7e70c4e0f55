// Stand-in for the FPS weapon kit's player weapon holder: the player's weapon slots, and the
// static handles the game's scripts use to reach the player.
using UnityEngine;

public class PlayerWeapons : MonoBehaviour
{
	public static PlayerWeapons PW;
	public static GameObject player;
	public static bool playerActive;

	public GameObject[] weapons = new GameObject[2];

	bool frozen;

	void Awake()
	{
		PW = this;
		player = gameObject;
	}

	/// <summary>
	/// Hides the weapon in the first slot; nothing happens without a player (the menu scenes).
	/// </summary>
	public static void HideWeaponInstant()
	{
		if (PW == null || PW.weapons[0] == null) return;
		PW.weapons[0].SetActive(false);
	}

	public static void ShowWeapon()
	{
		if (PW == null || PW.weapons[0] == null) return;
		PW.weapons[0].SetActive(true);
	}

	void UnFreeze()
	{
		frozen = false;
	}
}
