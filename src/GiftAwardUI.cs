/*
 * Shows a scrolling list of claimable award items in one of two modes chosen by m_type: GIFT lists
 * compensation items, plus an optional gift-code cell and a bank-balance cell, while the other
 * mode merges charge awards with server-issued awards. Start subscribes to the Client events for
 * the mode, and on a later frame InitTable rebuilds the clipping panel, configures a
 * TableViewController and calls GetData. GetData either reuses the lists cached on AwardUI.mSelf
 * or sends a query. Replies become GiftCellData, update the cache and the local results list, and
 * reach the table as copies. Gain replies remove or reduce entries and refresh the table half a
 * second later.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using net_protocol;

public class GiftAwardUI : MonoBehaviour
{
    public GameObject m_ItemList;
    /// <summary>
    /// Items currently shown. This may be the very list cached on AwardUI.mSelf, when GetData
    /// reuses it, or a separate list after a query reply, which is why the reply handlers compare
    /// references before appending.
    /// </summary>
    List<GiftCellData> results;
    public GiftType m_type;
    /// <summary>
    /// Cells keyed by GiftCellData hash code; RefreshUI is the only method that reads it, and
    /// ClearData destroys its objects.
    /// </summary>
    Dictionary<int, GameObject> prefabs = new Dictionary<int, GameObject>();
    /// <summary>
    /// NGUI clip rectangles given as centre x, centre y, width, height. Both bottoms sit near -276
    /// (-31-245 and -101-174.5), while the top drops from 214 to 73.5 in the second.
    /// </summary>
    public Vector4 m_normalClip = new Vector4(140, -31, 660, 490);
    public Vector4 m_crashClip = new Vector4(140, -101, 660, 349);
    /// <summary>
    /// The row pitch for manually placed cells is m_cellHeight + m_cellOffset, which is 120 with
    /// the defaults; m_cellOffset also becomes the panel's negative z.
    /// </summary>
    public int m_cellHeight = 110;
    public int m_cellOffset = 10;
    /// <summary>
    /// Next free row slot for manually placed cells; ClearData restarts it at 1 in GIFT mode so
    /// that slot 0 is left for the code cell.
    /// </summary>
    int index = 0;
    /// <summary>
    /// Created lazily by DisplayBank and BuildGiftCodePrefab; m_code is parented outside
    /// m_ItemList, so OnDestroy destroys it explicitly.
    /// </summary>
    GameObject m_bank;
    GameObject m_code;
    public GameObject m_giftCodePrefab;
    public GameObject m_giftPrefab;

    /// <summary>
    /// Fetched with GetOrAddComponent in both InitTable and BuildGiftPrefab, so both work on the
    /// same controller on m_ItemList.
    /// </summary>
    TableViewController mTableViewController;
    // Use this for initialization
    void Start()
    {
        // These subscriptions must mirror those in OnDestroy. RemoveGift serves the gain events of
        // both modes because both identify an item by activity id and item code.
        if (m_type == GiftType.GIFT)
        {
            Client.Instance.CompensationQuery += ItemQuery;
            Client.Instance.CompensationGain += RemoveGift;
            Client.Instance.BankBalance += DisplayBank;
        }
        else
        {
            Client.Instance.ChargeAwardQuery += ItemQuery;
            Client.Instance.ServerAwardQuery += ServerItemQuery;
            Client.Instance.ChargeAwardGain += RemoveGift;
            Client.Instance.ServerAwardGain += RemoveServerGift;
        }
        // Table setup runs as a coroutine so that it happens on a later frame, after Start has
        // returned.
        StartCoroutine(InitTable());
    }

    void OnDestroy()
    {
        // Puts back a fresh panel clipped to m_normalClip before the handlers are detached.
        Reset();
        if (m_type == GiftType.GIFT)
        {
            Client.Instance.CompensationQuery -= ItemQuery;
            Client.Instance.CompensationGain -= RemoveGift;
            Client.Instance.BankBalance -= DisplayBank;
        }
        else
        {
            Client.Instance.ChargeAwardQuery -= ItemQuery;
            Client.Instance.ServerAwardQuery -= ServerItemQuery;
            Client.Instance.ChargeAwardGain -= RemoveGift;
            Client.Instance.ServerAwardGain -= RemoveServerGift;
        }
        if (m_code != null)
        {
            Destroy(m_code);
        }
        
        ClearData();
    }

    /// <summary>
    /// Swaps the grandparent's UIPanel for a new one using m_normalClip. Unity also calls a method
    /// of this name in the editor when the component is reset.
    /// </summary>
    void Reset()
    {
        UIPanel m_pal = transform.parent.parent.GetComponent<UIPanel>();
        if (m_pal != null)
        {
            // DestroyImmediate removes the old panel at once, so the panel added next is the only
            // one that later GetComponent<UIPanel> calls can find.
            DestroyImmediate(m_pal);
        }
        m_pal = transform.parent.parent.gameObject.AddComponent<UIPanel>();
        ResetPanel(m_pal, m_normalClip);
    }

    /// <summary>
    /// Applies soft clipping with a one-unit soft edge and the given rectangle. It then moves the
    /// panel's object to z = -m_cellOffset (-10 by default) and keeps x and y.
    /// </summary>
    void ResetPanel(UIPanel panel, Vector4 vec4)
    {
        panel.debugInfo = UIPanel.DebugInfo.Gizmos;
        panel.clipping = UIDrawCall.Clipping.SoftClip;
        panel.clipSoftness = new Vector2(1, 1);
        panel.clipRange = vec4;
        Vector3 pos = panel.gameObject.transform.localPosition;
        panel.gameObject.transform.localPosition = new Vector3(pos.x, pos.y, -m_cellOffset);
    }

    IEnumerator InitTable()
    {
        yield return 0;
        mTableViewController = m_ItemList.GetOrAddComponent<TableViewController>();
        mTableViewController.mMomentumAmount = 10;
        UIPanel m_panel = transform.parent.parent.GetComponent<UIPanel>();
        if (m_panel != null)
        {
            DestroyImmediate(m_panel);
        }
        m_panel = transform.parent.parent.gameObject.AddComponent<UIPanel>();
        // CRASH mode gets the taller m_normalClip. Every other mode, GIFT included, gets
        // m_crashClip and the list is moved down to y = -144.
        if (m_type == GiftType.CRASH)
        {
            ResetPanel(m_panel, m_normalClip);
        }
        else
        {
            ResetPanel(m_panel, m_crashClip);
        }
        mTableViewController.ClipPanel = m_panel;
        mTableViewController.CellPrefab = m_giftPrefab;
        mTableViewController.m_CellScpace = m_cellOffset;
        mTableViewController.mCellHeight = m_cellHeight;

        if (m_type != GiftType.CRASH)
            mTableViewController.transform.localPosition = new Vector3(0, -144, 0);
        mTableViewController.Init();

        GetData();

    }

    /// <summary>
    /// 获取礼包领取码
    /// </summary>
    void GetData()
    {
        // For either mode, the cached list is reused only when the has-got flag is set and the
        // list is non-empty. Otherwise a query is sent, and the reply arrives through ItemQuery or
        // ServerItemQuery.
        if (m_type == GiftType.GIFT)
        {
            ServerlistAnalyse server = Client.Instance.ServerlistResult;
            if (server.ActiveCodeOpen)
            {
                BuildGiftCodePrefab();
            }
            if (AwardUI.mSelf.hasGetGift == false)
            {
                /// 发送开启请求，由后端判断来源有无奖励，若有返回查询 
                CClientSendMessage.SendCompensationQuery();
            }
            else
            {
                results = AwardUI.mSelf.m_GiftResult;
                if (results == null || results.Count == 0)
                {
                    results = null;
                    CClientSendMessage.SendCompensationQuery();
                }
                else
                {
                    BuildGiftPrefab();
                }

            }
        }
        else
        {
            if (AwardUI.mSelf.hasGetCrash == false)
            {
                /// 发送开启请求，由后端判断来源有无奖励，若有返回查询 
                CClientSendMessage.SendChargeAwardQuery();
            }
            else
            {
                results = AwardUI.mSelf.m_CrashResult;
                if (results == null || results.Count == 0)
                {
                    // With results null, the reply handler gives results a fresh list separate
                    // from the cache.
                    results = null;
                    CClientSendMessage.SendChargeAwardQuery();
                }
                else
                {
                    BuildGiftPrefab();
                }
            }
        }
    }


    /// <summary>
    /// If results is the list cached on AwardUI.mSelf, Clear empties the cache as well, so the next
    /// GetData finds Count 0 and queries again.
    /// </summary>
    void ClearData()
    {
        if (results != null)
        {
            results.Clear();
            results = null;
        }
        // Objects are destroyed while iterating Keys and the dictionary is cleared only
        // afterwards, since changing it inside the foreach would throw.
        foreach (int keyId in prefabs.Keys)
        {
            GameObject obj = null;
            prefabs.TryGetValue(keyId, out obj);
            if (obj != null)
            {
                Destroy(obj);
            }
        }
        prefabs.Clear();
        if (m_type == GiftType.GIFT)
        {
            index = 1; //从id = 1 开始，id = 0 为CodeCell
        }
        else
        {
            index = 0;
        }
    }
    /// <summary>
    /// 来自礼包使用码
    /// </summary>
    void ItemQuery(List<S2CActivityItemQueryResult> lists)
    {
        // GIFT replies replace the cache outright. The cache and results each receive their own
        // converted list, so later edits to one do not touch the other.
        if (m_type == GiftType.GIFT)///礼包领取码
        {
            AwardUI.mSelf.m_GiftResult = new List<GiftCellData>();
            AwardUI.mSelf.m_GiftResult = ActivityToGiftItem(lists);
            results = ActivityToGiftItem(lists);
            AwardUI.mSelf.hasGetGift = true;
        }
        else
        {
            // In crash mode, charge awards and server awards come from separate queries, and
            // replies from both are appended to the same cached list.
            if (AwardUI.mSelf.m_CrashResult == null) //崩溃送
            {
                AwardUI.mSelf.m_CrashResult = new List<GiftCellData>();
                AwardUI.mSelf.m_CrashResult = ActivityToGiftItem(lists);
            }
            else
            {
                List<GiftCellData> gifts = ActivityToGiftItem(lists);
                for (int i = 0; i < gifts.Count; i++)
                {
                    AwardUI.mSelf.m_CrashResult.Add(gifts[i]);
                }
            }
            if (results != null)
            {
                // When results is the cached list itself, the items were already appended above.
                // Example: both names point to one list of 2, and a reply brings 3; the list
                // becomes 5 and is not appended to again.
                if (results != AwardUI.mSelf.m_CrashResult)
                {
                    List<GiftCellData> gifts = ActivityToGiftItem(lists);
                    for (int i = 0; i < gifts.Count; i++)
                    {
                        results.Add(gifts[i]);
                    }
                }
            }
            else
            {
                results = ActivityToGiftItem(lists);
            }
            AwardUI.mSelf.hasGetCrash = true;
        }
        BuildGiftPrefab();
    }
    /// <summary>
    /// 来自后台发放
    /// </summary>
    void ServerItemQuery(List<PBChargeAward> lists)
    {
        // Same merge as the crash branch of ItemQuery, but the server-issued records are converted
        // by ChargeToGiftItem and tagged fromType 1.
        if (AwardUI.mSelf.m_CrashResult == null)
        {
            AwardUI.mSelf.m_CrashResult = new List<GiftCellData>();
            AwardUI.mSelf.m_CrashResult = ChargeToGiftItem(lists);
        }
        else
        {
            List<GiftCellData> gifts = ChargeToGiftItem(lists);
            for (int i = 0; i < gifts.Count; i++)
            {
                AwardUI.mSelf.m_CrashResult.Add(gifts[i]);
            }
        }
        if (results != null)
        {
            if (results != AwardUI.mSelf.m_CrashResult)
            {
                List<GiftCellData> gifts = ChargeToGiftItem(lists);
                for (int i = 0; i < gifts.Count; i++)
                {
                    results.Add(gifts[i]);
                }
            }
        }
        else
        {
            results = ChargeToGiftItem(lists);
        }
        AwardUI.mSelf.hasGetCrash = true;
        BuildGiftPrefab();
    }

    /// <summary>
    /// 生成预制
    /// </summary>
    void BuildGiftPrefab()
    {
        // Every caller sets results before this runs. The table receives fresh copies, so later
        // in-place changes to results, such as the partial count change in RemoveGift, do not
        // reach the cells already shown.
        mTableViewController = m_ItemList.GetOrAddComponent<TableViewController>();
        UIPanel m_panel = transform.parent.parent.GetComponent<UIPanel>();
        if (m_type == GiftType.GIFT)
        {
            ResetPanel(m_panel, m_crashClip);
        }
        List<GiftCellData> dataList = new List<GiftCellData>();
        foreach (GiftCellData cell in results)
        {
            GiftCellData giftdata;
            // fromType 0 entries are rebuilt from activity id and item code with this UI's m_type;
            // fromType 1 entries keep their own server id, item id and item type.
            if (cell.fromType == 0)
            {
                giftdata = new GiftCellData(cell.activity_id, cell.item_code,  cell.item_num, m_type, 0);
            }
            else
            {
                giftdata = new GiftCellData(cell.serverId, cell.itemId, cell.item_num, cell.itemType, 1);
            }
            dataList.Add(giftdata);
        }
        mTableViewController.SetDataSources(dataList);
    }
    /// <summary>
    /// 礼包码
    /// </summary>
    void BuildGiftCodePrefab()
    {
        // Built once and parented to the great-grandparent, outside the clipped list, with its own
        // UIPanel. Dragging it moves this object's parent vertically only (scale 0,1,0), kept
        // within the panel.
        if (m_code == null)
        {
            m_code = NGUITools.AddChild(transform.parent.parent.parent.gameObject, m_giftCodePrefab);
            m_code.AddComponent<UIPanel>();
            var drag = m_code.GetComponent<UIDragObject>();
            drag.target = transform.parent;
            drag.restrictWithinPanel = true;
            drag.backTop = true;
            drag.scale = new Vector3(0, 1, 0);
            Vector3 pos = m_code.transform.localPosition;
            pos.x = 140;
            pos.y = 147;
            pos.z = -1;
            m_code.transform.localPosition = pos;
        }
    }
    /// <summary>
    /// 不再使用
    /// </summary>
    void RefreshUI()
    {
        // Restacks the code cell, each result cell found in prefabs and the bank cell from slot 0
        // downward at y = -(m_cellHeight + m_cellOffset) * slot. With the defaults, slot 2 sits at
        // -240, and results with no entry in prefabs take no slot.
        index = 0;
        if (m_code != null)
        {
            Vector3 pos = m_code.transform.localPosition;
            pos.y = -(m_cellHeight + m_cellOffset) * index;
            m_code.transform.localPosition = pos;
            index += 1;
        }
        foreach (GiftCellData cell in results)
        {
            GameObject item = null;
            if (prefabs.ContainsKey(cell.GetHashCode()))
            {
                prefabs.TryGetValue(cell.GetHashCode(), out item);
            }

            if (item != null)
            {
                GiftItemCell itemCell = item.GetComponent<GiftItemCell>();
                itemCell.SetGiftData(cell.activity_id, cell.item_code, cell.item_num, m_type);
                Vector3 pos = item.transform.localPosition;
                pos.y = -(m_cellHeight + m_cellOffset) * index;
                item.transform.localPosition = pos;
                index += 1;
            }
        }
        if (m_bank != null)
        {
            Vector3 pos = m_bank.transform.localPosition;
            pos.y = -(m_cellHeight + m_cellOffset) * index;
            m_bank.transform.localPosition = pos;
            index += 1;
        }
    }
    /// <summary>
    /// 服务器领取过后，移除
    /// </summary>
    /// <param name="itemCode"></param>
    /// <param name="itemNum"></param>
    void RemoveGift(long giftId, string itemCode, int itemNum)
    {
        // Only the first entry matching both activity id and item code is considered. A claim of
        // its full count removes it. A smaller claim lowers its count, for example 5 minus 2
        // leaves 3, and then neither the cache nor the table is refreshed.
        if (results != null)
        {
            GiftCellData remove = null;
            foreach (GiftCellData cell in results)
            {
                if (cell.activity_id == giftId && cell.item_code == itemCode)
                {
                    if (cell.item_num == itemNum)
                    {
                        remove = cell;
                    }
                    else
                    {
                        cell.item_num -= itemNum;
                    }
                    break;
                }
            }
            if (remove != null)
            {
                results.Remove(remove);
                // The remaining entries are copied into a new list, which becomes this mode's
                // cache and, after the delay, the table's data; results keeps its own list.
                List<GiftCellData> dataList = new List<GiftCellData>();
                foreach (GiftCellData cell in results)
                {
                    GiftCellData giftdata;
                    if (cell.fromType == 0)
                    {
                        giftdata = new GiftCellData(cell.activity_id, cell.item_code, cell.item_num, m_type, 0);
                    }
                    else
                    {
                        giftdata = new GiftCellData(cell.serverId, cell.itemId, cell.item_num, cell.itemType, 1);
                    }
                    dataList.Add(giftdata);
                }
                if (m_type == GiftType.GIFT)
                {
                    AwardUI.mSelf.m_GiftResult = dataList;
                }
                else
                {
                    AwardUI.mSelf.m_CrashResult = dataList;
                }
                StartCoroutine("WaitToSetData", dataList);
            }
        }
    }
    /// <summary>
    /// Matches server-issued entries by serverId alone and removes the whole entry, then rebuilds
    /// the cache and the table the same way as RemoveGift.
    /// </summary>
    void RemoveServerGift(int id)
    {
        if (results != null)
        {
            GiftCellData remove = null;
            foreach (GiftCellData cell in results)
            {
                if (cell.serverId == id)
                {
                    remove = cell;
                    break;
                }
            }
            if (remove != null)
            {
                results.Remove(remove);
                List<GiftCellData> dataList = new List<GiftCellData>();
                foreach (GiftCellData cell in results)
                {
                    GiftCellData giftdata;
                    if (cell.fromType == 0)
                    {
                        giftdata = new GiftCellData(cell.activity_id, cell.item_code, cell.item_num, m_type, 0);
                    }
                    else
                    {
                        giftdata = new GiftCellData(cell.serverId, cell.itemId, cell.item_num, cell.itemType, 1);
                    }
                    dataList.Add(giftdata);
                }
                if (m_type == GiftType.GIFT)
                {
                    AwardUI.mSelf.m_GiftResult = dataList;
                }
                else
                {
                    AwardUI.mSelf.m_CrashResult = dataList;
                }
                StartCoroutine("WaitToSetData", dataList);
            }
        }
    }

    IEnumerator WaitToSetData(List<GiftCellData> dataList)
    {
        yield return new WaitForSeconds(0.5f);
        // Unity's overloaded == reports a destroyed component or object as null, so if the UI is
        // closed during the half-second wait, the update is skipped.
        if(this == null || gameObject == null || mTableViewController == null || dataList == null)
        {
            yield break;
        }
        mTableViewController.SetDataSources(dataList);
        // Outside GIFT mode, the guide entry stored under key "203" in
        // Client.Instance.AwardGuideDic receives the table's new cell count; if the key is
        // missing, nothing changes.
        if (m_type != GiftType.GIFT)
        {
            if (mTableViewController.CellCount >= 0)
            {
                string CrashAwardIndex = "203";
                AwardCell crashCell;
                Client.Instance.AwardGuideDic.TryGetValue(CrashAwardIndex, out crashCell);
                if (crashCell != null)
                {
                    crashCell.count = mTableViewController.CellCount;
                }
            }
        }
    }

    void DisplayBank(int itemNum)
    {
        // A zero or negative balance adds nothing and leaves an existing bank cell showing its
        // previous count.
        if (itemNum > 0)
        {
            if (m_bank == null)
            {
                // Created once inside m_ItemList at the next free slot. Dragging it drags the
                // list, and its TransDragEvents target is this object.
                m_bank = NGUITools.AddChild(m_ItemList, m_giftPrefab);
                var drag = m_bank.GetComponent<UIDragObject>();
                drag.target = m_ItemList.gameObject.transform;
                var dragE = m_bank.GetComponent<TransDragEvents>();
                dragE.target = gameObject;
                Vector3 pos = m_bank.transform.localPosition;
                pos.y = -(m_cellHeight + m_cellOffset) * index;
                m_bank.transform.localPosition = pos;
                index += 1;
            }
            GiftItemCell m_giftItem = m_bank.GetComponent<GiftItemCell>();
            // Each call refreshes the shown count, using the fixed id and code with GiftType.Bank.
            m_giftItem.SetGiftData(1102, "i-6", itemNum, GiftType.Bank);
        }
    }

    /// <summary>
    /// Converts query records one to one and tags them fromType 0 with this UI's m_type; an empty
    /// input gives an empty list.
    /// </summary>
    List<GiftCellData> ActivityToGiftItem(List<net_protocol.S2CActivityItemQueryResult> list)
    {
        List<GiftCellData> data = new List<GiftCellData>();
        for (int i = 0; i < list.Count; i++)
        {
            GiftCellData item = new GiftCellData(list[i].activity_id, list[i].item_code, list[i].item_num, m_type, 0);
            data.Add(item);
        }
        return data;
    }

    /// <summary>
    /// Converts server-issued records one to one, passing id, param1, param2 and type through and
    /// tagging each one fromType 1.
    /// </summary>
    List<GiftCellData> ChargeToGiftItem(List<net_protocol.PBChargeAward> list)
    {
        List<GiftCellData> data = new List<GiftCellData>();
        for (int i = 0; i < list.Count; i++)
        {
            GiftCellData item = new GiftCellData(list[i].id, list[i].param1, list[i].param2, list[i].type, 1);
            data.Add(item);
        }
        return data;
    }
}
