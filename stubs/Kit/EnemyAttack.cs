// Stand-in for the FPS weapon kit's zombie attack: hits the player while within reach.
using UnityEngine;

public class EnemyAttack : MonoBehaviour
{
	public float damage;
	/// <summary>
	/// Seconds between attacks.
	/// </summary>
	public float attackTime;
	public float reach = 2;

	float m_Timer;

	/// <summary>
	/// Each attackTime seconds spent within reach makes one attack; the count starts over when the
	/// player is out of reach.
	/// </summary>
	void Update()
	{
		if (PlayerWeapons.player == null || GetComponent<EnemyDamageReceiver>().dead) return;
		if (Vector3.Distance(transform.position, PlayerWeapons.player.transform.position) > reach)
		{
			m_Timer = 0;
			return;
		}
		m_Timer += Time.deltaTime;
		if (m_Timer + 1e-4f < attackTime) return;
		m_Timer = 0;
		SendMessage("EnemyAttack");
		PlayerWeapons.player.SendMessage("ApplyDamage", damage);
	}
}
