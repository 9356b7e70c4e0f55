// Stand-in for the FPS weapon kit's player weapon holder: the player's weapon slots, and the
// static handles the game's scripts use to reach the player.
using UnityEngine;

public class PlayerWeapons : MonoBehaviour
{
	public static PlayerWeapons PW;
	public static GameObject player;
	public static bool playerActive;

	public GameObject[] weapons = new GameObject[2];

	/// <summary>
	/// The player is held until the scene's manager lets him act.
	/// </summary>
	void Awake()
	{
		PW = this;
		player = gameObject;
		playerActive = false;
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
}
