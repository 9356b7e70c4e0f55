using UnityEngine;
using System;
using System.Collections;
using System.Text.RegularExpressions;
using System.Collections.Generic;

/// <summary>
/// Bridges leaderboard and arena events to HTTP POSTs run as coroutines; parsed replies go into the
/// static arrays and are dispatched back through static handlers.
/// </summary>
public class FPS_Request : MonoBehaviour
{
		 public delegate void HandleLeaderBoardCallBack (string theVaule);			// call back delegate
		
		public static LeaderBoardInOne.LeaderBoardData[] onlineLBD = null;			// leader board data will be here
		public static LeaderBoardInOne.LeaderBoardData playerLDB = null;			// player data will be here
		public static UIGO_TabBattle_Arena_Manager.ArenaLeaderBoardData[] arenaLBD;
	
		public string urlStr = "https://leaderboard.example/zombie/V1/";

		/// <summary>
		/// Each call adds the handlers again, so calling Init twice makes every event start two
		/// requests.
		/// </summary>
		public void Init ()
		{
				LeaderBoardInOne.OnSumbitScore += OnSumbitScore;				// add call back for sumbit score success event
				LeaderBoardInOne.OnGetLeaderBoardDataAndPlayerData += OnGetLeaderBoardDataAndPlayerData;
				ArenaManager.OnSubmitNewArenaWiner += OnSubmitNewArenaWiner;
				UIGO_TabBattle_Arena_Manager.OnGetArenaLeaderBoardData += OnGetArenaLeaderBoardData;
		}

		public void OnSumbitScore (string theUniqueId, string theName, int theScore, bool theIsBAT)
		{
				StartCoroutine (SubmitOLScore (theUniqueId, theName, theScore, theIsBAT));
		}
	
		public void OnGetLeaderBoardDataAndPlayerData (string theUniqueId)
		{
				StartCoroutine (GetOnlineHSL (theUniqueId, HandleLeaderBoardDataStr));
		}

		public void OnSubmitNewArenaWiner (string theUniqueId, string thePlayerStr, int thePowerValue, int theArenaIndex)
		{
				StartCoroutine (SubmitNewArenaWiner (theUniqueId, thePlayerStr, thePowerValue, theArenaIndex));
		}
	
		public void OnGetArenaLeaderBoardData (string theUniqueId)
		{
				StartCoroutine (GetArenaLeaderBoard (theUniqueId, HandleArenaLeaderBoardDataStr));
		}
	
		IEnumerator SubmitNewArenaWiner (string theUniqueId, string thePlayerStr, int thePowerValue, int theArenaIndex)
		{
				WWWForm wwwForm = new WWWForm ();							// create a web form
				wwwForm.AddField ("ID", theUniqueId);
				wwwForm.AddField ("PlayerName", thePlayerStr);
				wwwForm.AddField ("PowerValue", thePowerValue);
				wwwForm.AddField ("ArenaIndex", theArenaIndex);
				WWW www = new WWW (urlStr + "Arena/newArenaWiner.php", wwwForm);				// use web form to create a WWW type 
				// The coroutine resumes once the request finishes; on error the message is only
				// logged and no callback runs.
				yield return www;											// transfer data to php and wait for return string
				if (www.error != null) {
						Debug.Log (www.error);    
				        } else {
						Debug.Log ("submit successed");
				}
		}
	
		IEnumerator GetArenaLeaderBoard (string theUniqueId, HandleLeaderBoardCallBack theCallBack)
		{
				WWWForm wwwForm = new WWWForm ();							// create a web form
				wwwForm.AddField ("ID", theUniqueId);
				WWW www = new WWW (urlStr + "Arena/requestArenaList.php", wwwForm);			// use web form to create a WWW type 
				yield return www;											// transfer data to php and wait for return string
				if (www.error != null) {
						Debug.Log (www.error);    
				        } else {
						theCallBack (www.text);
				}
		}
	
		/// <summary>
		/// Expects rows split by "_ROW_", each with four "_COL_" fields: Id, Index, PlayerName,
		/// PowerValue. For example, "a_COL_1_COL_Bob_COL_900" gives Index 1 and PowerValue 900. A
		/// non-numeric field makes int.Parse throw, and fewer than four fields throws an index
		/// error.
		/// </summary>
		public void HandleArenaLeaderBoardDataStr (string theVaule)
		{
				string[] scoreRows = Regex.Split (theVaule.Trim (), "_ROW_");			// seperate string by "_ROW_", every score is seperated by "_ROW_"
				// An empty or blank reply is skipped; arenaLBD keeps its earlier value and no
				// event is dispatched.
				if (String.Empty == theVaule.Trim ()) {
						return;
				}
				arenaLBD = new UIGO_TabBattle_Arena_Manager.ArenaLeaderBoardData[scoreRows.Length]; 	// setup size of online leader board data array
				for (int i = 0; i < scoreRows.Length; i++) {
						arenaLBD [i] = new UIGO_TabBattle_Arena_Manager.ArenaLeaderBoardData ();			// new a LeaderBoardData object
						int k = -1;												// record seperate string index
						string[] classifedStr = Regex.Split (scoreRows [i], "_COL_");			// every score data have four value, seperate them 
						
						k++;
						arenaLBD [i].Id = classifedStr [k].Trim ();
						k++;
						arenaLBD [i].Index = int.Parse (classifedStr [k].Trim ());
						k++;
						arenaLBD [i].PlayerName = classifedStr [k].Trim ();
						k++;
						arenaLBD [i].PowerValue = int.Parse (classifedStr [k].Trim ());
						
						k = -1;
				}
				UIGO_TabBattle_Arena_Manager.OnGetArenaLeaderBoardDataSucceed (arenaLBD);					// dispatch handle over event
		}
	
