/*
 * On click, loads the scene named by the inspector-set string, passing false.
 */
using UnityEngine;

public class Btn_Start_GoToScene : MonoBehaviour {
	public string SceneNameStr;
	
	void OnClick()
	{
		LevelStream.LoadLevel(SceneNameStr,false);
	}
}
