using System;
using UnityEngine;

public class WP8IAP_Unity : MonoBehaviour
{
	private static WP8IAP_Unity instance;

	/// <summary>
	/// The string and int match the purchase hook parameters in IAPInOne.
	/// </summary>
	public static event Action<string,int> OnPurchase;

	/// <summary>
	/// Hands a purchase request to the platform's store, if it listens.
	/// </summary>
	public static void Purchase(string theType, int theIndex)
	{
		if (null != OnPurchase)
			OnPurchase(theType, theIndex);
	}
}
