/*
 * Builds one button per basic stage under a grid, the first time the panel starts. Each button is
 * labelled with its one-based stage number, shows the stage image, and shows a lock sprite if the
 * stage is locked. The button keeps that number as a string parameter, which the click handler
 * parses back. The handler checks the unlock state again and, if the stage is open, passes the
 * number to the level list through a static field, hides this panel and shows the level list.
 */
using UnityEngine;

public class UIGO_TabBattle_StageList_Manager : MonoBehaviour 
{
    public UIGrid UI_rootGrid;
    
    public GameObject StageBtnGO;
    
    public GameObject UIGO_LevelList;
    
    void OnEnable()
    {
        UIGO_MainGUIManager.instance.SetTitle("Stage");
        UIGO_MainGUIManager.instance.SetCurrentHierarchyUI( gameObject );
    }
    
    // Use this for initialization
    void Start () 
    {
        Init();
    }
        
    private void Init()
    {
        for (int i = 0; i < Game_Common.LevelsDataManager.BasicStageData.Length; i++)
        {   
            GameObject temp = Instantiate( StageBtnGO ) as GameObject;
            temp.transform.parent = UI_rootGrid.gameObject.transform;
            temp.transform.localScale = Vector3.one;
            temp.transform.Find("Label").GetComponent<UILabel>().text = "Stage " + ( i + 1 ).ToString();
            temp.GetComponent<UIGO_Param>().ParamArray = new string[1];
            temp.GetComponent<UIGO_Param>().ParamArray[0] = ( i + 1 ).ToString();
            temp.transform.Find("2D Sprite").GetComponent<UI2DSprite>().sprite2D = Game_Common.LevelsDataManager.BasicStageData[i].StageDisplayImage;
            
            // Lock state is read only here, and Start runs once per component, so later enables do
            // not refresh the lock sprites.
            if( Game_Common.LevelsDataManager.IfStageUnLock( i ) )
            {
                temp.transform.Find("Sprite_Lock").gameObject.SetActive(false);
            }
            else
            {
                temp.transform.Find("Sprite_Lock").gameObject.SetActive(true);
            }
            UIEventListener.Get( temp ).onClick = this.StageBtnOnClick;
        }
        
        // Runs after every button is parented, so the grid lays out the full set in one pass.
        UI_rootGrid.Reposition();
    }
    
    
    //Event Handle Method
    private void StageBtnOnClick( GameObject theGO )
    {
        int i = int.Parse( theGO.GetComponent<UIGO_Param>().ParamArray[0] );
        
        // Converts the one-based number back to the zero-based index, so a button labelled "Stage
        // 3" stores "3" and checks index 2.
        if( Game_Common.LevelsDataManager.IfStageUnLock( i - 1 ) )
        {
            UIGO_TabBattle_LevelList_Manager.SelectedStageNum = i;
        
            gameObject.SetActive(false);
            UIGO_LevelList.SetActive(true);
        }
    }
}
