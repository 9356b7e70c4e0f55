// Stand-in for the FPS weapon kit's zombie hit points: each hit stuns it for a moment, and at zero
// it dies and is destroyed.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnemyDamageReceiver : MonoBehaviour
{
	static readonly List<EnemyDamageReceiver> active = new List<EnemyDamageReceiver>();

	public float hitPoints;
	public float stunTime = 0.3f;
	public bool dead;

	void OnEnable()
	{
		active.Add(this);
	}

	void OnDisable()
	{
		active.Remove(this);
	}

	/// <summary>
	/// The nearest living zombie within theRange of thePosition, or null.
	/// </summary>
	internal static EnemyDamageReceiver Nearest(Vector3 thePosition, float theRange)
	{
		EnemyDamageReceiver nearest = null;
		float best = theRange;
		foreach (EnemyDamageReceiver e in active)
		{
			float d = Vector3.Distance(thePosition, e.transform.position);
			if (!e.dead && d <= best)
			{
				nearest = e;
				best = d;
			}
		}
		return nearest;
	}

	/// <summary>
	/// On the killing hit the count of enemies drops before Die is sent, so a Die handler that
	/// checks the count sees this zombie gone.
	/// </summary>
	void ApplyDamage(float theDamage)
	{
		if (dead) return;
		hitPoints -= theDamage;
		SendMessage("ApplyStun");
		StopCoroutine("Stun");
		StartCoroutine("Stun");
		if (hitPoints > 0) return;
		dead = true;
		EnemyMovement.enemies--;
		SendMessage("Die");
		Destroy(gameObject);
	}

	IEnumerator Stun()
	{
		yield return new WaitForSeconds(stunTime);
		SendMessage("StunOver");
	}
}
