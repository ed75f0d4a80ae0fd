/*
 * Builds the item list from the Trade20 table. It keeps only records whose item initializes and
 * passes CheckRoleType. The list is private, and Init returns true on every path.
 */
using UnityEngine;
using System.Collections;

public class Trade20Manager  {
    private ArrayList item_list = new ArrayList();
    /// <summary>
    /// 清除物品
    /// </summary>
    public void Clear()
    {
        item_list.Clear();
    }
    
    public bool  Init()
    {
        this.Clear();

        WDBData data = CDataMgr.Trade20;
        for (int i = 0; i < data.GetRecordCount(); i++)
        {
            CItemProto item = new CItemProto();
            // Column 0 of each record is used as the item id.
            if (item.Init((int)data.GetDataByNumber(i, 0)))
            {
                if(item.CheckRoleType())
                item_list.Add(item);
            }
        }
        return true;
    }
}
