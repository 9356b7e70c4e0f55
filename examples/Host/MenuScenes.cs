// The Start and Loading scenes.
using UnityEngine;
using static Host.Build;

namespace Host
{
	public static class MenuScenes
	{
		/// <summary>
		/// Builds the Start scene under one UI Root: a background, the start buttons, the
		/// leaderboard panel, the review prompt and the debug panel. Each manager script is added
		/// after the objects it points to, so its initializer can hand them over.
		/// </summary>
		public static void Start(string theServerUrl)
		{
			Common.KeptObject(theServerUrl);
			GameObject root = Go("UI Root");
			Go<GUIBackGround>("Background", root, b => b.mtexture = new Texture2D());

			GameObject start = Go("StartGUI", root);
			Button<Btn_Start>(start, "Btn_Start");
			Button<Btn_Start_GoToScene>(start, "Btn_MainMenu", b => b.SceneNameStr = "MainScene");
			Button<Btn_Start_Buttons>(start, "Btn_Survivor", b => b.ButtonType = Btn_Start_Buttons.EStartButtonType.ESBT_Survivor);
			Button<Btn_Start_Buttons>(start, "Btn_LeaderBoard", b => b.ButtonType = Btn_Start_Buttons.EStartButtonType.ESBT_OpenLeaderBoard);
			UIButton removeAD = Button<Btn_RemoveAD>(start, "Btn_RemoveAD").GetComponent<UIButton>();
			// Both button references are kept because reviewFreeGold goes to StartGUIManager and,
			// below, to ReviewInOne as well, so the two scripts share the one button.
			UIButton reviewFreeGold = Button<Btn_ReviewFreeGold>(start, "Btn_ReviewFreeGold").GetComponent<UIButton>();

			UIPanel board = Panel(start, "LeaderBoard", false);
			Button<Btn_Start_Buttons>(board.gameObject, "Btn_Close", b => b.ButtonType = Btn_Start_Buttons.EStartButtonType.ESBT_CloseLeaderBoard);
			// Loading is built with the default arguments and Data is built with false. Both reach
			// StartGUIManager, as UIWC_Loading and UIWC_Data.
			UIWidget loading = Go<UIWidget>("Loading", board.gameObject);
			Label(loading.gameObject, "Label", "Loading...");
			UIWidget data = Go<UIWidget>("Data", board.gameObject, null, false);
			UIWidget rank = Go<UIWidget>("RankInfo", data.gameObject);
			Label(rank.gameObject, "Label-Rank");
			Label(rank.gameObject, "Label-Group");
			UIWidget update = Go<UIWidget>("UpdateInfo", data.gameObject);
			Label(update.gameObject, "Label-NextRank");
			// Ten rows, each with the two labels named here, become StartGUIManager's
			// UIGO_DataArray.
			GameObject[] rows = Common.BoardRows(data.gameObject, 10, "Label-Postion", "Label-Score");
			Add<StartGUIManager>(start, m =>
			{
				m.UIButton_RemoveAD = removeAD;
				m.UIButton_ReviewFreeGold = reviewFreeGold;
				m.UIPanel_LeaderBoard = board;
				m.UIGO_DataArray = rows;
				m.UIWC_RankInfo = rank;
				m.UIWC_UpdateInfo = update;
				m.UIWC_Loading = loading;
				m.UIWC_Data = data;
			});

			GameObject review = Go("Review", root);
			GameObject prompt = Go("ReviewPrompt", review);
			Label(prompt, "Label", "Do you like the game? Rate it!");
			Button<Btn_Review_Later>(prompt, "Btn_Later");
			Button<Btn_Review_OK>(prompt, "Btn_OK");
			Add<ReviewInOne>(review, r =>
			{
				r.UIReviewGO = prompt;
				r.UIButton_ReviewFreeGold = reviewFreeGold;
				r.ReveiwAwardGold = 5;
			});

			GameObject debug = Go("Debug", root);
			// The debug buttons carry no script of their own. DebugGUIManager receives them as
			// fields.
			UIButton debugButton = Button(debug, "Btn_Debug");
			UIPanel debugPanel = Panel(debug, "DebugPanel", false);
			Add<DebugGUIManager>(debug, d =>
			{
				d.UIButton_Debug = debugButton;
				d.UIPanel_DebugPanel = debugPanel;
				d.UIButton_FakeLeaderBoardClear = Button(debugPanel.gameObject, "Btn_ClearLeaderBoard");
				d.UIButton_GetSubmitAdmit = Button(debugPanel.gameObject, "Btn_GetSubmitAdmit");
				d.UIButton_ClearSubmitAdmit = Button(debugPanel.gameObject, "Btn_ClearSubmitAdmit");
			});
		}

		/// <summary>
		/// The Loading scene makes LevelStream at the top level, outside UI Root, and puts a
		/// spinner and a label under the root.
		/// </summary>
		public static void Loading()
		{
			Go<LevelStream>("LevelStream", null);
			GameObject root = Go("UI Root");
			Go<SpinWheel>("Spinner", root);
			Label(root, "Label", "Loading...");
		}
	}
}
