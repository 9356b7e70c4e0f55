/*
 * Spawns BombGO 3 units in front of and 1 unit above this object, rotated to match its Weapon
 * Camera child.
 */
using UnityEngine;

public class ThrowBomb : MonoBehaviour 
{
	public GameObject BombGO;
	
	public void Throw()
	{
		Vector3 tempV3 = transform.position + transform.forward * 3 + new Vector3 (0, 1, 0);
		GameObject.Instantiate (BombGO, tempV3, transform.FindChild ("Weapon Camera").rotation);
	}
	
}
