using UnityEngine;

/// <summary>
/// Static hooks callable without an instance. HasPurchased reports false.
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
		
	}
	
	public static void OnPurchaseSucceed(string typeStr,int theIndex)
	{
		
	}
	
	public static void OnPurchaseFail(string typeStr,int theIndex)
	{
	}
}
