/*
 * Runs a six-slot random item shop whose stock is kept in PlayerPrefs. Each slot gets an item id,
 * a count from 1 to 3 and a sold-out flag. The slots are rerolled whenever the clock hour differs
 * from the saved LastUpdateHour. Otherwise the saved stock is read back. Slot keys count from 1,
 * so the index passed to the sold-out getter and setter is 1 to 6, not 0 to 5.
 */
using UnityEngine;
using System;

public class RandomShopSystemManager : MonoBehaviour 
{
		#region class ItemSellInfo
		public class ItemSellInfo
		{
				public int Id;
				public int SellCount;
				public bool IsSellOut;
		}
		#endregion
		
		public const int ShopItemCount = 6;
		
		/// <summary>
		/// Hour of the last reroll, from 0 to 23. It defaults to -1 when nothing is saved, so the
		/// first request always rerolls.
		/// </summary>
		public int LastUpdateHour 
		{ 
				get
				{
						return PlayerPrefs.GetInt ("RandomShopLastUpdateHour", -1);
				}
				set
				{
						PlayerPrefs.SetInt ("RandomShopLastUpdateHour", value);
				}
		}
		
		#region Save Functions
		
		/// <summary>
		/// Rerolls and saves all six slots but leaves LastUpdateHour as it is, so GetItemSellInfos
		/// may still reroll within the same hour.
		/// </summary>
		public void RefreshItem()
		{
				ItemSellInfo[] tempItemSellInfo = new ItemSellInfo[ShopItemCount];
				
				for (int i = 0; i < ShopItemCount; i++) {
						tempItemSellInfo [i] = new ItemSellInfo ();
					// Range with int bounds excludes its maximum, so ids run from 1001 to 1000
					// plus PartStuffArray.Length minus one.
					tempItemSellInfo[i].Id = 1000 + UnityEngine.Random.Range(1, Game_Common.DataManager.PartStuffArray.Length);
						tempItemSellInfo [i].SellCount = UnityEngine.Random.Range(1,4);
						tempItemSellInfo[i].IsSellOut = false;
						
						// Slot i is saved under the number i + 1, so slot 0 becomes
						// "RandomShop_Item_1_ID" and its matching keys.
						PlayerPrefs.SetInt("RandomShop_Item_"+(i + 1).ToString()+"_ID",tempItemSellInfo[i].Id);
						PlayerPrefs.SetInt("RandomShop_Item_"+(i + 1).ToString()+"_SellCount",tempItemSellInfo[i].SellCount);
						PlayerPrefs.SetString("RandomShop_Item_"+(i + 1).ToString()+"_SellOut",tempItemSellInfo[i].IsSellOut.ToString ());
				}
		}		
		
		public ItemSellInfo[] GetItemSellInfos()
		{
				ItemSellInfo[] tempItemSellInfo = new ItemSellInfo[ShopItemCount];
				// When a reroll is due, the new stock is returned and saved. Otherwise each slot
				// is loaded, falling back to id 1001, count 1 and not sold out.
				if (IsNeedUpdate ()) {
						for(int i = 0; i < ShopItemCount; i++)
						{
								tempItemSellInfo[i] = new ItemSellInfo();
						tempItemSellInfo[i].Id = 1000 + UnityEngine.Random.Range(1, Game_Common.DataManager.PartStuffArray.Length);
								tempItemSellInfo[i].SellCount = UnityEngine.Random.Range(1,4);
								tempItemSellInfo[i].IsSellOut = false;

								PlayerPrefs.SetInt("RandomShop_Item_"+(i + 1).ToString()+"_ID",tempItemSellInfo[i].Id);
								PlayerPrefs.SetInt("RandomShop_Item_"+(i + 1).ToString()+"_SellCount",tempItemSellInfo[i].SellCount);
								PlayerPrefs.SetString("RandomShop_Item_"+(i + 1).ToString()+"_SellOut",tempItemSellInfo[i].IsSellOut.ToString ());
								
								// Saving the current hour here stops further rerolls until the
								// hour changes.
								LastUpdateHour = DateTime.Now.Hour;
						}
				}else{
						for(int i = 0; i < ShopItemCount; i++)
						{
								int tempId = 1001;
								int tempSellCount = 1;
								tempItemSellInfo[i] = new ItemSellInfo();
								tempItemSellInfo[i].Id = PlayerPrefs.GetInt("RandomShop_Item_"+(i + 1).ToString()+"_ID",tempId);
								tempItemSellInfo[i].SellCount = PlayerPrefs.GetInt("RandomShop_Item_"+(i + 1).ToString()+"_SellCount",tempSellCount);
								tempItemSellInfo[i].IsSellOut = bool.Parse(PlayerPrefs.GetString("RandomShop_Item_"+(i + 1).ToString()+"_SellOut", "False"));
						}
				}
				
				return tempItemSellInfo;
		}
		
		/// <summary>
		/// Only the hour is compared, so 14:00 today and 14:59 tomorrow count as the same hour and
		/// no reroll happens.
		/// </summary>
		private bool IsNeedUpdate()
		{
				int tempCurrentHour = DateTime.Now.Hour;
				
				int tempLastUpdateHour = LastUpdateHour;
				if (tempCurrentHour != tempLastUpdateHour) {
						return true;
				}
				
				return false;
		}
		
		/// <summary>
		/// theItemIndex is the slot number from 1 to 6 used in the keys, and an unsaved slot reads
		/// as not sold out.
		/// </summary>
		public bool GetIsRandomShopItemSellOut(int theItemIndex)
		{
				return bool.Parse (PlayerPrefs.GetString("RandomShop_Item_"+theItemIndex.ToString()+"_SellOut", "False"));
		}
		
		public void MarkIsRandomShopItemSellOut(int theItemIndex)
		{
				PlayerPrefs.SetString("RandomShop_Item_"+theItemIndex.ToString()+"_SellOut", "True");
		}
		#endregion
}
