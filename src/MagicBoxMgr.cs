/*
 * Holds magic-box state from a server message and answers cost questions from the MagicBox data
 * table. InitData must run before the other methods, because it fills the slot list they read. It
 * separates the position 3 entry into the compose fields and copies the diamond-add counters. The
 * cost methods scan every table row in order.
 */
using UnityEngine;
using System.Collections.Generic;
using net_protocol;

public class MagicBoxMgr {

    private List<ST_MagicItem> magicData = new List<ST_MagicItem>();

    public List<ST_MagicItem> MagicData {
        get { return magicData; }
    }

    public readonly int ItemCount = 3;
    private int mAddTimes;
    public int AddTimes {
        get { return mAddTimes; }
        set { mAddTimes = value; }
    }

    private int mAddDiomind;
    public int AddDiomind {
        get { return mAddDiomind; }
        set { mAddDiomind = value; }
    }

    private int mComposeItemId = -1;     //-1 means not compose
    public int ComposeItemCount = 0;
    public int ComposeItemId {
        get { return mComposeItemId; }
        set { mComposeItemId = value; }
    }
    public string ComposeStr = string.Empty;

    public int CurDragPos = 0;
    public bool bShowTips = false;

    public void InitData(PBPandoraBoxSmelt data) {
        // Clearing makes each call replace the slot list. The compose fields change only when a
        // position 3 entry arrives, so otherwise their earlier values remain.
        magicData.Clear();
        for (int i = 0; i < data.items.Count; i++) {
            // The position 3 entry is kept out of magicData and stored in the compose fields
            // instead.
            if (data.items[i].pos == 3) {
                mComposeItemId = data.items[i].item_id;
                ComposeItemCount = data.items[i].item_num;
                ComposeStr = data.items[i].item_data;
            }
            else {
                ST_MagicItem item = new ST_MagicItem();
                item.pos = data.items[i].pos;
                item.itemId = data.items[i].item_id;
                item.count = data.items[i].item_num;
                item.itemStr = data.items[i].item_data;
                magicData.Add(item);
            }
        }
        mAddTimes = data.add_diamond_count;
        mAddDiomind = data.diamond;

        bShowTips = data.totalValue >= data.standardValue;
    }     

    public bool BShowDiomind() {
        // Needs at least ItemCount (3) entries in magicData. Returns true as soon as any of the
        // first three item IDs matches a row whose Kind is 2.
        for (int i = 0; i < ItemCount; i++) {
            int itemId = magicData[i].itemId;
            for (int j = 0; j < CDataMgr.MagicBox.GetRecordCount(); j++) {
                WDBSheetLine sheetLine = CDataMgr.MagicBox.GetDataByNumber(j);
                if (sheetLine != null) {
                    if (sheetLine.GetData<int>(WDB_Gods_EBox.ID) == itemId && sheetLine.GetData<int>(WDB_Gods_EBox.Kind) == 2) {
                        return true;
                    }
                }
            }
        }
        return false;
    }

    public int GetCostNum(int count) {
        for (int i = 0; i < CDataMgr.MagicBox.GetRecordCount(); i++) {
            WDBSheetLine sheetLine = CDataMgr.MagicBox.GetDataByNumber(i);
            if (sheetLine != null) {
                // The first row whose Times equals count decides the result. Example: with rows
                // (Times 1, Cost 10) and (Times 2, Cost 0), a count of 2 returns GetMaxCost(),
                // which is 10.
                if (sheetLine.GetData<int>(WDB_Gods_EBox.Times) == count) {
                    if (sheetLine.GetData<int>(WDB_Gods_EBox.Cost) > 0) {
                        return sheetLine.GetData<int>(WDB_Gods_EBox.Cost);
                    }
                    else {
                        return GetMaxCost();
                    }
                }
            }
        }
        return GetMaxCost();
    }

    private int GetMaxCost() {
        int maxCost = 0;
        for (int i = 0; i < CDataMgr.MagicBox.GetRecordCount(); i++) {
            WDBSheetLine sheetLine = CDataMgr.MagicBox.GetDataByNumber(i);
            if (sheetLine != null) {
                // Only positive costs count, so a table where every cost is 0 gives 0.
                if (sheetLine.GetData<int>(WDB_Gods_EBox.Cost) > 0 && sheetLine.GetData<int>(WDB_Gods_EBox.Cost) > maxCost) {
                    maxCost = sheetLine.GetData<int>(WDB_Gods_EBox.Cost);
                }
            }
        }
        return maxCost;
    }

    public int GetMaxAddCount() {
        int maxCost = GetMaxCost();
        for (int i = 0; i < CDataMgr.MagicBox.GetRecordCount(); i++) {
            WDBSheetLine sheetLine = CDataMgr.MagicBox.GetDataByNumber(i);
            if (sheetLine != null) {
                // Returns the Times of the first row whose cost equals the maximum. If every cost
                // is 0, the first row matches. Only an empty table, or one where every row is
                // null, reaches the fallback of 1.
                if (sheetLine.GetData<int>(WDB_Gods_EBox.Cost) == maxCost) {
                    return sheetLine.GetData<int>(WDB_Gods_EBox.Times);
                }
            }
        }

        return 1;
    }

    public struct ST_MagicItem {
        public int pos;
        public int itemId;
        public int count;
        public string itemStr;
    }
}
