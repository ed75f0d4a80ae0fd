/*
 * Tracks three countdowns, one for each of equip_str, skill_lv_up and equip_master, each held in a
 * TimeWaterCup. Init first runs Clear to create fresh cups, then parses a string made of three
 * ';'-separated groups of comma-separated numbers. Each group sets a cup's remaining amount, its
 * forbid flag and possibly its full amount. Update, called each frame, drains every cup by the
 * frame's delta time. Before the first Clear or Init the cups are null, and GetWaterCup returns
 * null for a type outside 0 to 2.
 */
using UnityEngine;

public class TimeWaterCup
{
    private double fullML;
    private double nowML;
    private int added_forbid;

    public TimeWaterCup()
    {
    }

    public bool Forbid
    {
        // True only while the flag equals 1. Update resets the flag to 0 when the cup empties.
        get { return added_forbid == 1; }
    }

    /// <summary>
    /// 剩余量.
    /// </summary>
    public double NowML { get { return nowML; } }

    public double GetFullML()
    {
        return fullML;
    }

    public void Update()
    {
        if (nowML > 0)
        {
            // The amount drains in seconds of frame time and can end slightly below zero, which
            // still counts as empty.
            nowML -= Time.deltaTime;
            if (nowML <= 0)
            {
                added_forbid = 0;
            }
        }
    }

    public void InitWater(long nowML, int added_forbid, long fullML)
    {
        this.nowML = nowML;
        this.added_forbid = added_forbid;
        this.fullML = fullML;
    }

    /// <summary>
    /// With no full amount given, the starting amount is taken as full.
    /// </summary>
    public void InitWater(long nowML, int added_forbid)
    {
        this.nowML = nowML;
        this.added_forbid = added_forbid;
        this.fullML = nowML;
    }
}

public class SystemCD2
{

    public static readonly int equip_str = 0;
    public static readonly int skill_lv_up = 1;
    public static readonly int equip_master = 2;

    public static readonly int type_max = 3;

    private TimeWaterCup[] groups = new TimeWaterCup[type_max];

    public SystemCD2()
    {
    }

    public void Clear()
    {
        groups[equip_str] = new TimeWaterCup();
        groups[skill_lv_up] = new TimeWaterCup();
        groups[equip_master] = new TimeWaterCup();
    }

    private void InitWaterCup(string data, int type)
    {
        char[] split_char = { ',' };
        string[] group_data = data.Split(split_char, System.StringSplitOptions.RemoveEmptyEntries);
        // With four fields, field 0 is the remaining amount, field 1 the forbid flag and field 3
        // the full amount. Example: "60,1,0,300" gives 60 left of 300, forbidden. Any other field
        // count leaves the fresh cup at zero. A non-numeric field makes Convert throw.
        if (group_data.Length == 4)
        {
            groups[type].InitWater(System.Convert.ToInt64(group_data[0]),
                System.Convert.ToInt32(group_data[1]),
                System.Convert.ToInt64(group_data[3]));
        }
        else if (group_data.Length == 3)
        {
            groups[type].InitWater(System.Convert.ToInt64(group_data[0]),
                System.Convert.ToInt32(group_data[1]));
        }
    }

    public void Init(string data)
    {
        Clear();// 清空数据

        char[] split_char = { ';' };
        string[] system_data = data.Split(split_char, System.StringSplitOptions.RemoveEmptyEntries);

        // With any group count other than three, every cup stays empty after Clear. Groups are
        // assigned by their position, which matches the type index.
        if (system_data.Length == type_max)
        {
            InitWaterCup(system_data[equip_str], equip_str);
            InitWaterCup(system_data[skill_lv_up], skill_lv_up);
            InitWaterCup(system_data[equip_master], equip_master);
        }
    }

    public TimeWaterCup GetWaterCup(int type)
    {
        if (type >= 0 && type < type_max)
        {
            return groups[type];
        }
        return null;
    }

    // 每帧调用
    public void Update()
    {
        for (int i = 0; i < type_max; i++)
        {
            // Guards against the cups being null before the first Clear or Init.
            if (groups[i] != null)
            {
                groups[i].Update();
            }
        }
    }

}
