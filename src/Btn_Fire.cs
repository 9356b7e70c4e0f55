/*
 * Maps a touch button's press and release to "Fire1" in InputDB, holding the button state and
 * raising one-shot down and up flags.
 */
using UnityEngine;
using System.Collections;

public class Btn_Fire: MonoBehaviour 
{

	public Btn_Fire()
	{
	}
	
	void OnPress(bool isDown)
	{
		if(isDown)
		{
			InputDB.SetButtonDown ("Fire1",true);
			StartCoroutine(ClearDown());
			
			InputDB.SetButton("Fire1",true);
		}
		else
		{
			InputDB.SetButton("Fire1",false);
			
			InputDB.SetButtonUp("Fire1",true);
			StartCoroutine(ClearUp());
		}
	}
	
	IEnumerator ClearDown()
	{
		// The down flag stays set for one fixed update before it is cleared.
		yield return new WaitForFixedUpdate();
		InputDB.SetButtonDown ("Fire1",false);
	}
	
	IEnumerator ClearUp()
	{
		yield return new WaitForFixedUpdate();
		InputDB.SetButtonUp("Fire1",false);
	}
}
