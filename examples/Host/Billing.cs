// Stand-in for the platform's store (billing), which cannot be had here: it answers every purchase
// request as unpaid.
using UnityEngine;

namespace Host
{
	public static class Billing
	{
		public static void AnswerUnpaid(string theType, int theIndex)
		{
			Debug.Log("Store: " + theType + " " + theIndex + " not paid");
			IAPInOne.OnPurchaseFail(theType, theIndex);
		}
	}
}
