// Stand-in for the FPS weapon kit's zombie movement: walks to its waypoint, then to the player,
// and stands still while stunned.
using UnityEngine;

public class EnemyMovement : MonoBehaviour
{
	/// <summary>
	/// Zombies alive in the level; the game's spawners count it up and clear it.
	/// </summary>
	public static int enemies;

	/// <summary>
	/// Speed: forceConstant / 100000 units per second.
	/// </summary>
	public float forceConstant;
	public Transform waypoint;

	bool m_Stunned;
	bool m_PastWaypoint;

	void Update()
	{
		if (m_Stunned) return;
		float step = forceConstant / 100000 * Time.deltaTime;
		if (!m_PastWaypoint && waypoint != null && Vector3.Distance(transform.position, waypoint.position) > 1)
		{
			transform.position = Vector3.MoveTowards(transform.position, waypoint.position, step);
			return;
		}
		m_PastWaypoint = true;
		if (PlayerWeapons.player == null) return;
		Vector3 target = PlayerWeapons.player.transform.position;
		if (Vector3.Distance(transform.position, target) > GetComponent<EnemyAttack>().reach)
			transform.position = Vector3.MoveTowards(transform.position, target, step);
	}

	void ApplyStun()
	{
		m_Stunned = true;
	}

	void StunOver()
	{
		m_Stunned = false;
	}
}
