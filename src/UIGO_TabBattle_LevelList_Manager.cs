/*
 * Builds the level list for the stage in the static, one-based SelectedStageNum each time the
 * panel is enabled, so that value must be set before the panel opens. Each level gets a button
 * made from LevelBtnGO under the grid, showing its number, award labels, item icons and lock. A
 * click on an unlocked level saves the selection and loads the stage scene.
 */
using UnityEngine;

public class UIGO_TabBattle_LevelList_Manager : MonoBehaviour {

    public UIGrid UI_rootGrid;
	public GameObject LevelBtnGO;
	
	private void OnEnable()
	{
		UIGO_MainGUIManager.instance.SetTitle("Level");
		UIGO_MainGUIManager.instance.SetCurrentHierarchyUI(this.gameObject);
		SetPanel();
	}
    // Use this for initialization
    void Start () 
	{
        Init();
	}
    private void Init()
    {
    }
	
	public static int SelectedStageNum;
	
 	private void SetPanel()
 	{
 		SetLevelList();
 	}
              
    /*======================= LevelList =======================*/
    private void ClearLevelList()
	{
		// Each child is detached before Destroy because Destroy takes effect only at the end of
		// the frame; without detaching, childCount would not drop and the loop would not end.
		while (0 < UI_rootGrid.transform.childCount)
		{
			GameObject gameObjectChild = UI_rootGrid.transform.GetChild(UI_rootGrid.transform.childCount - 1).gameObject;
	        gameObjectChild.transform.parent = null;
	        Destroy(gameObjectChild);
		}
	}

    private void SetLevelList()
	{
		ClearLevelList();
		int index = 0;
		// Sums the level counts of all earlier stages to get this stage's offset in the flat
		// LevelAwardDataArray: with 10 and 8 levels before it, stage 3 starts at entry 18.
		for (int i = 0; i < SelectedStageNum - 1; i++)
		{
			index += Game_Common.LevelsDataManager.BasicStageData[i].LevelNum;
		}
		for (int i = 0; i < Game_Common.LevelsDataManager.BasicStageData[SelectedStageNum - 1].LevelNum; i++)
		{
			GameObject go	= GameObject.Instantiate(LevelBtnGO) as GameObject;
			
			int item_1_Id = -1;
			int item_2_Id = -1;
					
			go.transform.parent = UI_rootGrid.gameObject.transform;
			go.transform.localScale = Vector3.one;
		
					
			go.transform.Find("Label").GetComponent<UILabel>().text = "Level "+ (i + 1).ToString();
					
			// The one-based level number is kept as a string on the button for LevelBtnOnClick to
			// parse.
			go.GetComponent<UIGO_Param>().ParamArray = new string[1];
			go.GetComponent<UIGO_Param>().ParamArray[0] = (i + 1).ToString();
		 
							
			go.transform.Find("Gold_Award").Find("Label").GetComponent<UILabel>().text
				= "x " + Game_Common.LevelsDataManager.LevelAwardDataArray[index + i].FirstGoldAward;
					
			go.transform.Find("Cash_Award").Find("Label").GetComponent<UILabel>().text
				= "x " +Game_Common.LevelsDataManager.LevelAwardDataArray[index + i].CashAward;
			
			item_1_Id = Game_Common.LevelsDataManager.LevelAwardDataArray[index + i].GameItemId_1;
			item_2_Id = Game_Common.LevelsDataManager.LevelAwardDataArray[index + i].GameItemId_2;
			// An award item id that is not found in GameItemDict hides that award slot instead of
			// showing an icon.
			if(Game_Common.DataManager.GameItemDict.ContainsKey(item_1_Id))
			{
				DataManager.EItemType type =  Game_Common.DataManager.GameItemDict[item_1_Id].Type;
				go.transform.Find("GameItem_1_Award").GetComponent<UISprite>().spriteName
					= Game_Common.DataManager.GetPartStffBySubId( Game_Common.DataManager.GetSubIdByGameItem(type, item_1_Id)).ArtResource;
				go.transform.Find("GameItem_1_Award").Find("Label").GetComponent<UILabel>().text
					= "x " + Game_Common.LevelsDataManager.LevelAwardDataArray[index + i].GameItemNum_1;
			}
			else
			{
				go.transform.Find("GameItem_1_Award").gameObject.SetActive(false);
			}
			
			if(Game_Common.DataManager.GameItemDict.ContainsKey(item_2_Id))
			{
				DataManager.EItemType type =  Game_Common.DataManager.GameItemDict[item_2_Id].Type;
				go.transform.Find("GameItem_2_Award").GetComponent<UISprite>().spriteName
					= Game_Common.DataManager.GetPartStffBySubId( Game_Common.DataManager.GetSubIdByGameItem(type, item_2_Id)).ArtResource;
				go.transform.Find("GameItem_2_Award").Find("Label").GetComponent<UILabel>().text
					= "x " + Game_Common.LevelsDataManager.LevelAwardDataArray[index + i].GameItemNum_2;
			}
			else
			{
				go.transform.Find("GameItem_2_Award").gameObject.SetActive(false);
			}
			
			if(Game_Common.LevelsDataManager.IfLevelUnLock((SelectedStageNum - 1), i))
			{
				go.transform.Find("Sprite_Lock").gameObject.SetActive(false);
			}
			else
			{
				go.transform.Find("Sprite_Lock").gameObject.SetActive(true);
			}
					
			UIEventListener.Get(go).onClick = LevelBtnOnClick;
		}
				
		// Reposition lays out the new buttons after all of them are parented to the grid.
		UI_rootGrid.Reposition();
	}
    
    void LevelBtnOnClick(GameObject theGO)
    {
		int level = int.Parse(theGO.GetComponent<UIGO_Param>().ParamArray[0]);
		// Scene names use the zero-based stage index: SelectedStageNum 2 loads Stage_1.
		string stageName = "Stage_" + (SelectedStageNum - 1).ToString();
		// Locked levels ignore the click, and unlocked ones save the selection before the scene
		// loads.
		if (Game_Common.LevelsDataManager.IfLevelUnLock((SelectedStageNum - 1), (level - 1)))
		{
			PlayerEquipManager.instance.PlayerSelectedLevel.StageIndex = SelectedStageNum - 1;
			PlayerEquipManager.instance.PlayerSelectedLevel.LevelIndex = level - 1;
       	 	PlayerEquipManager.instance.SaveLevelSelected();

			LevelStream.LoadLevel(stageName, false);
		}
    }
	
	
}
