/*
 * Wraps one item-combine table row and answers inventory questions about it: which item is
 * consumed, which item results, how many are needed and how many the player holds. GetItemCount,
 * GetNextItemCount and GetCountCanCombine read the gem bag when IsGem is true and the main bag
 * otherwise, while GemCheckCost always reads the gem bag. The required quantity is not read from
 * this row but from the row keyed by the result item's id, so every cost-related method depends on
 * that second lookup. GemCheckCost and GetCountCanCombine combine these reads with shop prices and
 * UI prompts.
 */
using System;
using UnityEngine;

public class ItemCombineData
{
    /// <summary>
    /// The single row every getter reads; set in the constructor and never replaced.
    /// </summary>
    private WDBSheetLine m_RightLine;

    public ItemCombineData(WDBSheetLine line)
    {
        m_RightLine = line;
    }

    public WDBSheetLine RightLine 
    {
        get
        {
         return m_RightLine;
        }
    }

    //宝石处理
    public bool IsGem 
    {
        get
        {
            // A row counts as a gem only when its UpDesc text is null or empty; any non-empty text
            // makes it a normal item.
            bool ret = false;
            string preDesc = GetPreDesc();
            if(string.IsNullOrEmpty(preDesc))
            {
                ret = true;
            }
            return ret;
        }
    }

    //当前描述
    public string GetPreDesc()
    {
        return m_RightLine.GetData<string>(CItemCombineTableField.UpDesc);
    }
    //下一个描述
    public string GetNextDesc()
    {
        return m_RightLine.GetData<string>(CItemCombineTableField.DownDesc);
    }
    //当前物品ID
    public int GetItemId()
    {
        return m_RightLine.GetData<int>(CItemCombineTableField.ID);
    }
    //合成后物品ID
    public int GetNextId()
    {
        return m_RightLine.GetData<int>(CItemCombineTableField.DownItemId);
    }

    //合成类型
    public int GetType()
    {
        return m_RightLine.GetData<int>(CItemCombineTableField.Type);
    }

    //合成需要消耗的钱和类型
    public MoneyTypeAndCount GetCostMoneyAndCount()
    {
        MoneyCostType type = (MoneyCostType)m_RightLine.GetData<int>(CItemCombineTableField.MoneyType);
        int money = m_RightLine.GetData<int>(CItemCombineTableField.MoneyNum);
        return new MoneyTypeAndCount(type, money);
    }

    /// <summary>
    /// Pairs this row's own ID, the item consumed, with the amount from GetNextCost, which comes
    /// from the result item's row rather than this one.
    /// </summary>
    public ItemIdAndCount GetCostItemList()
    {
        int item_id = m_RightLine.GetData<int>(CItemCombineTableField.ID);
        int count = GetNextCost();
        return new ItemIdAndCount(item_id, count);
    }
	
	//合成所需物品数量
	public int GetItemCount()
    {
		   // The main bag is the default; IsGem swaps in the gem bag, so the same item id is
		   // counted in different containers depending on the row.
		   CContainer item_bag = Client.Inventory.GetMainBag();

  	     if (IsGem)
  	     {
    		   item_bag = Client.Inventory.GetGemBag();
  	     }
    
        int item_count = item_bag.GetItemCountByItemId(GetItemId());
        return item_count;
    }
	
	//合成后物品数量
	public int GetNextItemCount()
    {
		   CContainer item_bag = Client.Inventory.GetMainBag();

  	     if (IsGem)
  	     {
    		   item_bag = Client.Inventory.GetGemBag();
  	     }
    
        // Counts the result item, not the source item; GetCountCanCombineStr displays this number.
        int item_count = item_bag.GetItemCountByItemId(GetNextId());
        return item_count;
    }

    //合成所需物品数量字符串
    public string GetItemCountStr()
    {
        int item_count = GetItemCount();	
		    int cost_count = GetNextCost();
		    // For example, 3 held and 5 needed gives "( 3/5 )" in red; holding 5 or more makes it
		    // green.
		    string usableCount = "( " + item_count + "/" + cost_count + " )";
        if (item_count >= cost_count)
        {
            return ColorOperation.MakeGreenColor(usableCount);
        }
        else
        {
            return ColorOperation.MakeRedColor(usableCount);
        }
    }
	
	// 合成所需物品数量
	public int GetNextCost()
    {
		   // Reads the Num field of the ItemCombine table using the result id as the row key, so
		   // the result item needs its own row for the intended count to come back.
		   int ItemNextId = GetNextId();
		   return CDataMgr.ItemCombine.GetData<int>(ItemNextId, CItemCombineTableField.Num);
	}

    public void GemCheckCost()
    {
        ItemIdAndCount item_cost = GetCostItemList();
        CContainer item_bag = Client.Inventory.GetGemBag();
        int item_count = item_bag.GetItemCountByItemId(item_cost.ItemId);
        int cost_count = item_cost.ItemCount;
        // With enough gems already in the gem bag, the merge is requested with final argument 0
        // and nothing else happens.
        if (cost_count <= item_count)
        {
            CClientSendMessage.SendGemMerge(this.GetNextId(), 1, 0);
            return;
        };
        // Gem Type values 6 and 7 stop here with prompt 1104 instead of offering to buy the
        // missing gems.
        int mapLevelLimit = CDataMgr.Gem.GetData<int>(item_cost.ItemId, CGemTableField.Type);
        if (mapLevelLimit == 6 || mapLevelLimit == 7)
        {
            Client.DoTishiCentreSimple(1104, 1);
            return;
        }

        int count = cost_count - item_count;
        // The price is the gem's shop Expend times the shortfall. For example, Expend 20 with 5
        // needed and 3 held gives 2 × 20 = 40.
        int expend = CDataMgr.Shop.GetData<int>(item_cost.ItemId, WDB_ShopField.Expend) * count;
        string text = string.Format(CDataMgr.GetText(45002), new CItem(item_cost.ItemId, 0).GetColorName(), count);

        // The merge with final argument 1 is sent only from the callback, after the diamond check
        // accepts the cost.
        ClientOperator.CheckBlueAndRedDiamond(expend, text, delegate()
        {
            CClientSendMessage.SendGemMerge(GetNextId(), 1, 1);
        }, true);
    }

    //返回可以合成的次数 showQuickBuy 是否显示了快捷购买
    public int GetCountCanCombine(bool showQuickBuy = false)
    {
        ItemIdAndCount item_cost = GetCostItemList();
        CContainer item_bag = Client.Inventory.GetMainBag();
        if (IsGem)
        {
            item_bag = Client.Inventory.GetGemBag();
        }
        int item_count = item_bag.GetItemCountByItemId(item_cost.ItemId);
        int cost_count = item_cost.ItemCount;
        // Prompts appear only when the caller asks for them and too few items are held. Non-gem
        // rows also open quick-buy and return 0, while gem rows fall through to the division.
        if (cost_count > item_count && showQuickBuy)
        {
            CItem item = new CItem(item_cost.ItemId, 0);
            Client.DoTishiCentre(0, item.GetColorName() + CDataMgr.GetText(40310), 0);
            if (!IsGem)
            {
                //转化商城物品跳转商城功能
                ClientOperator.DoItemQuickBuyUI(item_cost.ItemId);
                return 0;
            }
        }

        // Integer division floors the result: 7 held with 3 needed gives 2, and fewer than needed
        // gives 0.
        return item_count / cost_count;
    }

    public string GetCountCanCombineStr()
    {
        // Shows how many of the result item are held, for example "( 4 )", not how many combines
        // are possible.
        int count = GetNextItemCount();
        string usableCount = "( " + count + " )";
        return usableCount;
    }
}
