/*
 * Returns to "MainScene", but first opens the score submit UI if a survivor round is still
 * unsubmitted.
 */
using UnityEngine;

public class Btn_Ingame_Main : MonoBehaviour {

	void OnClick()
	{
        if(null!=SurvivorManager.instance)
            if (!SurvivorManager.instance.IfSubmited())
            {
                SurvivorManager.instance.OpenSubmitUI();
                return;
            }

        LevelStream.LoadLevel("MainScene",false);
	}
}
