/*
 * Tracks cooldown slots grouped by a numeric type. SystemCDGroup.Init parses a server string into
 * one EachTypeCDGroup per type and turns each slot's duration and start time into remaining time
 * against server time. Update then ticks every group. DataChanged moves one slot between the
 * running and free lists when a new value arrives. Each EachTypeCDGroup keeps finished slots in
 * Free and running slots in Tick. Min points to the running slot with the least CDTime, and only
 * while no slot is free.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

/// 技能冷却tick逻辑统一处理（装备强化技能升级）
/// 同时给组提供了入口，可以自己加其他slot，如果有冷却时间等待刷新，不在group内的即没有冷却时间等待刷新

public class EachTypeCDGroup
{
    /// <summary>
    /// Running slot with the smallest CDTime, or null when any slot is free or no slot is running.
    /// </summary>
    private CDSlot m_Min;
    private ArrayList m_TickList = new ArrayList();
    private ArrayList m_FreeList = new ArrayList();

    public EachTypeCDGroup()
    {
    }

    public ArrayList Tick
    {
        get { return this.m_TickList; }
    }

    public ArrayList Free
    {
        get { return this.m_FreeList; }
    }

    public CDSlot Min
    {
        get { return this.m_Min; }
    }

    public void AddCDSlot(CDSlot slot)
    {
        // Placement depends on IsFree at the moment of insertion. Call InitMin afterwards to
        // refresh Min.
        if (slot.IsFree())
        {
            this.m_FreeList.Add(slot);
        }
        else
        {
            this.m_TickList.Add(slot);
        }
    }

    public void InitMin()
    {
        this.m_Min = null;

        // Min is searched only when every slot is busy, so once any slot is free Min stays null.
        if (this.m_FreeList.Count == 0)
        {
            for (int idx = 0; idx < this.m_TickList.Count; idx++)
            {
                CDSlot slot = (CDSlot)this.m_TickList[idx];
                if (this.m_Min != null)
                {
                    // The strict comparison keeps the earlier slot in the list when two times are
                    // equal.
                    if (this.m_Min.CDTime > slot.CDTime)
                    {
                        this.m_Min = slot;
                    }
                }
                else
                {
                    this.m_Min = slot;
                }
            }
        }
    }

    public void Update()
    {
        // The index only advances when the slot stays, because RemoveAt shifts the next slot into
        // the same index.
        for (int idx = 0; idx < this.m_TickList.Count; /* nothing to inc */)
        {
            CDSlot slot = (CDSlot)this.m_TickList[idx];

            // When slot.Update returns false, the slot has finished: its CDTime is zeroed and it
            // moves to Free. After that, InitMin leaves Min null because the free list is no
            // longer empty.
            if (!slot.Update())
            {
                // 交换到free
                this.m_TickList.RemoveAt(idx);
                slot.CDTime = 0;
                this.m_FreeList.Add(slot);

                this.InitMin();
            }
            else
            {
                idx++;
            }
        }
    }

    /// <summary>
    /// 数据要立即显示改变后的cd，只修改编号为slotNumber的slot
    /// </summary>
    /// <param name="slotNumber"></param>
    /// <param name="StartcdTime"></param>
    public void DataChanged(int slotNumber, int StartcdTime)
    {
        // Min is recomputed only when a matching slot was found and changed.
        if (onDataChanged(slotNumber, StartcdTime))
        {
            this.InitMin();
        }
    }

    private bool onDataChanged(int slotNumber, int StartcdTime)
    {
        // Zero moves a running slot to Free. If the slot is already free, nothing changes and
        // false is returned.
        if (StartcdTime == 0)
        {
            for (int idx = 0; idx < this.m_TickList.Count; idx++)
            {
                CDSlot slot = (CDSlot)this.m_TickList[idx];
                if (slot.SlotID == slotNumber)
                {
                    // 交换到free
                    this.m_TickList.RemoveAt(idx);
                    slot.CDTime = StartcdTime;
                    slot.StartCdTime = StartcdTime;
                    this.m_FreeList.Add(slot);

                    return true;
                }
            }
        }
        else if (StartcdTime > 0)
        {
            // A positive time first looks in Free and restarts that slot there. If it is not
            // found, a running slot with the same id just takes the new time. Negative values
            // match neither branch and change nothing.
            for (int idx = 0; idx < this.m_FreeList.Count; idx++)
            {
                CDSlot slot = (CDSlot)this.m_FreeList[idx];
                if (slot.SlotID == slotNumber)
                {
                    // 交换到tick
                    this.m_FreeList.RemoveAt(idx);
                    slot.CDTime = StartcdTime;
                    slot.StartCdTime = StartcdTime;
                    this.m_TickList.Add(slot);
                    return true;
                }
            }

            for (int idx = 0; idx < this.m_TickList.Count; idx++)
            {
                CDSlot slot = (CDSlot)this.m_TickList[idx];
                if (slot.SlotID == slotNumber)
                {
                    slot.CDTime = StartcdTime;
                    slot.StartCdTime = StartcdTime;
                    return true;
                }
            }
        }

        return false;
    }

}

