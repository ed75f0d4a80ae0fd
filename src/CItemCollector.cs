/*
 * Holds the state of one levelled entry (level, power id, experience, group, position, lock and
 * flags), plus a keyed store of CItem objects. An entry is filled either from a '#'-separated
 * key=value string with its CItemData, or directly from numbers. Only the string route stores the
 * CItemData that the experience text reads. The format methods build coloured display strings, and
 * PackString writes the level back out.
 */
using UnityEngine;
using System.Collections.Generic;

public class MutableGodGold
{
    /// <summary>
    /// Set only by the string Init; while it is null, GetStrExpString returns an empty string.
    /// </summary>
    private CItemData m_Item = null;

    private int m_nLevel = 0;
    private int m_nPowerId = 0;
    private long m_nExp = 0;
    private long m_nMaxExp = 0;
    private int m_nGroup = 0;
    private int m_nPos = 0;
    private int m_nLock = 0;
    private bool m_bLeft = false;
    private bool m_bEquip = false;
    private bool m_inBag = false;
    public MutableGodGold()
    {
    }

    // 等级

    public int Level
    {
        get { return m_nLevel; }
        set { m_nLevel = value; }
    }

    // 魔符技能ID
    public int PowerID
    {
        get { return m_nPowerId; }
        set { m_nPowerId = value; }
    }

    // 魔符经验

    public long Exp
    {
        get { return m_nExp; }
        set { m_nExp = value; }
    }

    public long MaxExp
    {
        get { return m_nMaxExp; }
        set { m_nMaxExp = value; }
    }

    public int Group
    {
        get { return m_nGroup; }
        set { m_nGroup = value; }
    }

    public int Pos
    {
        get { return m_nPos; }
        set { m_nPos = value; }
    }

    public int Lock
    {
        get { return m_nLock; }
        set { m_nLock = value; }
    }


    public bool isLeft()
    {
        return m_bLeft;
    }

    public void SetLeft(bool bLeft)
    {
        m_bLeft = bLeft;
    }

    public bool IsEqip
    {
        get { return m_bEquip; }
        set { m_bEquip = value; }
    }

    public bool InBag
    {
        get { return m_inBag; }
        set { m_inBag = value; }
    }

    /// <summary>
    /// The level is reset before parsing, so a string without "lvl=" gives level 0, while other
    /// fields keep their earlier values.
    /// </summary>
    public void Init(string data, CItemData item)
    {
        clear();

        m_Item = item;

        ParseString(data);
    }

    /// <summary>
    /// Marks the entry as left; the item reference and lock value stay unchanged.
    /// </summary>
    public void Init(int powerId, long exp, long maxExp, int level, int Group, int pos, bool bEquip)
    {
        m_nPowerId = powerId;
        m_nLevel = level;
        m_nExp = exp;
        m_nMaxExp = maxExp;
        m_nGroup = Group;
        m_nPos = pos;
        m_bLeft = true;
        m_bEquip = bEquip;
    }

    public void clear()
    {
        m_nLevel = 0;
    }
    /// <summary>
    /// Splits on '#', drops empty pieces and matches each piece by its four-character prefix. For
    /// example, "exp=50##lvl=3#foo=1" sets exp to 50 and level to 3 and ignores "foo=1". An empty
    /// value after '=' is skipped, and a non-numeric value makes Convert.ToInt32 throw
    /// FormatException.
    /// </summary>
    private void ParseString(string data)
    {
        if (data.Length > 0)
        {
            char[] splitChar = new char[] { '#' };
            string[] datas = data.Split(splitChar, System.StringSplitOptions.RemoveEmptyEntries);

            foreach (string it in datas)
            {
                if (it.StartsWith("exp="))
                {
                    string exp = it.Substring(4);

                    if (exp.Length != 0)
                    {
                        m_nExp = System.Convert.ToInt32(exp);
                    }
                }
                if (it.StartsWith("lvl="))
                {
                    string lvl = it.Substring(4);

                    if (lvl.Length != 0)
                    {
                        m_nLevel = System.Convert.ToInt32(lvl);
                    }
                }
                if (it.StartsWith("grp="))
                {
                    string grp = it.Substring(4);

                    if (grp.Length != 0)
                    {
                        m_nGroup = System.Convert.ToInt32(grp);
                    }
                }
                if (it.StartsWith("pid="))
                {
                    string pid = it.Substring(4);

                    if (pid.Length != 0)
                    {
                        m_nPowerId = System.Convert.ToInt32(pid);
                    }
                }
                if (it.StartsWith("lck="))
                {

                    string lck = it.Substring(4);
                    if (lck.Length != 0)
                    {
                        m_nLock = System.Convert.ToInt32(lck);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Joins the localized level label and the number, then wraps them in a colour tag.
    /// </summary>
    public string GetStrLevelString()
    {
        string levelString = string.Format("{0} {1}", CDataMgr.GetText(EClientText.E_CT_4107), m_nLevel);
        return string.Format("[fff8e7]{0}[-]", levelString);
    }

    /// <summary>
    /// Looks up the experience needed to level up from the item's quality and the current level;
    /// m_Item must be non-null.
    /// </summary>
    private long GetExp(long exp)
    {
        return WDB_GodLvExp.GetUpLvExp(m_Item.GetQuality(), m_nLevel);
    }

    public string GetStrExpString()
    {
        if (m_Item == null)
        {
            return string.Empty;
        }

        // Refreshes MaxExp as a side effect; after the call it holds the table result from GetExp.
        m_nMaxExp = m_Item.GodPowerData.GetExp();

        m_nMaxExp = GetExp(m_nMaxExp);

        string expString = string.Empty;

        // Below level 10 the text shows current over required experience, e.g. exp 50 and required
        // 200 give "<label> 50/200"; from level 10 the second number is 0.
        if (Level < 10)
        {
            expString = string.Format("{0:d} {1:d}/{2:d}", CDataMgr.GetText(EClientText.E_CT_4108), m_nExp, m_nMaxExp);
        }
        else
        {
            expString = string.Format("{0:d} {1:d}/{2:d}", CDataMgr.GetText(EClientText.E_CT_4108), m_nExp, 0);
        }

        return string.Format("[fff8e7]{0}[-]", expString);
    }
    /// <summary>
    /// Writes only the level, e.g. level 3 becomes "sl=3#".
    /// </summary>
    public string PackString()
    {
        string content = string.Format("sl={0:d}#", m_nLevel);
        return content;
    }
}

public class CItemCollector
{
    private Dictionary<long, CItem> m_Items = new Dictionary<long, CItem>();

    public CItemCollector()
    {
    }

    /// <summary>
    /// Returns false and sets item to null when the id is absent.
    /// </summary>
    public bool FindItem(long itemID, out CItem item)
    {
        return m_Items.TryGetValue(itemID, out item);
    }

    public void AddItem(long itemID, CItem item)
    {
        // Dictionary.Add throws ArgumentException if the id is already present.
        m_Items.Add(itemID, item);
    }

    /// <summary>
    /// Returns false when no item had that id.
    /// </summary>
    public bool DeleteItem(long itemID)
    {
        return m_Items.Remove(itemID);
    }
}
