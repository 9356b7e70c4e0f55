using UnityEngine;
using System.Collections;

public class ZombieAnim : MonoBehaviour {

	public AnimationClip IdleClip;
	
	public AnimationClip MoveClip;
	
	public AnimationClip beHurtClip;
	
	public AnimationClip AttackClip;
	
	private AnimationClip CacheClip; 
	
	/// <summary>
	/// Stopping first keeps the attack clip from blending with the current clip; the move clip
	/// resumes after the attack's length.
	/// </summary>
	void EnemyAttack() {

		animation.Stop();
		animation.Play(AttackClip.name);

		StartCoroutine("ReSetState");
	}

	/// <summary>
	/// The hurt clip keeps playing until StunOver switches back to the move clip; a pending return
	/// from an attack is dropped.
	/// </summary>
	void ApplyStun() {
		
		StopCoroutine("ReSetState");
		animation.Stop();
		animation.Play(beHurtClip.name);
	}

	void StunOver() {
		
		animation.Stop();
		animation.Play(MoveClip.name);
	}

	IEnumerator ReSetState() {

		yield return new WaitForSeconds(AttackClip.length);
		animation.Stop();
	    animation.Play(MoveClip.name);
	}
}
