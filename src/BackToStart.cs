/*
 * Pressing Escape loads the start scene via LevelStream, banner hidden.
 */
using UnityEngine;

public class BackToStart : MonoBehaviour {
	void Update () {
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			LevelStream.LoadLevel("Start", false);
		}					
	}
}
