/*
 * Holds the battle tab's five sub-panel managers so other code can reach them; each time the tab
 * is enabled, it opens the all-battle menu and sets the title.
 */
using UnityEngine;

public class UIGO_TabBattle_Manager : MonoBehaviour 
{
	public UIGO_TabBattle_AllBattle_Manager UIGO_TabBattle_AllBattle_Manager;
	public UIGO_TabBattle_StageList_Manager UIGO_TabBattle_StageList_Manager;
	public UIGO_TabBattle_LevelList_Manager UIGO_TabBattle_LevelList_Manager;
	public UIGO_TabBattle_Arena_Manager UIGO_TabBattle_Arena_Manager;
	public UIGO_TabBattle_Survival_Manager UIGO_TabBattle_Survival_Manager;
	
	private void OnEnable()
	{
		Game_Utility.OpenUIPanel(this.gameObject, this.UIGO_TabBattle_AllBattle_Manager.gameObject);
		UIGO_MainGUIManager.instance.SetTitle("Battle");
	}
}
