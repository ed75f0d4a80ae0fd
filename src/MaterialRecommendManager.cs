/*
 * For one row id of the material-gain table, reads the cells named by the Way and TextId column
 * arrays and returns their values in column order, keeping only non-negative ones.
 */
using System.Collections.Generic;
using UnityEngine;

public static class MaterialRecommendManager
{
    public static List<int> GetWay(int vId)
    {
        List<int> retIdList = new List<int>();
        WDBData materialGainWdb = CDataMgr.MaterialGain; 
        int[] ways = WDB_MaterialGain.Way;
        for (int i = 0; i < ways.Length; i++)
        {
            int way = (int)materialGainWdb.GetData(vId, ways[i]);
            // Negative values are skipped, so the list can be shorter than the column array.
            // Example: cells holding 3, -1 and 7 give [3, 7].
            if (way >= 0)
            {
                retIdList.Add(way);
            }
        }
        return retIdList;
    }

    public static List<int> GetTextId(int vId)
    {
        List<int> retIdList = new List<int>();
        WDBData materialGainWdb = CDataMgr.MaterialGain;
        int[] Ids = WDB_MaterialGain.TextId;
        for (int i = 0; i < Ids.Length; i++)
        {
            int id = (int)materialGainWdb.GetData(vId, Ids[i]);
            if (id >= 0)
            {
                retIdList.Add(id);
            }
        }
        return retIdList;
    }
}
