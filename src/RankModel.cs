/*
 * Holds a ranking entry's rank, type and display flag; its sort order is not stored but looked up
 * from the RankOrder table.
 */
using UnityEngine;

public class RankModel
{
    private int m_rank;
    private int m_type;
    private bool m_Diaplay;
    private int m_order;

    public RankModel()
    {
    }
    public int Order
    {
        // Type 1 reads row 0, column 1 of RankOrder.
        get { return CDataMgr.RankOrder.GetDataByNumber<int>(m_type - 1, 1);  }
    }
    public int Rank
    {
        get { return m_rank; }
        set { m_rank = value; }
    }

    public int Type
    {
        get { return m_type; }
        set { m_type = value; }
    }

    public bool IsDiaplay
    {
        get { return m_Diaplay; }
        set { m_Diaplay = value; }
    }
}
