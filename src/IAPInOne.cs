using UnityEngine;

/// <summary>
/// Static hooks callable without an instance. HasPurchased reports false. A purchase goes to the
/// platform's store, which answers with OnPurchaseSucceed or OnPurchaseFail.
/// </summary>
public class IAPInOne : MonoBehaviour {

	public static bool HasPurchased()
	{
			return false;
	}
	
	public static void MarkPurchased()
	{
		
	}
	
	public static void Init()
	{
	
	}
	
	public static void PurchaseProduct(string typeStr,int theIndex)
	{
		WP8IAP_Unity.Purchase(typeStr, theIndex);
	}
	
	/// <summary>
	/// "Gold" adds theIndex gold; "RemoveAd" removes the ads.
	/// </summary>
	public static void OnPurchaseSucceed(string typeStr,int theIndex)
	{
		if (typeStr == "Gold")
			PlayerDataManager.MoneyManager.AddGold(theIndex);
		else if (typeStr == "RemoveAd")
			AdInOne.RemoveAD();
	}
	
	public static void OnPurchaseFail(string typeStr,int theIndex)
	{
		print("Purchase failed: " + typeStr + " " + theIndex);
	}
}
