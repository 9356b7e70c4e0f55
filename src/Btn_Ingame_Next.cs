/*
 * Loads the scene "Stage_" plus the selected level's stage index, for example "Stage_3".
 */
using UnityEngine;

public class Btn_Ingame_Next : MonoBehaviour {

	void OnClick()
	{
        LevelStream.LoadLevel("Stage_"+PlayerEquipManager.instance.PlayerSelectedLevel.StageIndex.ToString(),true);
	}
}
