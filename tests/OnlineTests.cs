// The leaderboard and the arena online, through FPS_Request and the server stand-in.
using System;
using UnityEngine;
using Xunit;

namespace Tests
{
	/// <summary>
	/// xUnit builds a new instance for each test and calls Dispose after it, so every test gets its
	/// own freshly started leaderboard server and a fresh game pointed at that server's URL.
	/// </summary>
	public class OnlineTests : IDisposable
	{
		const string Battle = "UI Root/MainGUI/Tab_Battle/";
		readonly LeaderboardServer.LeaderboardServer server = new LeaderboardServer.LeaderboardServer();

		public OnlineTests()
		{
			// The server is started before Play.Begin, so it is already running when the Start
			// scene loads with its URL.
			server.Start();
			Play.Begin(server.Url);
		}

		public void Dispose()
		{
			server.Stop();
		}

		/// <summary>
		/// The name label must be yellow, the colour that marks the player's own row. theValueLabel
		/// selects the column, "Label-Score" on the survival boards and "Label-Power" on the arena
		/// board.
		/// </summary>
		static void AssertOwnRow(string theRow, string theName, string theValueLabel, string theValue)
		{
			Assert.Equal(theName, Play.Text(theRow + "Label-PlayerName"));
			Assert.Equal(theValue, Play.Text(theRow + theValueLabel));
			Assert.Equal(Color.yellow, Play.Find(theRow + "Label-PlayerName").GetComponent<UILabel>().color);
		}

		[Fact]
		public void SurvivalScoreSubmittedOnlineComesBackOnBothBoards()
		{
			Play.Go("Stage_Survivor");
			Play.Run("press UI Root/HUD/Btn_Fire");
			Play.Until(() => Play.Active("UI Root/Submit"));
			// The score is read as displayed text before submitting, so the boards are later
			// compared with the same string.
			string score = Play.Text("UI Root/Submit/Label_PlayerScore");
			Play.Run("type UI Root/Submit/Input_PlayerName Zed");
			Play.Click("UI Root/Submit/Btn_Submit");

			Play.Go("Start");
			Play.Click("UI Root/StartGUI/Btn_LeaderBoard");
			// The short wait gives the board's request time to be answered before the rows are
			// read.
			Play.Wait(0.1f);
			AssertOwnRow("UI Root/StartGUI/LeaderBoard/Data/Row_1/", "Zed", "Label-Score", score);
			Assert.Equal("YourRank: 1", Play.Text("UI Root/StartGUI/LeaderBoard/Data/RankInfo/Label-Rank"));
			// Row 2 keeps its placeholder text, which shows that the fresh server returned no
			// second entry.
			Assert.Equal("PlayerName", Play.Text("UI Root/StartGUI/LeaderBoard/Data/Row_2/Label-PlayerName"));

			Play.Go("MainScene");
			Play.Click(Battle + "AllBattle/Btn_Survivor");
			Play.Wait(0.1f);
			// The same submitted score must also show on the main menu's survival board, reached
			// from the battle tab.
			AssertOwnRow(Battle + "Survival/Data/Row_1/", "Zed", "Label-Score", score);
			Play.NoErrors();
		}

		[Fact]
		public void ArenaTabListsTheServersPlacesAndAWinTakesTheOpponentsPlace()
		{
			Play.Go("MainScene");
			// Left before the reply comes, the panel asks again when it opens.
			Play.Click(Battle + "AllBattle/Btn_Arena");
			Play.Click("UI Root/MainGUI/PlayerBar/Btn_Back");
			Play.Click(Battle + "AllBattle/Btn_Arena");
			Play.Wait(0.1f);
			// Before any fight, row 1 holds "Bot 1", row 10 shows power 100, and the player is off
			// the board.
			Assert.Equal("Bot 1", Play.Text(Battle + "Arena/LeaderBoard/Row_1/Label-PlayerName"));
			Assert.Equal("100", Play.Text(Battle + "Arena/LeaderBoard/Row_10/Label-Power"));
			Assert.Equal("Your is out of LeaderBoard!", Play.Text(Battle + "Arena/LeaderBoard/Label_PlayerInfo"));

			// Clicking a row challenges that place, and the arena stage has loaded after 0.2 s.
			Play.Click(Battle + "Arena/LeaderBoard/Row_10");
			Play.Wait(0.2f);
			Assert.Equal("Stage_Arena", Application.loadedLevelName);
			Play.Run("press UI Root/HUD/Btn_Fire");
			Play.Until(() => Play.Active("UI Root/Result"));
			// The result text is compared exactly as the game writes it.
			Assert.Equal("You win! Place 9 is yours.", Play.Text("UI Root/Result/Label"));

			Play.Click("UI Root/Result/Btn_Main");
			Play.Wait(0.2f);
			Play.Click(Battle + "AllBattle/Btn_Arena");
			Play.Wait(0.1f);
			// After the win, row 10 is the player's own, named "Player" with the opponent's power
			// of 100, and the label reports position 10 together with the wait before the next
			// challenge.
			AssertOwnRow(Battle + "Arena/LeaderBoard/Row_10/", "Player", "Label-Power", "100");
			Assert.Equal("Your position:\n10", Play.Text(Battle + "Arena/LeaderBoard/Label_PlayerInfo"));
			Assert.Equal("30 minutes left for next.", Play.Text(Battle + "Arena/Label_Time"));
			Play.NoErrors();
		}
	}
}
