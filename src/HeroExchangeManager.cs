/*
 * Keeps the client's exchange-market state: the page of listings being shown, the player's own
 * selling items, the buy and selling histories, and a map from function-table ids to function ids.
 * Server replies go into the Init methods. Each one replaces a list and then raises a delegate so
 * listeners can redraw. The remove methods search by exchange_id, drop the first match and raise
 * that same init delegate. Every delegate is checked for null before it is called, so raising one
 * with no listener does nothing.
 */
using System.Collections.Generic;
using net_protocol;

public class HeroExchangeManager
{
    public delegate void OnGetMySellingHistory();
    public OnGetMySellingHistory GetMySellingHistory;
    public delegate void OnGetMyBuyHistory();
    public OnGetMyBuyHistory GetMyBuyHistory;
    public delegate void OnDrawMyBuyHistory(long itemId);
    public OnDrawMyBuyHistory DrawMyBuyHistory;
    public delegate void OnInitCacheSellingItem();
    public OnInitCacheSellingItem InitCacheSellingItemEve;
    public delegate void OnRemoveCacheSellingItem(long itemId);
    public OnRemoveCacheSellingItem RemoveCacheSellingItemEve;
    public delegate void OnInitMySellingItems();
    public event OnInitMySellingItems InitMySellingItemsEve;
    public delegate void OnRemoveMySellingItem(long itemId);
    public event OnRemoveMySellingItem RemoveMySellingItemEve;
    public delegate void OnAddMySellingItem(PBExchangeGoods item);
    public OnAddMySellingItem AddMySellingItemEve;
    List<PBExchangeGoods> mMySellingItems = new List<PBExchangeGoods>();
    List<PBExchangeGoods> mCurPageItems = new List<PBExchangeGoods>();
    /// <summary>
    /// Maps each row ID of the exchange-function table to that row's positive function ids; filled
    /// by BuildIdToFunctionsMap.
    /// </summary>
    Dictionary<int, List<int>> mIdToFunctionsMap = new Dictionary<int, List<int>>();
    /// <summary>
    /// Rebuilds the map from scratch, and the map stays empty if the table is not loaded. Slots
    /// holding zero or a negative id are skipped, so a row with functions 3, 0, 7 maps to [3, 7].
    /// Dictionary.Add throws if two rows share an ID.
    /// </summary>
    public void BuildIdToFunctionsMap()
    {
        mIdToFunctionsMap.Clear();
        var data = CDataMgr.ExchangeFunction;
        if (data == null)
        {
            return;
        }
        int maxrow = data.GetRecordCount();
        for (int i = 0; i < maxrow; ++i)
        {
            int tableId = data.GetDataByNumber<int>(i, CExchangeFunctionTableField.ID);
            List<int> funcs = new List<int>();
            for (int j = 0; j < CExchangeFunctionTableField.MaxFunctionNum; ++j)
            {
                int id = data.GetDataByNumber<int>(i, CExchangeFunctionTableField.ItemFunctions[j]);
                if (id <= 0)
                {
                    continue;
                }
                funcs.Add(id);
            }
            mIdToFunctionsMap.Add(tableId, funcs);
        }
    }
    public int MaxPageCount { get; set; }
    public int MaxItemCount { get; set; }
    public int CurShowPage { get; set; }
    public List<PBExchangeGoods> MySellingItems { get { return mMySellingItems; } }
    /// <summary>
    /// Uses a CEquipItem when the goods' item index is equipment and a plain CItem otherwise. It is
    /// initialised from the goods data with the exchange_id, then given the listed quantity and the
    /// selling flag.
    /// </summary>
    public static CItem InitItem(PBExchangeGoods itemData)
    {
        CItem item = new CItem();
        if (CDataMgr.IsEquip(itemData.goods_attr.item_date.item_index))
        {
            item = new CEquipItem();
        }
        item.Init(itemData.goods_attr.item_date, itemData.exchange_id);
        item.m_nQuantity = itemData.quantity;
        item.m_IsSellingItem = true;
        return item;
    }
    /// <summary>
    /// Empties the three collections but leaves the histories and the page counters as they are.
    /// </summary>
    public void Clear()
    {
        mMySellingItems.Clear();
        mCurPageItems.Clear();
        mIdToFunctionsMap.Clear();
    }
    public List<PBExchangeHistory> MySellingHistory
    {
        get;
        set;
    }
    /// <summary>
    /// True only when the buy history has been set and holds at least one entry.
    /// </summary>
    public bool IsThereAnyBuyThingCanBeDraw()
    {
        if (MyBuyHistory == null || MyBuyHistory.Count == 0)
        {
            return false;
        }
        return true;
    }
    public List<PBExchangeGoods> MyBuyHistory
    {
        get;
        set;
    }
    public void DoGetMySellingHistoryEve()
    {
        if (GetMySellingHistory != null)
        {
            GetMySellingHistory();
        }
    }
    public void DoGetMyBuyHistoryEve()
    {
        if (GetMyBuyHistory != null)
        {
            GetMyBuyHistory();
        }
    }
    /// <summary>
    /// Removes the first buy-history entry with this exchange_id and raises the buy-history
    /// delegate; if nothing matches, no delegate is raised.
    /// </summary>
    public void DoDrawMyBuyItem(long itemId)
    {
        for (int i = 0; i < MyBuyHistory.Count; ++i)
        {
            if (MyBuyHistory[i].exchange_id == itemId)
            {
                MyBuyHistory.RemoveAt(i);
                DoGetMyBuyHistoryEve();
                break;
            }
        }

    }
    void DoInitCacheSellingItemEve()
    {
        if (InitCacheSellingItemEve != null)
        {
            InitCacheSellingItemEve();
        }
    }
    void DoRemoveCacheSellingItemEve(long itemId)
    {
        if (RemoveCacheSellingItemEve != null)
        {
            RemoveCacheSellingItemEve(itemId);
        }
    }
    /// <summary>
    /// Takes the page counters and keeps the message's own list object as the current page, so
    /// later removals change that list.
    /// </summary>
    public void InitCacheSellingItems(S2CExchangeGoodsList sellingList)
    {
        MaxItemCount = sellingList.total_count;
        MaxPageCount = sellingList.total_page;
        CurShowPage = sellingList.page;
        mCurPageItems = sellingList.exchange_goods;
        DoInitCacheSellingItemEve();
    }

