/*
 * On click, loads the scene named "Stage_" followed by the player's selected stage index.
 */
using UnityEngine;

public class Btn_Play : MonoBehaviour {

	void OnClick () {
		LevelStream.LoadLevel("Stage_" + PlayerEquipManager.instance.PlayerSelectedLevel.StageIndex,true);
	}
}
