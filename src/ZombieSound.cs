/*
 * Plays optional one-shot clips on this object's AudioSource at spawn and when EnemyAttack or
 * ApplyStun runs. Any clip left unset is skipped.
 */
using UnityEngine;

public class ZombieSound : MonoBehaviour {

	public AudioClip SpawnSound;
	
	public AudioClip AttackSound;
	
	public AudioClip StunSound;

	void Start() {
		
		if(null != SpawnSound) audio.PlayOneShot(SpawnSound);
	}
	
	void EnemyAttack() {
		
		if(null != AttackSound) audio.PlayOneShot(AttackSound);
	}
	void ApplyStun() {
		
		if(null != StunSound) audio.PlayOneShot(StunSound);
	}
}
