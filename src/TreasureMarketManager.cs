/*
 * Holds the treasure market list parsed from a server string. Once a fixed window has passed since
 * the server's refresh time, it asks the server for a new list. parseString replaces every entry.
 * Update is polled, sends one request when the window runs out, and then stays quiet until the
 * next parse re-arms it.
 */
using UnityEngine;
using System.Collections;
using System;

public class TreasureItem
{
    public CItemData item;
    public int exist;
}

/// <summary>
/// 宝物市场类
/// </summary>
public class TreasureMarketManager
{
    private ArrayList m_ItemList = new ArrayList();
    private long m_ServerRefreshTime;

    private void clear()
    {
        this.m_ItemList.Clear();
        this.m_ServerRefreshTime = 0;
    }

    /// <summary>
    /// Expected form: "refreshTime#id,a,b;id,a,b". The second value of each item goes to
    /// CItemData.Init and the third goes to exist.
    /// </summary>
    public void parseString(string data)
    {
        this.clear();

        char[] splitsign = { '#' };
        String[] items = data.Split(splitsign,StringSplitOptions.RemoveEmptyEntries);
        // Any other number of '#' parts leaves the list empty and the refresh time 0. mustUpdate
        // keeps its previous value in that case.
        if (items.Length == 2)
        {
            m_ServerRefreshTime = Convert.ToInt64(items[0]);
            char[] splitsign1 = { ';' };
            String[] equiplist = items[1].Split(splitsign1, StringSplitOptions.RemoveEmptyEntries);
            foreach (String itemString in equiplist)
            {
                char[] splitsign2 = { ',' };
                String[] equipData = itemString.Split(splitsign2, StringSplitOptions.RemoveEmptyEntries);

                if (equipData.Length == 3)
                {
                    int id = Convert.ToInt32(equipData[0]);
                    // Ids missing from the Item table, and items that fail CheckRoleType, are
                    // dropped.
                    if (CDataMgr.Item.GetData(id) != null)
                    {
                        CItemData equip = new CItemData();
                        equip.Init(id, Convert.ToInt32(equipData[1]), 0, string.Empty, null);
                        if (equip.CheckRoleType())
                        {
                            TreasureItem item = new TreasureItem();
                            item.item = equip;
                            item.exist = Convert.ToInt32(equipData[2]);

                            m_ItemList.Add(item);
                        }
                    }
                }
            }
            // The refresh is armed only if at least one item survived filtering, since an empty
            // list reports -1.
            mustUpdate = (GetServerTimeRemainSecond() == -1 ? false : true);
        }
    }

    // 得到服务器刷新的剩余秒数
    public int GetServerTimeRemainSecond()
    {
        if(this.isEmpty())
            return -1;

        // Seconds left in a 21,600,000 ms window measured from the refresh time. For example, a
        // refresh 21,000,000 ms ago leaves 600 s. Past the window the value goes negative.
        return (int)((21600000L - (Client.GetServerTimeMills() - this.m_ServerRefreshTime)) / 1000);
    }

    private bool mustUpdate = false;
    public void Update()
    {
        // The request is sent once, then disarmed until parseString arms it again.
        if (mustUpdate && GetServerTimeRemainSecond() < 0)
        {
            CClientSendMessage.SendGetTreasureMarketList();
            mustUpdate = false;
        }
    }


    public bool isEmpty()
    {
        return (this.m_ItemList.Count == 0);
    }

    public System.Collections.ArrayList ItemList
    {
        get { return m_ItemList; }
    }
}
