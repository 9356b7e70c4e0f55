// Stand-in for the mobile ads plug-in (an ad service that cannot be had here): it shows no ads, but
// keeps and prints the interstitial and banner state the game asks for.
using UnityEngine;

public static class GoogleMobileAdsPlugin
{
	public static bool Initialized;
	public static string InterstitialId;
	public static bool InterstitialLoaded;
	public static int InterstitialsShown;
	public static bool BannerVisible;

	public static void InitActivity()
	{
		Initialized = true;
	}

	public static void CreateInterstitialView(string theId)
	{
		InterstitialId = theId;
	}

	public static void RequestInterstitial()
	{
		InterstitialLoaded = true;
		Debug.Log("Ads: interstitial requested");
	}

	/// <summary>
	/// Shows the loaded interstitial, if one was requested.
	/// </summary>
	public static void DisplayInterstitial()
	{
		if (!InterstitialLoaded) return;
		InterstitialLoaded = false;
		InterstitialsShown++;
		Debug.Log("Ads: interstitial shown");
	}

	public static void ShowBannerView()
	{
		BannerVisible = true;
		Debug.Log("Ads: banner shown");
	}

	public static void HideBannerView()
	{
		BannerVisible = false;
		Debug.Log("Ads: banner hidden");
	}
}
