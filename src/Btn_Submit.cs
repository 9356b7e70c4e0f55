/*
 * Submits the survivor score when a SurvivorManager exists.
 */
using UnityEngine;

public class Btn_Submit : MonoBehaviour {

	void OnClick()
	{
        if(null!=SurvivorManager.instance)
            SurvivorManager.instance.SubmitScore();
	}
}