    /// <summary>
    /// An empty or not-yet-loaded buy history first triggers a request to the server. On a page
    /// match, a centred tip shows text 40335 filled with the item's coloured name, the item is
    /// removed and the page delegate fires. An id that is not on the page shows nothing.
    /// </summary>
    public void BuySellingItemSuccess(long itemId)
    {
        if (MyBuyHistory == null || MyBuyHistory.Count == 0)
        {
            CClientSendMessage.SendExchangeGetMyBuyHistory();
        }
        // This is the same list object as mCurPageItems, not a copy, so RemoveAt below edits the
        // cached page.
        List<PBExchangeGoods> saveSellingItems = mCurPageItems;
        for (int i = 0; i < saveSellingItems.Count; ++i)
        {
            if (saveSellingItems[i].exchange_id == itemId)
            {
                string content = string.Format(CDataMgr.GetText(40335), InitItem(saveSellingItems[i]).GetColorName());
                Client.DoTishiCentre(0, content, 1);
                saveSellingItems.RemoveAt(i);
                DoInitCacheSellingItemEve();
                break;
            }
        }
    }

    public List<PBExchangeGoods> GetCurPageSellingList()
    {
        return mCurPageItems;
    }
    public void DoInitMySellingItemsEve()
    {
        if (InitMySellingItemsEve != null)
        {
            InitMySellingItemsEve();
        }
    }
    void DoRemoveMySellingItemEve(long itemId)
    {
        if (RemoveMySellingItemEve != null)
        {
            RemoveMySellingItemEve(itemId);
        }
    }
    void DoAddMySellingItemEve(PBExchangeGoods item)
    {
        if (AddMySellingItemEve != null)
        {
            AddMySellingItemEve(item);
        }
    }
    /// <summary>
    /// Replaces the selling list with the message's list object and raises the full re-init
    /// delegate.
    /// </summary>
    public void InitMySellingItems(S2CExchangeSellList mySellingItems)
    {
        mMySellingItems = mySellingItems.exchange_goods;
        DoInitMySellingItemsEve();
    }
    /// <summary>
    /// Raises the full re-init delegate rather than the per-item remove delegate, so listeners
    /// redraw the whole list.
    /// </summary>
    public void RemoveMySellingItem(long itemId)
    {
        for (int i = 0; i < MySellingItems.Count; ++i)
        {
            if (MySellingItems[i].exchange_id == itemId)
            {
                MySellingItems.RemoveAt(i);
                DoInitMySellingItemsEve();
                break;
            }
        }
    }
    /// <summary>
    /// Appends to the live list and raises the full re-init delegate.
    /// </summary>
    public void AddMySellingItem(PBExchangeGoods itemData)
    {
        MySellingItems.Add(itemData);
        DoInitMySellingItemsEve();
    }
}
