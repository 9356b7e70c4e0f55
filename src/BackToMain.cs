/*
 * Pressing Escape loads the main scene via LevelStream, banner hidden.
 */
using UnityEngine;

public class BackToMain : MonoBehaviour {
	void Update () {
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			LevelStream.LoadLevel("MainScene", false);
		}				
	}
}
