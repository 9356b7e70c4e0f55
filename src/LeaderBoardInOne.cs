using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// One door to the survival leaderboard: online when FPS_Request has subscribed to its events,
/// otherwise the local FakeLeaderBoard. Results go to the board of the screen that is up.
/// </summary>
public class LeaderBoardInOne : MonoBehaviour {

	public class LeaderBoardData
	{
		public int Index;
		public string ID;
		public string PlayerName;
		public int PlayerScore;
		public int Rank;
		public int Group;
		public bool IsBAT;

		public LeaderBoardData()
		{
		}

		public LeaderBoardData(int theIndex, string theID, string thePlayerName, int thePlayerScore, bool theIsBAT, int theRank, int theGroup)
		{
			Index = theIndex;
			ID = theID;
			PlayerName = thePlayerName;
			PlayerScore = thePlayerScore;
			IsBAT = theIsBAT;
			Rank = theRank;
			Group = theGroup;
		}
	}

	/// <summary>
	/// Highest score first.
	/// </summary>
	public class ScoreComparer : IComparer<LeaderBoardData>
	{
		public int Compare(LeaderBoardData theA, LeaderBoardData theB)
		{
			return theB.PlayerScore.CompareTo(theA.PlayerScore);
		}
	}

	public static event Action<string, string, int, bool> OnSumbitScore;
	public static event Action<string> OnGetLeaderBoardDataAndPlayerData;

	/// <summary>
	/// An FPS_Request beside this takes the board online.
	/// </summary>
	void Start()
	{
		FPS_Request theRequest = GetComponent<FPS_Request>();
		if (null != theRequest)
			theRequest.Init();
	}

	public static void SumbitScore(int theScore)
	{
		string theName = PlayerEquipManager.GetPlayerName();
		if (null != OnSumbitScore)
			OnSumbitScore(WP8Utility.WP8Utility.GetDeviceUniqueId(), theName, theScore, false);
		else
			FakeLeaderBoard.instance.SubmitScore(theName, theScore);
	}

	/// <summary>
	/// The local board answers at once; the online one answers when its reply arrives.
	/// </summary>
	public static void GetLeaderBoardDataAndPlayerData(string theUniqueId)
	{
		if (null != OnGetLeaderBoardDataAndPlayerData)
		{
			OnGetLeaderBoardDataAndPlayerData(theUniqueId);
			return;
		}

		FakeLeaderBoard.instance.ConfirmLeaderBoard();
		OnGetLeaderBoardDataAndPlayerDataSucceed(FakeLeaderBoard.instance.fakeLocalScoreList.ToArray(), FakeLeaderBoard.instance.GetPlayerScore());
	}

	/// <summary>
	/// Null data, which means there is none, fills nothing.
	/// </summary>
	public static void OnGetLeaderBoardDataAndPlayerDataSucceed(LeaderBoardData[] theDataArray, LeaderBoardData thePlayerData)
	{
		if (null == theDataArray)
			return;

		if (null != StartGUIManager.instance)
			StartGUIManager.instance.SetLeaderBoardData(theDataArray, thePlayerData);

		if (null != UIGO_MainGUIManager.instance)
			UIGO_MainGUIManager.instance.UIGO_TabBattle_Manager.UIGO_TabBattle_Survival_Manager.SetLeaderBoardData(theDataArray, thePlayerData);
	}
}
