/*
 * Keeps the VIP level table built from CDataMgr.Vip and the player's current level, and answers
 * whether daily purchases and features are allowed. Init must run before any query, since it fills
 * the table and sets the current level to level 0. Clear sets the current level to null, so
 * queries need another Init afterwards. Most CanBuy methods subtract the count Client reports as
 * used today from the current level's allowance, and the privilege checks read flag columns of the
 * VIP sheet directly.
 */
using UnityEngine;
using System.Collections.Generic;
using net_protocol;

public class VipManager
{
    /// <summary>
    /// Keyed by VipData.Level; VipLevelUpdate indexes it by level number.
    /// </summary>
    private Dictionary<int, VipData> m_VipDatas = new Dictionary<int, VipData>();
    private VipData m_curVip;
    private int m_VipAwardStates;
    /// <summary>
    /// Starts false; while false, DoPrivilegeAction runs the action without checking the privilege.
    /// </summary>
    private bool m_enableVipPrivilege;
    private int m_CurCost;

    public VipManager()
    {

    }

    public VipData Vip
    {
        get { return m_curVip; }
    }

    public int CurCost
    {
        get { return m_CurCost; }
        set { m_CurCost = value; }
    }

    /// <summary>
    /// A second Init without Clear throws on a duplicate level key, and level 0 must exist or the
    /// final lookup throws.
    /// </summary>
    public void Init(int stats)
    {
        m_VipAwardStates = stats;
        for (int i = 0; i < CDataMgr.Vip.GetRecordCount(); ++i)
        {
            VipData temp = new VipData(i);
            m_VipDatas.Add(temp.Level, temp);
        }
        m_curVip = m_VipDatas[0];
    }

    public int VipAwardStates
    {
        get { return m_VipAwardStates; }
        set { m_VipAwardStates = value; }
    }

    public void Clear()
    {
        m_VipDatas.Clear();
        m_curVip = null;
    }

    /// <summary>
    /// Levels at or above the table size are ignored and the current VIP stays. A negative value
    /// passes the check but throws on lookup.
    /// </summary>
    public void VipLevelUpdate(long lv)
    {
        if (lv < m_VipDatas.Count)
            m_curVip = m_VipDatas[(int)lv];
    }

    /// <summary>
    /// Returns null for an unknown level instead of throwing.
    /// </summary>
    public VipData GetVipByLevel(int lv)
    {
        VipData cur = null;
        if (m_VipDatas.ContainsKey(lv))
            m_VipDatas.TryGetValue(lv, out cur);
        return cur;
    }

    /// <summary>
    /// Example: with Alchemy 5 and 5 used today the difference is 0, giving false; with 4 used it
    /// gives true.
    /// </summary>
    public bool CanBuyAlchemy()
    {
        int buyCount = Client.QueryDayCountByType(DayCountEnum.DC_ALCHEMY);
        return m_curVip.Alchemy - buyCount > 0 ? true : false;
    }

    public bool CanBuySinew()
    {
        int buyCount = Client.QueryDayCountByType(DayCountEnum.DC_STAMINA_BUY);
        return m_curVip.Sinew - buyCount > 0 ? true : false;
    }

    public bool CanBuyPvp()
    {
        int buyCount = Client.QueryDayCountByType(DayCountEnum.DC_PVP_COUNT_BUY);
        return m_curVip.Pvp - buyCount > 0 ? true : false;
    }

    public bool CanBuyPve()
    {
        int buyCount = Client.QueryDayCountByType(DayCountEnum.DC_ARENA_COUNT_BUY);
        return m_curVip.Pvp - buyCount > 0 ? true : false;
    }

    public bool CanBuyVocation()
    {
        int buyCount = Client.QueryDayCountByType(DayCountEnum.GODPOWER_ENABLE_NPC);
        return m_curVip.Vocation - buyCount > 0 ? true : false;
    }

