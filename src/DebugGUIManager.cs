/*
 * Runs a debug panel. Start wires four buttons to handlers: one toggles the panel, one clears the
 * fake leaderboard, one marks a purchase, and one resets the stored purchase flag. Awake publishes
 * the static instance.
 */
using UnityEngine;

public class DebugGUIManager : MonoBehaviour {

	public static DebugGUIManager instance;
	
	public UIButton UIButton_Debug;
	
	public UIButton UIButton_FakeLeaderBoardClear;
	
	public UIButton UIButton_GetSubmitAdmit;

	public UIButton UIButton_ClearSubmitAdmit;
	
	public UIPanel UIPanel_DebugPanel;
	
	void Awake() {
		
		instance = this;
	}
	
	// Use this for initialization
	void Start () {
		
		UIEventListener.Get(UIButton_Debug.gameObject).onClick = SwitchDebugPanel;
			
		UIEventListener.Get(UIButton_FakeLeaderBoardClear.gameObject).onClick = ClearFakeLeaderBoard;
		
		UIEventListener.Get(UIButton_GetSubmitAdmit.gameObject).onClick = GetSubmitAdmit;

		UIEventListener.Get(UIButton_ClearSubmitAdmit.gameObject).onClick = ClearSubmitAdmit;
	}
	
	void SwitchDebugPanel(GameObject theButton) {
		
		// Uses activeSelf, the panel's own flag, so each click flips it no matter what state its
		// parents are in.
		UIPanel_DebugPanel.gameObject.SetActive(!UIPanel_DebugPanel.gameObject.activeSelf);
	}
	
	void ClearFakeLeaderBoard(GameObject theButton) {
		
		FakeLeaderBoard.instance.ClearData();
	}
	
	void GetSubmitAdmit(GameObject theButton) {
		IAPInOne.MarkPurchased();
	}

	void ClearSubmitAdmit(GameObject theButton) {
		// Only the HasPurchased preference is set back to 0.
		PlayerPrefs.SetInt("HasPurchased",0);
	}
}
