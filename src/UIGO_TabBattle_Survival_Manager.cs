/*
 * Shows the survival leaderboard. Every enable hides the data widget, shows the loading widget and
 * requests leaderboard and player data for this device's unique id. SetLeaderBoardData fills the
 * fixed rows and the rank labels, then swaps the loading widget back to the data widget. The
 * survival button is wired once on Start and loads the survival stage scene.
 */
using UnityEngine;

public class UIGO_TabBattle_Survival_Manager : MonoBehaviour 
{
	public GameObject[] UIGO_DataArray;
	public UIWidget UIWC_RankInfo;
	public UIWidget UIWC_UpdateInfo;
	public UIWidget UIWC_Loading;
	public UIWidget UIWC_Data;
	//ButtonSurvival
	public UIButton UIBtn_Survival;

    void OnEnable()
    {
        UIGO_MainGUIManager.instance.SetTitle("Survival");
        UIGO_MainGUIManager.instance.SetCurrentHierarchyUI( gameObject );
        
        SetPanel();
    }
    
    // Use this for initialization
    void Start () 
    {
        Init();
    }
    
    private void Init()
    {
        UIEventListener.Get( UIBtn_Survival.gameObject ).onClick = this.SurvivalBtnOnClick;
    }

    private void SetPanel()
    {
        UIWC_Data.gameObject.SetActive(false);
        UIWC_Loading.gameObject.SetActive(true);
        // Only starts the request; nothing else here leaves the loading state, so the panel shows
        // loading until SetLeaderBoardData runs.
        LeaderBoardInOne.GetLeaderBoardDataAndPlayerData( WP8Utility.WP8Utility.GetDeviceUniqueId() );
    }

    //Event Handel
    private void SurvivalBtnOnClick( GameObject theGO )
    {
        LevelStream.LoadLevel( "Stage_Survivor", false ); 
    }

    /// <summary>
    /// Fills every fixed row: rows past the returned data get placeholder name and score zero in
    /// white, and extra entries beyond the row count are ignored.
    /// </summary>
    public void SetLeaderBoardData( LeaderBoardInOne.LeaderBoardData[] theDataArray, LeaderBoardInOne.LeaderBoardData thePlayerData )
    {
    	for( int i = 0; i < UIGO_DataArray.Length; i++ )
    	{
    		if( i < theDataArray.Length )
    		{
            	// Position comes from row order, one-based, not from each entry's own rank.
            	UIGO_DataArray[i].transform.FindChild("Label-Position").GetComponent<UILabel>().text = ( i + 1 ).ToString();
            	UIGO_DataArray[i].transform.FindChild("Label-PlayerName").GetComponent<UILabel>().text = theDataArray[i].PlayerName;
                UIGO_DataArray[i].transform.FindChild("Label-Score").GetComponent<UILabel>().text = theDataArray[i].PlayerScore.ToString();
                // The row matching this device's id is tinted yellow. Every other row is set back
                // to white explicitly, because rows are reused between calls and would otherwise
                // keep an earlier yellow.
                if( WP8Utility.WP8Utility.GetDeviceUniqueId() == theDataArray[i].ID )
                {
                	UIGO_DataArray[i].transform.FindChild("Label-Position").GetComponent<UILabel>().color = Color.yellow;
	            	UIGO_DataArray[i].transform.FindChild("Label-PlayerName").GetComponent<UILabel>().color = Color.yellow;
	                UIGO_DataArray[i].transform.FindChild("Label-Score").GetComponent<UILabel>().color = Color.yellow;
                }
                else
                {
                	UIGO_DataArray[i].transform.FindChild("Label-Position").GetComponent<UILabel>().color = Color.white;
	            	UIGO_DataArray[i].transform.FindChild("Label-PlayerName").GetComponent<UILabel>().color = Color.white;
	                UIGO_DataArray[i].transform.FindChild("Label-Score").GetComponent<UILabel>().color = Color.white;
                }
            }
            else
            {
            	UIGO_DataArray[i].transform.FindChild("Label-Position").GetComponent<UILabel>().text = ( i + 1 ).ToString();
            	UIGO_DataArray[i].transform.FindChild("Label-PlayerName").GetComponent<UILabel>().text = "PlayerName";
                UIGO_DataArray[i].transform.FindChild("Label-Score").GetComponent<UILabel>().text = "0";
            	UIGO_DataArray[i].transform.FindChild("Label-Position").GetComponent<UILabel>().color = Color.white;
            	UIGO_DataArray[i].transform.FindChild("Label-PlayerName").GetComponent<UILabel>().color = Color.white;
                UIGO_DataArray[i].transform.FindChild("Label-Score").GetComponent<UILabel>().color = Color.white;
            }
       	}
       	// thePlayerData is read without a null check, so the caller must always pass the player's
       	// entry.
       	UIWC_RankInfo.transform.FindChild("Label-Rank").GetComponent<UILabel>().text = "YourRank: " + thePlayerData.Rank;
       	UIWC_RankInfo.transform.FindChild("Label-Group").GetComponent<UILabel>().text = "YourGroup: " + thePlayerData.Group;
       	// The parentheses force numeric addition: Rank 7 gives "NextRank: 8", whereas without them
       	// string concatenation would give "NextRank: 71".
       	UIWC_UpdateInfo.transform.FindChild("Label-NextRank").GetComponent<UILabel>().text = "NextRank: " + ( thePlayerData.Rank + 1);
       	// The widgets are swapped only after every row and label is written, so the data view
       	// never appears half-filled.
       	UIWC_Loading.gameObject.SetActive(false);
        UIWC_Data.gameObject.SetActive(true);
    }
}