    /// <summary>
    /// Reads count2 for the current scene from the hero day-count list instead of a global day
    /// counter; no entry counts as zero used.
    /// </summary>
    public bool CanBuyScene()
    {
        int buyCount = 0;
        foreach (PBCount pbCount in Singleton<Client>.Instance.m_HeroDayCountList)//对应副本
        {
            if (pbCount.id == Client.CurrentScene.ID)
            {
                buyCount = pbCount.count2;
                break;
            }
        }

        return m_curVip.SceneBuy - buyCount > 0 ? true : false;
    }

    /// <summary>
    /// Clamped at zero, so using more than the allowance still reports 0.
    /// </summary>
    public int BuySceneLeftCount()
    {
        int buyCount = Client.QueryDayCountByType(DayCountEnum.BUY_SCENE_COUNTS);
        return Mathf.Max(0, (m_curVip.SceneBuy - buyCount));
    }

    public bool CanBuySymbol()
    {
        int buyCount = 0;
        return m_curVip.SymbolBuy - buyCount > 0 ? true : false;
    }

    /// <summary>
    /// Level 0 is refused outright, whatever its ConstellationBuy value.
    /// </summary>
    public bool CanBuyConstellation()
    {
        if (m_curVip.Level <= 0)
            return false;
        int buyCount = Client.QueryDayCountByType(DayCountEnum.ZODIAC_BUY_DAY_COUNT);
        return m_curVip.ConstellationBuy - buyCount > 0 ? true : false;
    }

    public bool CanBuyExpDayCount()
    {
        int buyCount = Client.QueryDayCountByType(DayCountEnum.EXP_ACTIVITY_BUY_DAY_COUNT);
        return m_curVip.m_ExpBuy - buyCount > 0 ? true : false;
    }

    public bool CanObtainDailyGift()
    {
        return m_curVip.Level > 0;
    }

    public bool CanSoulFresh()
    {
        return m_curVip.m_SoulFresh > 0;
    }

    public bool CanOpenMagicbox()
    {
        return m_curVip.m_MagicBox > 0;
    }

    public bool CanBuyPvPStride()
    {
        return m_curVip.m_PVPTime > 0;
    }

    public bool CanPlaySeniorStorehouse()
    {
        return m_curVip.m_Treasure > 0;
    }

    /// <summary>
    /// Inclusive check: a value equal to m_Virtue is allowed.
    /// </summary>
    public bool CanVirtueLevelUp(int CurVirture)
    {
        return CurVirture <= m_curVip.m_Virtue;
    }

    public bool CanAutoFight()
    {
        return m_curVip.ZodiacAutoFightLevel == 1;
    }

    /// <summary>
    /// Scans the rows in order and returns the Level column of the first row whose field column is
    /// 1, or 0 if no row has it.
    /// </summary>
    public int GetVipPrivilegeLevel(int field)
    {
        int level = 0;
        for (int i = 0; i < CDataMgr.Vip.GetRecordCount(); i++) 
        {
            WDBSheetLine vipLine = CDataMgr.Vip.GetDataByNumber(i);
            if (vipLine != null && vipLine.GetData<int>(field) == 1) {
                level = vipLine.GetData<int>(WDB_VipField.Level);
                break;
            }
        }
        Debug.Log("GetVipPrivilegeLevel->field:" + field + " level:" + level);
        return level;
    }

    /// <summary>
    /// Fetches the sheet row by the current level number, so row index and level must coincide.
    /// </summary>
    public bool IsHaveVipPrivilege(int field)
    {
        bool havePrivilege = false;
        WDBSheetLine vipLine = CDataMgr.Vip.GetDataByNumber(m_curVip.Level);
        if (vipLine != null && vipLine != null && vipLine.GetData<int>(field) == 1)
        {
            havePrivilege = true;
        }
        return havePrivilege;
    }

    /// <summary>
    /// When the check is on and the current level lacks the flag, shows a message with the level
    /// needed and skips the action; a null action is ignored.
    /// </summary>
    public void DoPrivilegeAction(int field, System.Action action) {
        if (m_enableVipPrivilege && !IsHaveVipPrivilege(field))
        {
            Client.ShowSystemText(EClientText.E_CT_800126, Client.VipMgr.GetVipPrivilegeLevel(field));
            return;
        }

        if (action != null) {
            action();
        }
    }
}
