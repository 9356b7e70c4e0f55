// The Start screen's buttons and panels, and the Loading scene between scenes.
using UnityEngine;
using Xunit;

namespace Tests
{
	/// <summary>
	/// Every test begins a fresh game with no server URL, so the leaderboard shown is the local
	/// one.
	/// </summary>
	public class StartScreenTests
	{
		const string Start = "UI Root/StartGUI/";

		/// <summary>
		/// Each row gives a button, the scene it must reach, and the banner visibility expected
		/// while Loading runs; only the survivor button expects the banner.
		/// </summary>
		[Theory]
		[InlineData("Btn_Start", "Tabs_Level", false)]
		[InlineData("Btn_MainMenu", "MainScene", false)]
		[InlineData("Btn_Survivor", "Stage_Survivor", true)]
		public void StartButtonsGoThroughLoadingWithTheBannerFlag(string theButton, string theScene, bool theBanner)
		{
			Play.Begin();
			// The banner starts opposite to the expected value, so the later assertion proves the
			// Loading scene set it.
			GoogleMobileAdsPlugin.BannerVisible = !theBanner;
			Play.Click(Start + theButton);
			// The click lands in Loading at once, not in the target scene.
			Assert.Equal("Loading", Application.loadedLevelName);
			// 0.02 s is enough for Loading to set the banner but not to finish; the next 0.1 s
			// reaches the target scene.
			Play.Wait(0.02f);
			Assert.Equal(theBanner, GoogleMobileAdsPlugin.BannerVisible);
			Play.Wait(0.1f);
			Assert.Equal(theScene, Application.loadedLevelName);
			Assert.True(Game_Common.instance != null);
			Play.NoErrors();
		}

		[Fact]
		public void LeaderBoardOpensWithTheLocalBoardAndCloses()
		{
			Play.Begin();
			// Saving "Ann" as the player's name and submitting her score makes row 1 the player's
			// own row, shown yellow, while row 2 stays white.
			PlayerEquipManager.SavePlayerName("Ann");
			FakeLeaderBoard.instance.SubmitScore("Ann", 100000);
			Play.Click(Start + "Btn_LeaderBoard");
			// The data panel shows without any wait, with the loading indicator hidden.
			Assert.True(Play.Active(Start + "LeaderBoard/Data"));
			Assert.False(Play.Active(Start + "LeaderBoard/Loading"));
			Assert.Equal("Ann", Play.Text(Start + "LeaderBoard/Data/Row_1/Label-PlayerName"));
			Assert.Equal("100000", Play.Text(Start + "LeaderBoard/Data/Row_1/Label-Score"));
			Assert.Equal(Color.yellow, Play.Find(Start + "LeaderBoard/Data/Row_1/Label-Score").GetComponent<UILabel>().color);
			Assert.Equal(Color.white, Play.Find(Start + "LeaderBoard/Data/Row_2/Label-Score").GetComponent<UILabel>().color);
			Play.Click(Start + "LeaderBoard/Btn_Close");
			Assert.False(Play.Active(Start + "LeaderBoard"));
			Play.NoErrors();
		}

		[Fact]
		public void RemoveAdIsAnsweredUnpaidAndReviewLaterHidesThePrompt()
		{
			Play.Begin();
			// The remove-ad purchase is answered unpaid, so the flag stays false and the review
			// prompt is shown.
			Play.Click(Start + "Btn_RemoveAD");
			Assert.False(AdInOne.IfRemoveAd());
			Assert.True(Play.Active("UI Root/Review/ReviewPrompt"));
			Play.Click("UI Root/Review/ReviewPrompt/Btn_Later");
			Assert.False(Play.Active("UI Root/Review/ReviewPrompt"));
			Play.NoErrors();
		}

		[Fact]
		public void DebugPanelTogglesClearsTheLocalBoardAndThePurchaseFlag()
		{
			Play.Begin();
			// A score is submitted first, so clearing the board has something to reset.
			FakeLeaderBoard.instance.SubmitScore("Ann", 900);
			Play.Click("UI Root/Debug/Btn_Debug");
			Assert.True(Play.Active("UI Root/Debug/DebugPanel"));
			Play.Click("UI Root/Debug/DebugPanel/Btn_ClearLeaderBoard");
			Assert.Equal(0, PlayerPrefs.GetInt("LocalPlayerPreviousScroe"));
			Assert.Equal(0, PlayerPrefs.GetInt("HasInitedFakeLeaderBoard"));
			PlayerPrefs.SetInt("HasPurchased", 1);
			Play.Click("UI Root/Debug/DebugPanel/Btn_GetSubmitAdmit");
			Assert.False(IAPInOne.HasPurchased());
			Play.Click("UI Root/Debug/DebugPanel/Btn_ClearSubmitAdmit");
			// GetInt here defaults to 1, so reading 0 proves the key was written as 0 rather than
			// simply missing.
			Assert.Equal(0, PlayerPrefs.GetInt("HasPurchased", 1));
			// A second click on the debug button hides the panel again.
			Play.Click("UI Root/Debug/Btn_Debug");
			Assert.False(Play.Active("UI Root/Debug/DebugPanel"));
			Play.NoErrors();
		}

		[Fact]
		public void BackKeyReturnsFromTheGameToTheMenuAndFromTheMenuToStart()
		{
			Play.Begin();
			Play.Go("Stage_Survivor");
			// Escape in a stage returns to MainScene, and a second Escape goes back to Start; each
			// load is given 0.1 s to pass through Loading.
			Play.Run("key Escape");
			Play.Wait(0.1f);
			Assert.Equal("MainScene", Application.loadedLevelName);
			Play.Run("key Escape");
			Play.Wait(0.1f);
			Assert.Equal("Start", Application.loadedLevelName);
			Play.NoErrors();
		}
	}
}
