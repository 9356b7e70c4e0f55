/*
 * Drives the shop tab: six fixed unit windows show the random shop's current goods, plus heal and
 * bomb buttons. Each enable and each refresh click re-reads the sell-info array from the random
 * shop manager and redraws every window. A window click takes its one-based index from its
 * parameter and reads the price back from that window's label. It then buys with cash or gold as
 * the slot's currency entry says, and on success marks the slot sold out and shows its sold-out
 * label. The heal and bomb buttons buy the amount stored in their parameter and update the owned
 * counts.
 */
using System;
using UnityEngine;

//Tab - Shop
public class UIGO_TabShop_Manager : MonoBehaviour 
{
    /// <summary>
    /// Currency per zero-based slot: the first three slots cost cash, the last three gold, so its
    /// length must cover shopItemCount.
    /// </summary>
    private int[] cashOrGoldIndexArray = new int[]{ 0, 0, 0, 1, 1, 1 }; //Cash(0), Gold(1)
    /// <summary>
    /// SetPanel draws exactly this many windows and reads itemSellInfoArray at 0 to 5, so the
    /// manager must return at least six infos and UIUnitWindowGOArray needs at least six entries.
    /// </summary>
    private const int shopItemCount = 6;
    
    public GameObject[] UIUnitWindowGOArray;

    /// <summary>
    /// Entry k-1 describes window k. It is refilled on enable and on refresh, and must be filled
    /// before SetPanel runs.
    /// </summary>
    private RandomShopSystemManager.ItemSellInfo[] itemSellInfoArray;
    
    //Part1
    public UIButton UIBtn_Refresh;
    //Part2
    public UIButton UIBtn_BuyHeal;
    public UIButton UIBtn_BuyBomb;
    public UILabel UILabel_HealNum;
    public UILabel UILabel_BombNum;
    
    void OnEnable()
    {
        UIGO_MainGUIManager.instance.SetTitle("Shop");
        UIGO_MainGUIManager.instance.SetCurrentHierarchyUI( gameObject );
        
        GetItemSellInfos();
        SetPanel();
    }

	// Use this for initialization
	void Start () 
    {
		Init();
	}
	
    private void Init()
    {
        UIEventListener.Get( UIBtn_Refresh.gameObject ).onClick = this.RefreshBtnOnClick;
        UIEventListener.Get( UIBtn_BuyHeal.gameObject ).onClick = this.BuyHealBtnOnClick;
        UIEventListener.Get( UIBtn_BuyBomb.gameObject ).onClick = this.BuyBombBtnOnClick;
        for(int i = 0; i < UIUnitWindowGOArray.Length; i++ )
        {
            UIEventListener.Get( UIUnitWindowGOArray[i] ).onClick = this.UnitWindowBtnOnClick;
        }
    }
    
    //Event Handle Method
    private void RefreshBtnOnClick( GameObject theGO )
    {
        // The order matters: refresh the manager's items, re-read the infos, then redraw.
        // Redrawing without re-reading would show the previous goods.
        Game_Common.RandomShopSystemManager.RefreshItem();
        GetItemSellInfos();
        SetPanel();
    }
    
    private void BuyHealBtnOnClick( GameObject theGO )
    {
        // The amount bought is the button's own parameter, the same value SetUsingItem displays as
        // the amount.
        int theNum = int.Parse( theGO.GetComponent<UIGO_Param>().ParamArray[0] );
        StoreManager.instance.GoldBuyHeal( theNum );
        SetHealNum();
    }
    
    private void BuyBombBtnOnClick( GameObject theGO )
    {
        int theNum = int.Parse( theGO.GetComponent<UIGO_Param>().ParamArray[0] );
        StoreManager.instance.GoldBuyBomb( theNum );
        SetBombNum();
    }
    
