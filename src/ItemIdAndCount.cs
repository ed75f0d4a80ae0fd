/*
 * Holds an item id with a count and checks counts against the main bag. Every check overload ends
 * up in CheckItemIsEnough(int, int), which shows a centre message with the item name when the bag
 * holds too few. The list forms stop at the first shortage, so one message appears at most.
 */
using System.Collections.Generic;

/// <summary>
/// 装备重铸道具模型
/// </summary>
public struct ItemIdAndCount
{
    public int ItemId;
    public int ItemCount;

    public ItemIdAndCount(int id, int count)
    {
        this.ItemId = id;
        this.ItemCount = count;
    }

    public static bool CheckItemIsEnough(ItemIdAndCount item)
    {
        return ItemIdAndCount.CheckItemIsEnough(item.ItemId, item.ItemCount);
    }

    public static bool CheckItemIsEnough(int itemId, int count)
    {
        int haveCount = Client.Inventory.GetMainBag().GetItemCountByItemId(itemId);
        if (haveCount < count)
        {
            // A held count equal to the count needed passes; only a smaller count shows the
            // message and fails.
            Client.DoTishiCentre(0, new CItem(itemId, 0).GetName() + CDataMgr.GetText(40310), 1);
            return false;
        }
        return true;
    }

    public static bool CheckItemIsEnough(List<ItemIdAndCount> needItemList)
    {
        for (int i = 0; i < needItemList.Count; ++i)
        {
            if (!ItemIdAndCount.CheckItemIsEnough(needItemList[i]))
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Each needed count is multiplied by muti, so 2 per use with muti 3 needs 6; with
    /// showQuickBuy, the quick-buy window opens for the first item that falls short.
    /// </summary>
    public static bool CheckItemIsEnoughForMuti(List<ItemIdAndCount> needItemList , int muti = 1 , bool showQuickBuy = false)
    {
        for (int i = 0; i < needItemList.Count; ++i)
        {
            if (!ItemIdAndCount.CheckItemIsEnough(needItemList[i].ItemId, needItemList[i].ItemCount * muti))
            {
                if (showQuickBuy == true)
                {
                    ClientOperator.DoItemQuickBuyUI(needItemList[i].ItemId);
                }
                return false;
            }
        }
        return true;
    }

    public static string PackEffectString(int effectId, int val)
    {
        // Builds text such as "<effect text> +25"; the d format needs an integer value.
        return string.Format("{0} +{1:d}", CDataMgr.GetPublicEffectString(effectId), val);
    }

   
}
