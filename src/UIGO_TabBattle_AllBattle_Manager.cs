/*
 * Main menu of the battle tab: enabling it sets the title and marks it as the current hierarchy
 * UI, and Start wires three buttons that each open one sub panel of the battle tab.
 */
using UnityEngine;

public class UIGO_TabBattle_AllBattle_Manager : MonoBehaviour 
{
	public GameObject UIGO_LevelBtnGO;
	public GameObject UIGO_SurvivorBtnGO;
	public GameObject UIGO_ArenaBtnGO;
	
	private void OnEnable()
	{
		UIGO_MainGUIManager.instance.SetTitle("Battle");
		UIGO_MainGUIManager.instance.SetCurrentHierarchyUI(this.gameObject);
	}
	// Use this for initialization
	void Start () 
	{
		Init();
	}
	
	private void Init()
	{
		// Assigning onClick replaces any earlier handler on each button, so running Init twice
		// still leaves a single handler.
		UIEventListener.Get(UIGO_LevelBtnGO).onClick = LevelBtnOnClick;
		UIEventListener.Get(UIGO_SurvivorBtnGO).onClick = SurvivorBtnOnClick;
		UIEventListener.Get(UIGO_ArenaBtnGO).onClick = ArenaBtnOnClick;
	}
	
	private void LevelBtnOnClick(GameObject theGO)
	{	
		// Each handler passes the battle tab as the parent and one child manager's object to
		// OpenUIPanel.
		Game_Utility.OpenUIPanel(UIGO_MainGUIManager.instance.UIGO_TabBattle_Manager.gameObject,
			UIGO_MainGUIManager.instance.UIGO_TabBattle_Manager.UIGO_TabBattle_StageList_Manager.gameObject);
	}
	
	private void SurvivorBtnOnClick(GameObject theGO)
	{
		Game_Utility.OpenUIPanel(UIGO_MainGUIManager.instance.UIGO_TabBattle_Manager.gameObject,
			UIGO_MainGUIManager.instance.UIGO_TabBattle_Manager.UIGO_TabBattle_Survival_Manager.gameObject);
	}
	
	private void ArenaBtnOnClick(GameObject theGO)
	{
		Game_Utility.OpenUIPanel(UIGO_MainGUIManager.instance.UIGO_TabBattle_Manager.gameObject,
			UIGO_MainGUIManager.instance.UIGO_TabBattle_Manager.UIGO_TabBattle_Arena_Manager.gameObject);
	}
}