		IEnumerator SubmitOLScore (string theUniqueId, string thePlayerStr, int theScore, bool theIsBAT)
		{
				// PlayerOrBAT is sent as "1" for a BAT entry and "0" for a player entry.
				int isBATNum = 1;
				WWWForm wwwForm = new WWWForm ();							// create a web form
				if (theIsBAT != true) {
						isBATNum = 0;
				}
				wwwForm.AddField ("ID", theUniqueId);
				wwwForm.AddField ("PlayerName", thePlayerStr);
				wwwForm.AddField ("PlayerScore", theScore);
				wwwForm.AddField ("PlayerOrBAT", isBATNum.ToString ());
				WWW www = new WWW (urlStr + "newscore.php", wwwForm);				// use web form to create a WWW type 
				yield return www;											// transfer data to php and wait for return string
				if (www.error != null) {
						Debug.Log (www.error);    
				        } else {
						Debug.Log ("submit successed");
				}
		}
	
		IEnumerator GetOnlineHSL (string theUniqueId, HandleLeaderBoardCallBack theCallBack)
		{
				WWWForm wwwForm = new WWWForm ();							// create a web form
				wwwForm.AddField ("ID", theUniqueId);
				WWW www = new WWW (urlStr + "requestscores.php", wwwForm);	// use web form to create a WWW type 
				yield return www;											// transfer data to php and wait for return string
				if (www.error != null) {
						Debug.Log (www.error);    
				        } else {
						theCallBack (www.text);
				}
		}
	
		/// <summary>
		/// Row 0 holds a number, and zero means there is no data, so (null, null) is dispatched.
		/// Each later row has seven "_COL_" fields: Index, ID, PlayerName, PlayerScore, Rank, Group
		/// and a BAT flag. That is why the array is one shorter than the row count.
		/// </summary>
		public void HandleLeaderBoardDataStr (string theVaule)
		{
				string[] scoreRows = Regex.Split (theVaule.Trim (), "_ROW_");			// seperate string by "_ROW_", every score is seperated by "_ROW_"
				if (int.Parse (scoreRows [0].Trim ()) == 0) {
						LeaderBoardInOne.OnGetLeaderBoardDataAndPlayerDataSucceed (null, null);		// dispatch handle over event without data
						return;
				}
				onlineLBD = new LeaderBoardInOne.LeaderBoardData[scoreRows.Length - 1]; 	// setup size of online leader board data array
				playerLDB = new LeaderBoardInOne.LeaderBoardData ();				// setup player score variable
				for (int i = 1; i < scoreRows.Length; i++) {
						onlineLBD [i - 1] = new LeaderBoardInOne.LeaderBoardData ();			// new a LeaderBoardData object
						int k = -1;												// record seperate string index
						string[] classifedStr = Regex.Split (scoreRows [i], "_COL_");			// every score data have seven values, seperate them 
						k++;
						onlineLBD [i - 1].Index = int.Parse (classifedStr [k].Trim ());
						k++;
						onlineLBD [i - 1].ID = classifedStr [k].Trim ();
						k++;
						onlineLBD [i - 1].PlayerName = classifedStr [k].Trim ();
						k++;
						onlineLBD [i - 1].PlayerScore = int.Parse (classifedStr [k].Trim ());
						k++;
						onlineLBD [i - 1].Rank = int.Parse (classifedStr [k].Trim ());
						k++;
						onlineLBD [i - 1].Group = int.Parse (classifedStr [k].Trim ());
						k++;
						// Any non-zero flag counts as BAT.
						int tempToBool = int.Parse (classifedStr [k].Trim ());
						if(tempToBool == 0)
						{
								onlineLBD [i - 1].IsBAT = false;
						}else
						{
								onlineLBD [i - 1].IsBAT = true;
						}
						k = -1;
				}
				// The last non-BAT row wins. If every row is BAT, playerLDB stays the empty object
				// created above, not null.
				for (int i = 0; i < onlineLBD.Length; i++) {					// abstract player data from all leader board data
						if (onlineLBD [i].IsBAT == false) {
								playerLDB = onlineLBD [i];
						}
				}
				LeaderBoardInOne.OnGetLeaderBoardDataAndPlayerDataSucceed (onlineLBD, playerLDB);	// dispatch handle over event
		}
}
