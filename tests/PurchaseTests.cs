// Purchases reach the platform's store through IAPInOne and come back paid or unpaid; ads show
// when asked.
using Host;
using UnityEngine;
using Xunit;

namespace Tests
{
	/// <summary>
	/// Each test starts its own game through Play.Begin or OpenGoldShop, and none of them uses a
	/// server.
	/// </summary>
	public class PurchaseTests
	{
		const string Offer = "UI Root/Offer";
		const string Shop = "UI Root/GoldShop";

		/// <summary>
		/// In a level with no gold, the in-game offer cannot be paid and opens the gold shop.
		/// </summary>
		static void OpenGoldShop()
		{
			Play.Begin();
			Play.Go("Stage_0");
			Play.Wait(1);
			// Spending exactly the current gold brings the balance to 0, so the offer cannot be
			// paid and sends the player to the gold shop.
			PlayerDataManager.MoneyManager.SpendGold(Play.Gold);
			Play.Click("UI Root/HUD/Btn_Offer");
			Play.Click(Offer + "/Btn_Buy");
			Assert.True(Play.Active(Shop + "/Btn_Gold_100"));
		}

		[Fact]
		public void HostStoreAnswersUnpaidAndNothingIsGranted()
		{
			OpenGoldShop();
			Play.Click(Shop + "/Btn_Gold_100");
			// With the default store answer, gold stays at 0 and the shop closes back to the
			// offer.
			Assert.Equal(0, Play.Gold);
			Assert.False(Play.Active(Shop));
			Assert.True(Play.Active(Offer));
			Play.Click(Offer + "/Btn_RemoveAd");
			Assert.False(AdInOne.IfRemoveAd());
			Play.NoErrors();
		}

		[Fact]
		public void PaidAnswerAddsGoldAndRemovingAdsHidesTheirButtons()
		{
			OpenGoldShop();
			// Swapping the handler before the click makes the store's answer a paid one, and the
			// unpaid answer no longer comes.
			WP8IAP_Unity.OnPurchase -= Billing.AnswerUnpaid;
			WP8IAP_Unity.OnPurchase += IAPInOne.OnPurchaseSucceed;
			Play.Click(Shop + "/Btn_Gold_100");
			Assert.Equal(100, Play.Gold);
			Assert.True(Play.Active(Offer + "/Btn_RemoveAd"));
			Play.Click(Offer + "/Btn_RemoveAd");
			Assert.True(AdInOne.IfRemoveAd());
			Assert.Equal(1, PlayerPrefs.GetInt("RemoveAd"));
			Play.Click(Offer + "/Btn_Later");
			Play.Click("UI Root/HUD/Btn_Offer");
			// When the offer is reopened after ads are removed, its remove-ad button is hidden.
			Assert.False(Play.Active(Offer + "/Btn_RemoveAd"));
			Play.NoErrors();
		}

		[Fact]
		public void DelayedInterstitialShowsAfterItsTime()
		{
			Play.Begin();
			AdInOne.RequestInterstitial();
			// The counter is captured first, so the checks count only this interstitial.
			int shown = GoogleMobileAdsPlugin.InterstitialsShown;
			AdInOne.DisplayInterstitialAfterTime(AdInOne.instance, 2);
			// At 1.9 s the 2 s delay has not passed and nothing has shown; 0.2 s later (2.1 s)
			// exactly one more has shown.
			Play.Wait(1.9f);
			Assert.Equal(shown, GoogleMobileAdsPlugin.InterstitialsShown);
			Play.Wait(0.2f);
			Assert.Equal(shown + 1, GoogleMobileAdsPlugin.InterstitialsShown);
			Play.NoErrors();
		}
	}
}
