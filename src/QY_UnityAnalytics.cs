/*
 * Sends Unity Analytics custom events. Start starts the SDK before logging the client version, and
 * the two static methods log interstitial asks and shows without data.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Cloud.Analytics;

public class QY_UnityAnalytics : MonoBehaviour {
	public int ClientVersionCode;

	public static string EN_ClientVersion = "ClientVersion";
	public static string EN_AdmobInterstitialAdsShow = "AdmobInterstitialAdsShow";
	public static string EN_AdmobInterstitialAdsAsk = "AdmobInterstitialAdsAsk";

	// Use this for initialization
	void Start () {

		UnityAnalytics.StartSDK("YOUR_UNITY_ANALYTICS_PROJECT_ID");
		ClientVersion();
	}
	
	public void ClientVersion(){
		string name = EN_ClientVersion;
		Dictionary<string, object> eventData = new Dictionary<string, object>();
		// With ClientVersionCode 12, the event carries VersionCode "Ver_12".
		eventData.Add("VersionCode", "Ver_"+ClientVersionCode);
		UnityAnalytics.CustomEvent(name,eventData);
	}
	public static void AdmobInterstitialAdsShow(){
		UnityAnalytics.CustomEvent(EN_AdmobInterstitialAdsShow,null);

	}
	public static void AdmobInterstitialAdsAsk(){
		UnityAnalytics.CustomEvent(EN_AdmobInterstitialAdsAsk,null);

	}
}