    private void UnitWindowBtnOnClick( GameObject theGO )
    {
        int theIndex = int.Parse( theGO.GetComponent<UIGO_Param>().ParamArray[0] );
        
        // The sold-out flag is keyed by the one-based window index, the same key SetUnitWindow
        // uses. Clicks on sold-out slots do nothing.
        if( Game_Common.RandomShopSystemManager.GetIsRandomShopItemSellOut( theIndex ) ) return;
        
        int thePrice = 0;
        // The charge is parsed from the label SetUnitWindow wrote (unit price times sell count),
        // so the label must hold a plain integer.
        thePrice = int.Parse( UIUnitWindowGOArray[ theIndex - 1 ].transform.FindChild("Label_Price").gameObject.GetComponent<UILabel>().text );
        
        // theIndex - 1 gives the zero-based slot; for example, window 4 is slot 3, whose entry 1
        // selects gold.
        if( cashOrGoldIndexArray[ theIndex - 1 ] == 0 )
        {
            // Only a successful spend marks the slot sold out; if the spend fails, nothing changes
            // and the window stays buyable.
            if( CashBuyItem( itemSellInfoArray[ theIndex - 1 ].Id, thePrice, itemSellInfoArray[ theIndex - 1 ].SellCount ) )
            {
                Game_Common.RandomShopSystemManager.MarkIsRandomShopItemSellOut( theIndex );
                UIUnitWindowGOArray[ theIndex - 1 ].transform.FindChild("Label_SellOut").gameObject.SetActive(true);
            }
        }
        else
        {
            if( GoldBuyItem( itemSellInfoArray[ theIndex - 1 ].Id, thePrice, itemSellInfoArray[ theIndex - 1 ].SellCount ) )
            {
                Game_Common.RandomShopSystemManager.MarkIsRandomShopItemSellOut( theIndex );
                UIUnitWindowGOArray[ theIndex - 1 ].transform.FindChild("Label_SellOut").gameObject.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Spends first and grants the goods only if the spend succeeded. It grants theNum, which
    /// callers pass as the slot's SellCount, not one item.
    /// </summary>
    private bool CashBuyItem( int theItemId, int thePrice, int theNum )
    {
        if( PlayerDataManager.MoneyManager.SpendCash( thePrice ) )
        {
            Game_Common.PlayerDataManager.AddGameItemNum( theItemId, theNum );
            return true;
        }
        return false;
    }

    /// <summary>
    /// Gold counterpart of CashBuyItem, with the same spend-then-grant order and the same result.
    /// </summary>
    private bool GoldBuyItem( int theItemId, int thePrice, int theNum )
    {
        if( PlayerDataManager.MoneyManager.SpendGold( thePrice ) )
        {
            Game_Common.PlayerDataManager.AddGameItemNum( theItemId, theNum );
            return true;
        }
        return false;
    }

    private void GetItemSellInfos()
    {
        itemSellInfoArray = Game_Common.RandomShopSystemManager.GetItemSellInfos();
    }

    /// <summary>
    /// Windows are numbered 1 to shopItemCount to match the one-based indexes used for sold-out
    /// flags and click parameters.
    /// </summary>
    private void SetPanel()
    {
        for( int i = 1; i <= shopItemCount; i++ )
        {
            SetUnitWindow( i, itemSellInfoArray[i-1].Id, itemSellInfoArray[i-1].SellCount );
        }
        
        SetBombNum();
        SetHealNum();
        SetUsingItem();
    }
    
    private void SetBombNum()
    {
        UILabel_BombNum.text = StoreManager.instance.BombOwnedNum.ToString();
    }

    private void SetHealNum()
    {
        UILabel_HealNum.text = StoreManager.instance.HealOwnedNum.ToString();
    }
    
    private void SetUsingItem()
    {
        // The amounts come from each button's parameter; for example, "5" with a BombGoldPrice of
        // 100 shows "5" and "500".
        int BombNum = int.Parse( UIBtn_BuyBomb.GetComponent<UIGO_Param>().ParamArray[0] );
        int HealNum = int.Parse( UIBtn_BuyHeal.GetComponent<UIGO_Param>().ParamArray[0] );
        
        UIBtn_BuyBomb.transform.Find("Label_Num").GetComponent<UILabel>().text = BombNum.ToString(); 
        UIBtn_BuyBomb.transform.Find("Label_Price").GetComponent<UILabel>().text = "" + BombNum * StoreManager.instance.BombGoldPrice;
        
        UIBtn_BuyHeal.transform.Find("Label_Num").GetComponent<UILabel>().text = HealNum.ToString();
        UIBtn_BuyHeal.transform.Find("Label_Price").GetComponent<UILabel>().text = "" + HealNum * StoreManager.instance.HealGoldPrice;
    }
    
    private void SetUnitWindow( int theUnitIndex,  int theGoodId, int theSellCount )
    {
        int theIndex = 0;
        DataManager.EItemType theItemType;
        
        // A good id packs a type and a one-based index: id 2005 gives index 5 (PartStuffArray[4])
        // and type value 2005/1000 - 1 = 1.
        theIndex = theGoodId % 1000;
        theItemType = (DataManager.EItemType)( theGoodId / 1000 - 1 );
        
        // Only PartStuff is handled, so a window holding any other type keeps whatever it last
        // showed.
        switch( theItemType )
        {
            case DataManager.EItemType.PartStuff:
                UIUnitWindowGOArray[ theUnitIndex - 1 ].transform.FindChild("Label_Name").gameObject.GetComponent<UILabel>().text = Game_Common.DataManager.PartStuffArray[ theIndex - 1 ].Name + " x " + theSellCount.ToString();
                // The sold-out label is restored from the manager on every redraw, so it survives
                // leaving and re-entering the tab.
                UIUnitWindowGOArray[ theUnitIndex - 1 ].transform.FindChild("Label_SellOut").gameObject.SetActive( Game_Common.RandomShopSystemManager.GetIsRandomShopItemSellOut( theUnitIndex ) ); 
                
                int thePrice = 0;
                if( cashOrGoldIndexArray[ theUnitIndex - 1 ] == 0 )
                {
                    UIUnitWindowGOArray[ theUnitIndex - 1 ].transform.FindChild("Sprite_MoneyType").gameObject.GetComponent<UISprite>().spriteName = "Cash";
                    // The total shown is the unit price times the count; for example, CashPrice 30
                    // with SellCount 4 shows 120, which the click handler later charges.
                    thePrice = Game_Common.DataManager.GameItemDict[ theGoodId ].CashPrice * theSellCount;
                }
                else
                {
                    UIUnitWindowGOArray[ theUnitIndex - 1 ].transform.FindChild("Sprite_MoneyType").gameObject.GetComponent<UISprite>().spriteName = "glod";
                    thePrice = Game_Common.DataManager.GameItemDict[ theGoodId ].GoldPrice * theSellCount;
                }
                
                UIUnitWindowGOArray[ theUnitIndex - 1 ].transform.FindChild("Sprite_Image").gameObject.GetComponent<UISprite>().spriteName = Game_Common.DataManager.PartStuffArray[ theIndex - 1 ].ArtResource;
                
                UIUnitWindowGOArray[ theUnitIndex - 1 ].transform.FindChild("Label_Price").gameObject.GetComponent<UILabel>().text = thePrice.ToString();
                break; 
        }
    }
}
