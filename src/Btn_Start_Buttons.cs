/*
 * One click handler serves three start-screen buttons. The type set in the inspector picks whether
 * a click loads the survivor stage, opens the leaderboard panel or closes it.
 */
using UnityEngine;

public class Btn_Start_Buttons : MonoBehaviour {
	public enum EStartButtonType
	{
		ESBT_Survivor,
		ESBT_OpenLeaderBoard,
		ESBT_CloseLeaderBoard
	}
	public EStartButtonType ButtonType;
	void OnClick()
	{
		// A type outside the three cases makes the click do nothing.
		switch (ButtonType) 
		{
		case EStartButtonType.ESBT_Survivor:
			LevelStream.LoadLevel("Stage_Survivor",true);
			break;
		case EStartButtonType.ESBT_OpenLeaderBoard:
			StartGUIManager.instance.SwitchLeaderBoardUI(true);
			break;
		case EStartButtonType.ESBT_CloseLeaderBoard:
			StartGUIManager.instance.SwitchLeaderBoardUI(false);
			break;
		}
	}
}
