/*
 * Adds an amount of health to the object tagged Player, 100 when none is given, never above its
 * maxHealth.
 */
using UnityEngine;

public class AddHealth : MonoBehaviour {
	
	public void Add () {
		Add(100);
	}
	
	public void Add (float theH) {
		PlayerHealth JS_PlayerHealth = GameObject.FindWithTag("Player").GetComponent("PlayerHealth") as PlayerHealth;
		JS_PlayerHealth.health += theH;
		// For example, health 80 with max 100 plus 100 gives 180, which is cut back to 100.
		if (JS_PlayerHealth.health > JS_PlayerHealth.maxHealth) {
			JS_PlayerHealth.health = JS_PlayerHealth.maxHealth; 
		}
	}
}
