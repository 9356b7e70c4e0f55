/*
 * Runs the start screen's leaderboard panel. Opening it requests leaderboard and player data from
 * LeaderBoardInOne, keyed by this device's unique ID, and shows the panel. SetLeaderBoardData
 * writes the received entries into a fixed set of row objects, fills the player's rank, group and
 * next-rank labels, and then swaps the loading widget for the data widget. A static instance set
 * in Awake lets the start buttons reach it.
 */
using UnityEngine;

public class StartGUIManager : MonoBehaviour {

	public static StartGUIManager instance;

	public UIButton UIButton_ReviewFreeGold;
	public UIButton UIButton_RemoveAD;

	public UIPanel UIPanel_LeaderBoard;
	public GameObject[] UIGO_DataArray;

	public UIWidget UIWC_RankInfo;
	public UIWidget UIWC_UpdateInfo;

	public UIWidget UIWC_Loading;
	public UIWidget UIWC_Data;

	void Awake()
	{
		instance = this;
	}

	void Start()
	{
		// Records an analytics event each time this start screen's manager starts.
		AnalysisInOne.LogEvent("Start GUI Level");
	}

	public void SwitchLeaderBoardUI(bool theB)
	{
		if(theB)
		{
			// The request goes out before the panel is shown. The rows keep their earlier contents
			// until SetLeaderBoardData runs.
			LeaderBoardInOne.GetLeaderBoardDataAndPlayerData(WP8Utility.WP8Utility.GetDeviceUniqueId());
			UIPanel_LeaderBoard.gameObject.SetActive(true);
		}
		else
		{
			UIPanel_LeaderBoard.gameObject.SetActive(false);
		}
	}

	public void SetLeaderBoardData(LeaderBoardInOne.LeaderBoardData[] theDataArray,LeaderBoardInOne.LeaderBoardData thePlayerData)
	{
		// The loop runs over the row slots, not the entries. With ten slots and three entries,
		// rows one to three get the entries and rows four to ten get placeholders. Entries beyond
		// the slot count are not shown.
		for(int i = 0;i < UIGO_DataArray.Length;i ++)
		{
			if(i < theDataArray.Length)
			{
				// Labels are found by child name, so the row objects must keep these exact names,
				// spelling included. A missing child makes FindChild return null and the
				// GetComponent call throw.
				UIGO_DataArray[i].transform.FindChild("Label-Postion").GetComponent<UILabel>().text = (i+1).ToString();
				UIGO_DataArray[i].transform.FindChild("Label-PlayerName").GetComponent<UILabel>().text = theDataArray[i].PlayerName;
				UIGO_DataArray[i].transform.FindChild("Label-Score").GetComponent<UILabel>().text = theDataArray[i].PlayerScore.ToString();

				// The row whose ID matches this device is coloured yellow. Every other filled row
				// is set back to white, since the slot may have been yellow from an earlier call.
				if(WP8Utility.WP8Utility.GetDeviceUniqueId() == theDataArray[i].ID)
				{
					UIGO_DataArray[i].transform.FindChild("Label-Postion").GetComponent<UILabel>().color = Color.yellow;
					UIGO_DataArray[i].transform.FindChild("Label-PlayerName").GetComponent<UILabel>().color = Color.yellow;
					UIGO_DataArray[i].transform.FindChild("Label-Score").GetComponent<UILabel>().color = Color.yellow;
				}
				else
				{
					UIGO_DataArray[i].transform.FindChild("Label-Postion").GetComponent<UILabel>().color = Color.white;
					UIGO_DataArray[i].transform.FindChild("Label-PlayerName").GetComponent<UILabel>().color = Color.white;
					UIGO_DataArray[i].transform.FindChild("Label-Score").GetComponent<UILabel>().color = Color.white;
				}
			}
			else
			{
				// Placeholder rows are reset to white too, since a slot may have held the player.
				UIGO_DataArray[i].transform.FindChild("Label-Postion").GetComponent<UILabel>().text = (i+1).ToString();
				UIGO_DataArray[i].transform.FindChild("Label-PlayerName").GetComponent<UILabel>().text = "PlayerName";
				UIGO_DataArray[i].transform.FindChild("Label-Score").GetComponent<UILabel>().text = "0";
				UIGO_DataArray[i].transform.FindChild("Label-Postion").GetComponent<UILabel>().color = Color.white;
				UIGO_DataArray[i].transform.FindChild("Label-PlayerName").GetComponent<UILabel>().color = Color.white;
				UIGO_DataArray[i].transform.FindChild("Label-Score").GetComponent<UILabel>().color = Color.white;
			}
		}

		// Rank and group come from the separate player entry, not from the rows above.
		UIWC_RankInfo.transform.FindChild("Label-Rank").GetComponent<UILabel>().text = "YourRank: " + thePlayerData.Rank;
		UIWC_RankInfo.transform.FindChild("Label-Group").GetComponent<UILabel>().text = "YourGroup: " + thePlayerData.Group;

		// The next-rank label shows the player's rank plus one.
		UIWC_UpdateInfo.transform.FindChild("Label-NextRank").GetComponent<UILabel>().text = "NextRank: " + (thePlayerData.Rank + 1).ToString();

		UIWC_Loading.gameObject.SetActive(false);
		UIWC_Data.gameObject.SetActive(true);
	}


}
