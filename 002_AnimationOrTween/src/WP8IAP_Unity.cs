using System;
using UnityEngine;

public class WP8IAP_Unity : MonoBehaviour
{
	private static WP8IAP_Unity instance;

	/// <summary>
	/// The string and int match the purchase hook parameters in IAPInOne.
	/// </summary>
	public static event Action<string,int> OnPurchase;
}
