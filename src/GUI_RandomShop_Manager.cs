/*
 * Fills a random shop of four windows on Start: GetItemSellInfos rolls an item id and a count for
 * each, then InitUnitWindow writes the name, currency sprite, image and price into the matching
 * window object. Window numbers run 1 to 4 and index every array as number minus one, so
 * UIUnitWindowGOArray needs at least four entries.
 */
using UnityEngine;
using DataType;

public class GUI_RandomShop_Manager : MonoBehaviour 
{
	public GameObject[] UIUnitWindowGOArray;	// objects defined in project
	
	private const int shopItemCount = 4;
	
	private ItemSellInfo[] itemSellInfoArray;
	
	/// <summary>
	/// Currency for each window: 0 shows cash and 1 gold, so windows 1 and 2 sell for cash and
	/// windows 3 and 4 sell for gold.
	/// </summary>
	private int[] cashOrGoldIndexArray = new int[shopItemCount] { 0, 0, 1, 1 };
	
	public class ItemSellInfo
	{
		public int Id;
		public int SellCount;
	}
	
    void Start()
	{
		Init();
	}

    private void Init()
	{
		GetItemSellInfos();
		for (int i = 1; i <= GUI_RandomShop_Manager.shopItemCount; i++) {
			InitUnitWindow(i, itemSellInfoArray[i - 1].Id, itemSellInfoArray[i - 1].SellCount);
		}
	}
	
	/// <summary>
	/// Builds shopItemCount random offers. Each id is a part stuff's, in 1001..1028, and each count in
	/// 1..3, because Random.Range excludes its int upper bound.
	/// </summary>
	private void GetItemSellInfos()
	{
		itemSellInfoArray = new ItemSellInfo[GUI_RandomShop_Manager.shopItemCount];
	
		for (int i = 0; i < GUI_RandomShop_Manager.shopItemCount; i++) {
			
			ItemSellInfo itemSell = new ItemSellInfo();
			int id = 1000 + Random.Range(1, 29);
			int sellCount = Random.Range(1, 4);
			
			itemSell.Id = id;
			itemSell.SellCount = sellCount;
			
			itemSellInfoArray[i] = itemSell;
		}
	}
	
	private void InitUnitWindow(int theUnitIndex, int theGoodId, int theSellCount)
	{
		// The id splits into a type and a slot: 1017 gives type value 0 and slot 17, which reads
		// PartStuffArray[16]. Ids of any other type leave the window as it is.
		int iIndex = theGoodId % 1000;
		DataManager.EItemType type = (DataManager.EItemType)(theGoodId / 1000 - 1);
		
		// part stuff
		if (type == DataManager.EItemType.PartStuff) {
			UIUnitWindowGOArray[theUnitIndex - 1].transform.FindChild("Label_Name").gameObject
				.GetComponent<UILabel>().text = Game_Common.DataManager.PartStuffArray[iIndex - 1].Name + " x " + theSellCount.ToString();
			
			int cost = 0;
			if (this.cashOrGoldIndexArray[theUnitIndex - 1] == 0) {
				UIUnitWindowGOArray[theUnitIndex - 1].transform.FindChild("Sprite_MoneyType").gameObject
					.GetComponent<UISprite>().spriteName = "Cash";
				
				// The price is unit price times count, so a unit price of 50 and a count of 3
				// shows 150.
				cost = Game_Common.DataManager.GameItemDict[theGoodId].CashPrice * theSellCount;
			}
			else {
				UIUnitWindowGOArray[theUnitIndex - 1].transform.FindChild("Sprite_MoneyType").gameObject
					.GetComponent<UISprite>().spriteName = "glod";
				cost = Game_Common.DataManager.GameItemDict[theGoodId].GoldPrice * theSellCount;
			}
			
			UIUnitWindowGOArray[theUnitIndex - 1].transform.FindChild("Sprite_Image").gameObject
				.GetComponent<UISprite>().spriteName = Game_Common.DataManager.PartStuffArray[iIndex - 1].ArtResource;
			UIUnitWindowGOArray[theUnitIndex - 1].transform.FindChild("Label_Price").gameObject
				.GetComponent<UILabel>().text = cost.ToString();
			
		}
	}
}
