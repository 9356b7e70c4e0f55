/*
 * Wraps GoogleMobileAdsPlugin behind static calls: Start initialises the plugin, creates the
 * interstitial and requests one ahead of any display, and the remove-ad choice persists as a
 * PlayerPrefs flag.
 */
using UnityEngine;
using System.Collections;

public class AdInOne : MonoBehaviour
{
  
  public static AdInOne instance;

  public UIButton UIButton_RemoveAD;

	void Awake ()
	{
		instance = this;
	}

	void Start ()
  {          
     GoogleMobileAdsPlugin.InitActivity();
     print("Admob Started");

     GoogleMobileAdsPlugin.CreateInterstitialView("YOUR_ADMOB_INTERSTITIAL_ID");
	 GoogleMobileAdsPlugin.RequestInterstitial();
	}
	
	
	public static void RequestInterstitial()
  {
     GoogleMobileAdsPlugin.RequestInterstitial();
	}
	
	public static void DisplayInterstitial()
	{
		GoogleMobileAdsPlugin.DisplayInterstitial();
	}
	
	/// <summary>
	/// Waits theTime seconds on theMB, then shows the interstitial.
	/// </summary>
	public static void DisplayInterstitialAfterTime(MonoBehaviour theMB,float theTime)
	{
		// The wait runs as a coroutine on theMB, so it stops if that object is disabled or
		// destroyed before theTime elapses.
		theMB.StartCoroutine(DisplayInterstitialAfter(theTime));
    }

	static IEnumerator DisplayInterstitialAfter(float theTime)
	{
		yield return new WaitForSeconds(theTime);
		DisplayInterstitial();
	}
	
	public static void SetBannerVisible(bool theB)
	{
		if(theB)
		{
      GoogleMobileAdsPlugin.ShowBannerView();
		}
		else
		{
      GoogleMobileAdsPlugin.HideBannerView();
		}
	}
	
	/// <summary>
	/// Saved, so the ads stay removed.
	/// </summary>
	public static void RemoveAD()
	{
		PlayerPrefs.SetInt("RemoveAd", 1);
	}
	
	public static bool IfRemoveAd()
	{
		// Any stored value other than 1 reads as ads kept.
		return 1 == PlayerPrefs.GetInt("RemoveAd", 0);
  }

}
