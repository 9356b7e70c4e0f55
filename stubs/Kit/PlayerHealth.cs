// Stand-in for the FPS weapon kit's player health: takes the zombies' damage and tells the
// player's other scripts through HealthUpdate and Death.
using UnityEngine;

public class PlayerHealth : MonoBehaviour
{
	public static PlayerHealth singleton;

	public float health = 100;
	public float maxHealth = 100;
	public GameObject redWindowGO;
	/// <summary>
	/// Set to 1 by each hit; the game's hurt overlay counts it down.
	/// </summary>
	public float hitEffectTime;

	bool m_Dead;

	void Awake()
	{
		singleton = this;
	}

	void ApplyDamage(float theDamage)
	{
		if (m_Dead) return;
		health -= theDamage;
		hitEffectTime = 1;
		SendMessage("HealthUpdate", health);
		if (health > 0) return;
		m_Dead = true;
		SendMessage("Death");
	}
}