public class SystemCDGroup
{
    public static readonly int skill_lv_up = 1;
    public static readonly int equip_master = 2;
    /// <summary>
    /// equip_str has no initializer, so it keeps the default value 0.
    /// </summary>
    public static readonly int equip_str;
    private Dictionary<int, EachTypeCDGroup> m_groups = new Dictionary<int, EachTypeCDGroup>();

    public SystemCDGroup()
    {
    }

    private void Clear()
    {
        this.m_groups.Clear();
    }

    /// <summary>
    /// type1:cdtime,starttime;cdtime,starttime#type2:cdtime,starttime  => type1:{{cdtime,stime},{}}
    /// </summary>
    /// <param name="data"></param>
    public void Init(string data)
    {
        // Existing groups are dropped first, so Init replaces rather than merges.
        this.Clear();

        char[] splitsign = { '#' };
        String[] items = data.Split(splitsign, StringSplitOptions.RemoveEmptyEntries);

        foreach (String param in items)
        {
            char[] splitsign1 = { ':' };
            String[] GroupData = param.Split(splitsign1, StringSplitOptions.RemoveEmptyEntries);
            // Entries that do not split into exactly two non-empty parts around ':' are skipped. A
            // non-numeric type makes Convert.ToInt32 throw FormatException.
            if (GroupData.Length == 2)
            {
                int type = Convert.ToInt32(GroupData[0]);
                EachTypeCDGroup gData = new EachTypeCDGroup();

                char[] splitsign2 = { ';' };
                String[] sign2Data = GroupData[1].Split(splitsign2, StringSplitOptions.RemoveEmptyEntries);
                for (int i = 0; i < sign2Data.Length; ++i)
                {
                    char[] splitsign3 = { ',' };
                    String[] sign3Data = sign2Data[i].Split(splitsign3, StringSplitOptions.RemoveEmptyEntries);
                    if (sign3Data.Length == 2)
                    {
                        int endCDTime = Convert.ToInt32(sign3Data[0]);
                        long startCDTime = Convert.ToInt64(sign3Data[1]);

                        long cur_server_time = Client.GetServerTimeMills();
                        // Elapsed seconds since the start timestamp, which is in milliseconds. For
                        // example, a 60 s duration started 20,000 ms ago leaves 60 - 20 = 40.
                        // Anything past the duration is clamped to 0.
                        long cd_pass_time = (cur_server_time - startCDTime) / 1000;

                        int CDTime = (int)Math.Max(endCDTime - cd_pass_time, 0);

                        CDSlot slot = new CDSlot();
                        slot.CDTime = CDTime;
                        // The slot id is the entry's position in the ';' list, and entries skipped
                        // for a bad format still count toward that position.
                        slot.SlotID = i;
                        // StartCdTime keeps the full duration, not the remaining time.
                        slot.StartCdTime = endCDTime;
                        gData.AddCDSlot(slot);
                    }
                }

                gData.InitMin();
                // A type that appears twice in the string makes Dictionary.Add throw
                // ArgumentException.
                this.m_groups.Add(type, gData);
            }
        }
    }

    public bool GetCDGroup(int type, out EachTypeCDGroup groupData)
    {
        return this.m_groups.TryGetValue(type, out groupData);
    }

    public void Update()
    {
        foreach (EachTypeCDGroup eachGroup in this.m_groups.Values)
        {
            eachGroup.Update();
        }
    }

    /// <summary>
    /// 只会处理类型type组内的slotnumber的数据改变，以改变的数据设置立即显示。StartcdTime为0时表示处于无cd状态
    /// </summary>
    /// <param name="type">集合类型</param>
    /// <param name="slotNumber">slotNumber</param>
    /// <param name="StartcdTime">cdTime</param>
    public void DataChanged(int type, int slotNumber, int StartcdTime)
    {
        EachTypeCDGroup eachGroup;
        // Types with no group are ignored.
        if (this.GetCDGroup(type, out eachGroup))
        {
            eachGroup.DataChanged(slotNumber, StartcdTime);
        }
    }

}
