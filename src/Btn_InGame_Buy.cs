/*
 * Loads "MainScene", unless a survivor round has an unsubmitted score, in which case it opens the
 * submit UI instead.
 */
using UnityEngine;

public class Btn_InGame_Buy : MonoBehaviour {

	void OnClick()
	{
		if(null!=SurvivorManager.instance)
			if(!SurvivorManager.instance.IfSubmited())
			{
				SurvivorManager.instance.OpenSubmitUI();
				return;
			}
		
		LevelStream.LoadLevel("MainScene",false);
	}
}
