/*
 * Registers the Awake-time instance in the static instance field so other code can reach this
 * component.
 */
using UnityEngine;

public class ReviewInOne : MonoBehaviour 
{
		public static int GameRunNum = 0;
		public static ReviewInOne instance;
	
		public GameObject UIReviewGO;
		private static bool bNumAdded = false;
		
		public UIButton UIButton_ReviewFreeGold;
		public int ReveiwAwardGold;
	
		
		void Awake()
		{
		    instance = this;
		}
}
