/*
 * Reloads the current scene, unless a survivor score is still unsubmitted, in which case the
 * submit UI opens.
 */
using UnityEngine;

public class Btn_Ingame_Restart : MonoBehaviour {

	void OnClick()
	{
        if(null!=SurvivorManager.instance)
            if (!SurvivorManager.instance.IfSubmited())
            {
                SurvivorManager.instance.OpenSubmitUI();
                return;
            }
        	LevelStream.LoadLevel(Application.loadedLevelName,false);
	}
}
