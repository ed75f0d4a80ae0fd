/*
 * Holds the flower gift records and derives counts from them and from the flower level table.
 */
using UnityEngine;
using System.Collections.Generic;
using net_protocol;

public class FlowerManager
{
    List<S2CGrantFlowerItem> mFlowerList;
    public List<S2CGrantFlowerItem> FlowerList
    {
        get { return mFlowerList; }
        set { mFlowerList = value; }
    }

    /// <summary>
    /// Replaces the record with the same id in place, so it keeps its position, or appends the
    /// record when no id matches; the list must already be set.
    /// </summary>
    public void AddOrUpdateFlowerItem(S2CGrantFlowerItem item)
    {
        bool isExist = false;
        for (int i = 0; i < mFlowerList.Count; i++)
        {
            if (mFlowerList[i].id == item.id)
            {
                mFlowerList[i] = item;
                isExist = true;
                break;
            }
        }
        
        if (!isExist)
        {
            mFlowerList.Add(item);
        }
    }

    public int GetFlowerCanGetCount()
    {
        int count = 0;
        if (mFlowerList == null)
            return count;

        for (int i = 0; i < mFlowerList.Count; i++)
        {
            // Counts only received gifts (grant false) that have not yet been collected (is_got
            // false).
            if (mFlowerList[i].grant == false && mFlowerList[i].is_got == false)
            {
                count++;
            }
        }

        return count;
    }

    /// <summary>
    /// Returns the grant number of the last row, in table order, whose level the role has reached,
    /// falling back to row 0; e.g. rows at levels 1, 10 and 20 with role level 15 yield row 1's
    /// number.
    /// </summary>
    public static int GetGrantFlowerNumber()
    {
        int count = CDataMgr.FlowerLevel.GetRecordCount();
        int clientLv = Client.ClientRole.level;
        int maxNum = CDataMgr.FlowerLevel.GetDataByNumber<int>(0, WDB_FlowerLevel.GrantNumber);
        for (int i = 0; i < count; i++)
        {
            int flowerLv = CDataMgr.FlowerLevel.GetDataByNumber<int>(i, WDB_FlowerLevel.FlowerLevel);
            int lvNum = CDataMgr.FlowerLevel.GetDataByNumber<int>(i, WDB_FlowerLevel.GrantNumber);
            if (clientLv >= flowerLv)
            {
                maxNum = lvNum;
            }
        }

        return maxNum;
    }
}
