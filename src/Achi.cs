/*
 * Loads every achievement record from the CDataMgr.Achi table into client entries, keyed by ID in
 * m_Data and grouped by Category1 then Category2 in m_Index, and sums the points all records
 * award. Init must run before the other calls, because lookups and completion only read what it
 * built. CompleteAchi marks an entry finished and updates the completed count and earned points.
 * The same entry objects sit in both maps, so a change made through one is seen through the other.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AchiType
{
    public int type1;
    public int type2;

    public AchiType(int type1, int type2)
    {
        this.type1 = type1;
        this.type2 = type2;
    }
}

/// <summary>
/// Per-achievement entry built from one table row through InitDB; finished and finishedTime stay
/// false and zero until CompleteAchi sets them.
/// </summary>
public class AchiDataClient : DBProtoBase
{
    public bool finished;
    public long finishedTime;
}

public class AchiMgr
{
    private int totalAchiPoint;
    private int currentAchiPoint;
    private int totalCount;
    private int completeCount;

    public int TotalAchiPoint { get { return totalAchiPoint; } }
    public int CurrentAchiPoint { get { return currentAchiPoint; } }
    public int TotalCount { get { return totalCount; } }
    public int CompleteCount { get { return completeCount; } }

    public Dictionary<int, AchiDataClient> m_Data = new Dictionary<int, AchiDataClient>();

    /// <summary>
    /// Two-level index: Category1, then Category2, to an ArrayList of AchiDataClient entries in
    /// table order.
    /// </summary>
    public Dictionary<int, Dictionary<int, System.Collections.ArrayList>> m_Index = new Dictionary<int, Dictionary<int, System.Collections.ArrayList>>();

    public void Init()
    {
        WDBData Achi = CDataMgr.Achi;

        totalAchiPoint = 0;
        currentAchiPoint = 0;
        totalCount = Achi.GetRecordCount();
        completeCount = 0;

        for (int i = 0; i < Achi.GetRecordCount(); i++)
        {
            WDBSheetLine line = Achi.GetDataByNumber(i);
            int id = (int)line.GetData(WDB_Achi.ID);
            AchiDataClient data = new AchiDataClient();
            data.InitDB(line);
            // Dictionary.Add throws if two records share an ID.
            m_Data.Add(id, data);
            int category1 = (int)line.GetData(WDB_Achi.Category1);
            int category2 = (int)line.GetData(WDB_Achi.Category2);

            System.Collections.Generic.Dictionary<int, System.Collections.ArrayList> Cat2Data;
            if (!m_Index.TryGetValue(category1, out Cat2Data))
            {
                Cat2Data = new System.Collections.Generic.Dictionary<int, System.Collections.ArrayList>();
                m_Index.Add(category1, Cat2Data);
            }

            System.Collections.ArrayList achiIndex;
            if (!Cat2Data.TryGetValue(category2, out achiIndex))
            {
                achiIndex = new System.Collections.ArrayList();
                Cat2Data.Add(category2, achiIndex);
            }
            achiIndex.Add(data);
            totalAchiPoint += (int)line.GetData(WDB_Achi.AwardAchiPoint);
        }
    }

    /// <summary>
    /// Returns the stored list itself, not a copy, or null when either category is absent; adding
    /// to it changes the index.
    /// </summary>
    public System.Collections.ArrayList GetAchiDataClient(int type1, int type2)
    {
        System.Collections.Generic.Dictionary<int, System.Collections.ArrayList> Cat2Data;
        System.Collections.ArrayList achiIndex;
        if (m_Index.TryGetValue(type1, out Cat2Data) && Cat2Data.TryGetValue(type2, out achiIndex))
        {
            return achiIndex;
        }

        return null;
    }

    public AchiDataClient CompleteAchi(int achi, long time)
    {
        AchiDataClient achiClient;

        if (m_Data.TryGetValue(achi, out achiClient))
        {
            achiClient.finished = true;
            achiClient.finishedTime = time;
            // Each call adds again, whether or not the entry was already finished; an unknown ID
            // changes nothing and returns null.
            completeCount += 1;
            currentAchiPoint += (int)achiClient.GetData(WDB_Achi.AwardAchiPoint);
            return achiClient;
        }

        return null;
    }
}
