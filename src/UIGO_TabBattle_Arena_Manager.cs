/*
 * Arena leaderboard panel: Init hides the board, shows loading and raises a static event with the
 * device id so that whatever listens can fetch the board. The reply comes back through the static
 * OnGetArenaLeaderBoardDataSucceed, which finds this panel through UIGO_MainGUIManager and fills
 * the rows. While the panel is enabled, a coroutine rewrites the cooldown text every minute, and
 * clicking a row starts an arena battle with the values shown in it.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using WP8Utility;

public class UIGO_TabBattle_Arena_Manager : MonoBehaviour 
{
	public GameObject[] SVItemGOArray;
	public GameObject UIGO_LeaderBoard;
	public GameObject UIGO_Loading;
	public UILabel UILabel_Time;
	public UILabel UILabel_PlayerInfo;
	
	public static event Action<string> OnGetArenaLeaderBoardData;
	
	private void OnEnable()
	{
		UIGO_MainGUIManager.instance.SetTitle("Arena");
		UIGO_MainGUIManager.instance.SetCurrentHierarchyUI(this.gameObject);
		// Started and stopped by name, because StopCoroutine with a string only stops coroutines
		// that were started with the same string.
		StartCoroutine("CDTimeUpdate");
		// A reply that came while the panel was away was dropped, so the board is asked for again.
		if (!UIGO_LeaderBoard.activeSelf) Init();
	}
	
	private void OnDisable()
	{
		StopCoroutine("CDTimeUpdate");
	}
	
	// Use this for initialization
	void Start () 
	{
		Init();
	}
	
	private void Init()
	{
		for (int i = 0; i < SVItemGOArray.Length; i ++)
		{
			UIEventListener.Get(SVItemGOArray[i].gameObject).onClick = SVItemOnClick;
		}

		UIGO_LeaderBoard.SetActive(false);
		UIGO_Loading.SetActive(true);
		
		//向服务器请求排行榜数据
		if (OnGetArenaLeaderBoardData != null)
		{
			// With no subscriber, no request goes out and the loading state stays.
			OnGetArenaLeaderBoardData(WP8Utility.WP8Utility.GetDeviceUniqueId());
		}
	}
	
	private void SVItemOnClick(GameObject theGO)
	{
		// The opponent's data is parsed back from the row labels, so the power and position labels
		// must hold plain integers.
		int playerCombat = int.Parse(theGO.transform.Find("Label-Power").GetComponent<UILabel>().text);
		string playerName = theGO.transform.Find("Label-PlayerName").GetComponent<UILabel>().text;
		int position = int.Parse(theGO.transform.Find("Label-Position").GetComponent<UILabel>().text);
		Game_Common.ArenaManager.BeginArenaBattle(playerCombat, playerName, position);
	}
	
	private void SetTime()
	{
		if (Game_Common.ArenaManager.IsCanArenaBattle())
		{
			UILabel_Time.text = "Begin an arena battle!";
		}
		else
		{
			// ts.Minutes is only the minutes part of the span, from 0 to 59, and it is subtracted
			// from intervalMin.
			TimeSpan ts =DateTime.Now - Game_Common.ArenaManager.LastArenaBattleTime;
			UILabel_Time.text = (ArenaManager.intervalMin - ts.Minutes).ToString() + " minutes left for next.";
		}
	}
	
	//设置排行榜数据内容
	public class ArenaLeaderBoardData
	{
		public string Id;
		public string PlayerName;
		public int Index;
		public int PowerValue;	
		
		public ArenaLeaderBoardData(){}
		
		public ArenaLeaderBoardData(string id, string playerName, int index, int power)
		{
			this.Index = index;
			this.Id = id;
			this.PlayerName = playerName;
			this.PowerValue = power;
		}
	}
	
	private void SetLeaderBoard(ArenaLeaderBoardData[] theDataArray)
	{
		for (int i = 0; i < SVItemGOArray.Length; i ++)
		{
			// Entries beyond the number of rows are not shown, and rows with no entry are hidden.
			if (i < theDataArray.Length)
			{
				//如果是玩家自己则用醒目的颜色显示
				Color uiColor = Color.white;
				if (WP8Utility.WP8Utility.GetDeviceUniqueId() == theDataArray[i].Id)
				{
					uiColor = Color.yellow;
				}
				
				SVItemGOArray[i].transform.Find("Label-Position").GetComponent<UILabel>().text 
					= theDataArray[i].Index.ToString();
				SVItemGOArray[i].transform.Find("Label-Position").GetComponent<UILabel>().color
					 = uiColor;
				SVItemGOArray[i].transform.Find("Label-PlayerName").GetComponent<UILabel>().text 
					= theDataArray[i].PlayerName;
				SVItemGOArray[i].transform.Find("Label-PlayerName").GetComponent<UILabel>().color 
					= uiColor;
				SVItemGOArray[i].transform.Find("Label-Power").GetComponent<UILabel>().text 
					= theDataArray[i].PowerValue.ToString();
				SVItemGOArray[i].transform.Find("Label-Power").GetComponent<UILabel>().color 
					= uiColor;
			}
			else
			{
				SVItemGOArray[i].gameObject.SetActive(false);
			}
		}
			
		UIGO_LeaderBoard.SetActive(true);	
		UIGO_Loading.SetActive(false);
			
		// The last entry is read as the player's own, so the array must hold at least one entry.
		// An Index of 100 means the player is off the board; otherwise the shown position is Index
		// plus one, so Index 0 shows 1.
		if (theDataArray[theDataArray.Length - 1].Index == 100)
		{
			UILabel_PlayerInfo.text = "Your is out of LeaderBoard!";
		}
		else
		{
			UILabel_PlayerInfo.text = "Your position:\n" 
				+ (theDataArray[theDataArray.Length - 1].Index + 1).ToString();
		}
	}
	
	/// <summary>
	/// Results are dropped when the array is null or the arena panel is inactive; an inactive panel
	/// keeps its loading state and asks again when it opens.
	/// </summary>
	public static void OnGetArenaLeaderBoardDataSucceed(ArenaLeaderBoardData[] theDataArray)
	{
		if (theDataArray != null 
			&& UIGO_MainGUIManager.instance.UIGO_TabBattle_Manager.UIGO_TabBattle_Arena_Manager
			.gameObject.activeSelf)
		{
			UIGO_MainGUIManager.instance.UIGO_TabBattle_Manager.UIGO_TabBattle_Arena_Manager
				.SetLeaderBoard(theDataArray);
		}
	}
	
	private IEnumerator CDTimeUpdate()
	{
		while (true)
		{
			SetTime();
			// One refresh per minute matches the minute resolution of the text.
			yield return new WaitForSeconds(60.0f);
		}
	}
}
