/*
 * Initialises the VIP reward table view, clipped by the grandparent UIPanel. It feeds the view VIP
 * levels as int cell data, and each level becomes one VipAwardCell.
 */
using UnityEngine;
using ProtoBuf;
using ProtoBuf.Meta;
using System.Collections.Generic;

public class VipAwardUI : MonoBehaviour
{
    public GameObject m_ItemList;

    public TableViewController m_TableView;

    void Start()
    {
        m_TableView.ClipPanel = transform.parent.parent.GetComponent<UIPanel>();
        m_TableView.Init();

        List<int> dataSource=new List<int>();
        // Starting at 1 and stopping before the record count, a table with 5 records yields levels
        // 1 to 4.
        for(int i=1;i<CDataMgr.Vip.GetRecordCount();++i)
        {
            dataSource.Add(i);
        }
        m_TableView.SetDataSources(dataSource, false);
    }

    /// <summary>
    /// 判断vip标记
    /// </summary>
    /// <param name="i">哪个vip等级的标记</param>
    /// <param name="status">奖励掩码</param>
    /// <returns></returns>
    bool CheckFlag(int i, int status)
    {
        int mask = 1 << (i - 1);
        int flag = mask & status;
        return flag > 0;
    }
}
