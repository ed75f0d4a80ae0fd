/*
 * Holds client state for the angel and god-power screens: angel entries built from CDataMgr.Angel,
 * god-power equipment groups from server PBGodPowerEquip messages, and UI flags. Init creates one
 * Angel per table record and then calls InitFlag to apply active flags and build a CItemData for
 * each power id. InitPowerEqip rebuilds the equipment list into GodPowerEquip groups of CItem,
 * reorders them with SortList and derives the total power, while ChangeOpenSize later patches slot
 * counts by group. GetGroup maps a UI page index to an equipment group using that list and
 * Client.MercenaryMgr, and several helpers scan the CDataMgr.GodCraft table by quality.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using GodPowerInfo = net_protocol.PBGodPowerAttribute; //一个法器alpah

//@Description:天使系统数据管理类。

public class GodPowerEquip
{
    public int OpenSize;//装备栏可开格子
    public int Group;//法器系别
    public List<int> ResonateIds;//套装效果集合
    public ArrayList m_ItemList;//法器CItem列表

    /// <summary>
    /// Starts with empty collections; InitPowerEqip later replaces ResonateIds with the message's
    /// list.
    /// </summary>
    public GodPowerEquip()
    {
        OpenSize = 0;
        Group = 0;
        ResonateIds = new List<int>();
        m_ItemList = new ArrayList();
    }
}

/// <summary>
/// Several of its own methods, such as IsFairyOpen and GetGroup, read the equipment list through
/// Client.AngelMgr rather than through this instance.
/// </summary>
public class AngelSystemManger
{
    private bool isLogin = false;
    private AngelType angelType;
    private int mLastPage = 0;//上次回到的法器界面的组
    /// <summary>
    /// Computed by InitPowerEqip as the summed exp of all powers divided by 10.
    /// </summary>
    private long mToalGodPower = 0;
    private bool m_OpenGodBag = false;
    private bool mOpenMercenary = false;
    private bool refreshMerModel = false;//是否刷新佣兵模型

    //显示出来的物品列表
    List<CItem> itemLists = new List<CItem>();

    // 完整的法器列表
    ArrayList m_AngelList = new ArrayList();
    /// <summary>
    /// One CItemData per power id, rebuilt by InitFlag and indexed by GetItem.
    /// </summary>
    ArrayList m_ItemList = new ArrayList();
    /// <summary>
    /// GodPowerEquip groups from InitPowerEqip in SortList order; GetGroup indexes it by page.
    /// </summary>
    ArrayList m_PowerEquipList = new ArrayList();

    #region 天使法器品质颜色

    private static Color WHITECOLOR = new Color(1, 1, 1, 1);//白色
    private static Color REDCOLOR = new Color(207f / 255f, 43f / 255f, 5f / 255f, 0.8f);//红色
    private static Color BULECOLOR = new Color(22f / 255f, 122f / 255f, 246f / 255f, 0.8f);//蓝色
    private static Color CYANCOLOR = new Color(0f / 255f, 185f / 255f, 207f / 255f, 0.8f);//青色
    private static Color GREENCOLOR = new Color(121f / 255f, 229f / 255f, 57f / 255f, 0.8f);//绿色
    private static Color GOLDCOLOR = new Color(255f / 255f, 151f / 255f, 54f / 255f, 0.8f);//金色
    private static Color ORANGECOLOR = new Color(240f / 255f, 218f / 255f, 20f / 255f, 0.8f);//橘色
    private static Color PURPLECOLOR = new Color(200f / 255f, 34f / 255f, 224f / 255f, 0.8f);//紫色

    /// <summary>
    /// Filled by the constructor with the eight quality colours in declaration order, white at
    /// index 0.
    /// </summary>
    ArrayList m_ColorList = new ArrayList();

    public AngelSystemManger()
    {
        m_ColorList.Add(WHITECOLOR);
        m_ColorList.Add(REDCOLOR);
        m_ColorList.Add(BULECOLOR);
        m_ColorList.Add(CYANCOLOR);
        m_ColorList.Add(GREENCOLOR);
        m_ColorList.Add(GOLDCOLOR);
        m_ColorList.Add(ORANGECOLOR);
        m_ColorList.Add(PURPLECOLOR);
    }

    #endregion 天使法器品质颜色
    #region properties
    public bool IsLogin
    {
        get { return isLogin; }
        set { isLogin = value; }
    }

    public AngelType AngelType
    {
        get { return angelType; }
        set { angelType = value; }
    }

    //选中的法器融合ID
    public int SelectFusionID { get; set; }

    //选择显示的物品列表
    public List<CItem> ItemLists
    {
        get { return itemLists; }
        set { itemLists = value; }
    }

    //前台服务器端的ID
    public long FusionFrontServerID { get; set; }

    //下方符合的服务器端的ID
    public long FusionBehindServerID { get; set; }

    //获取法器所有种类
    public List<int> GetFusionKinds()
    {
        // Adds a quality each time it differs from the previous row, so rows must be grouped by
        // quality. For qualities 1,1,2,2,1 the result is [1,2,1]. A quality of 0 is never added
        // because lastQuality starts at 0.
        List<int> kindList = new List<int>();
        int lastQuality = 0;
        for (int i = 0; i < CDataMgr.GodCraft.GetRecordCount(); i++)
        {
            if (lastQuality != CDataMgr.GodCraft.GetDataByNumber<int>(i, WDB_GodCraft.Quality))
            {
                lastQuality = CDataMgr.GodCraft.GetDataByNumber<int>(i, WDB_GodCraft.Quality);
                kindList.Add(lastQuality);
            }
        }
        return kindList;
    }

    //根据法器品质获取法器增加的种数
    public int GetFusionKindNum(int quality)
    {
        // Counts every row with the quality, whether or not those rows are contiguous.
        int num = 0;
        for (int i = 0; i < CDataMgr.GodCraft.GetRecordCount(); i++)
        {
            if (quality == CDataMgr.GodCraft.GetDataByNumber<int>(i, WDB_GodCraft.Quality))
            {
                num++;
            }
        }
        return num;
    }

    //获取该品质之前的法器数量
    public int GetUpFusionNum(int quality)
    {
        // Returns the index of the first row with the quality, which is the number of rows before
        // it, or the total row count if none matches. Example: qualities 1,1,2 and quality 2 give
        // 2.
        int num = 0;
        for (int i = 0; i < CDataMgr.GodCraft.GetRecordCount(); i++)
        {
            if (quality == CDataMgr.GodCraft.GetDataByNumber<int>(i, WDB_GodCraft.Quality))
            {
                return num;
            }
            num++;
        }
        return num;
    }

    //获取法器的品质下的法器ID
    public List<int> GetFusionKindID(int quality)
    {
        // Ids come back in table order.
        List<int> templateIds = new List<int>();
        for (int i = 0; i < CDataMgr.GodCraft.GetRecordCount(); i++)
        {
            if (quality == CDataMgr.GodCraft.GetDataByNumber<int>(i, WDB_GodCraft.Quality))
            {
                templateIds.Add(CDataMgr.GodCraft.GetDataByNumber<int>(i, WDB_GodCraft.ID));
            }
        }
        return templateIds;
    }
    #endregion

    //破碎法器的实例
    public GameObject CurrentBreakPower { get; set; }

    public int RecordCount
    {
        get
        {
            // Reads the table count on every access; Init and GetAngel both depend on it.
            return CDataMgr.Angel.GetRecordCount();
        }
    }

    //获取法器界面的上一次回到的位置
    public int GetLastPage()
    {
        return mLastPage;
    }

    //设置法器界面的上一次回到的位置
    public void SetLastPage(int page)
    {
        mLastPage = page;
    }


    public ArrayList GetGodPowerList()
    {
        return m_PowerEquipList;
    }

    public long GetToalGodPower()
    {
        return mToalGodPower;
    }

    public bool IsOpenGodBag
    {
        get { return m_OpenGodBag; }
        set { m_OpenGodBag = value; }
    }
    public bool OpenMercenary
    {
        get { return mOpenMercenary; }
        set { mOpenMercenary = value; }
    }

    public bool IsOpenFairyBag { get; set; }

    public bool RefreshMerModel
    {
        get { return refreshMerModel; }
        set { refreshMerModel = value; }
    }

    public int ClickFairyPower { get; set; }

    public bool IsFairyOpen()
    {
        // True if any group equals HeroGrid.fairy.
        bool isOpen = false;
        ArrayList godPowerList = Client.AngelMgr.GetGodPowerList();
        if (godPowerList == null) return isOpen;
        for (int i = 0; i < godPowerList.Count; i++)
        {
            if ((godPowerList[i] as GodPowerEquip).Group == (int)HeroGrid.fairy)
            {
                isOpen = true;
            }
        }
        return isOpen;
    }

    /// <summary>
    /// 根据page的值设置对应的法器group
    /// </summary>
    /// <param name="page">人物-法器-背包的值为0-1-2</param>
    public int GetGroup(int page)
    {
        // Page 0 gives HeroGrid.general, 2 gives equip, 1 goes to the mercenary branch, 3 and
        // above index the god-power list, and negative pages leave the result at 0. A result of -2
        // means the displayed mercenary is not selected.
        int group = 0;
        // Every call resets the bag-open flag.
        m_OpenGodBag = false;

        if (page == 0)
        {
            group = (int)HeroGrid.general;
        }
        else if (page == 2)
        {
            group = (int)HeroGrid.equip;
        }
        //法器发送过来的是0，左，右的话，最大是3；
        else if (page >= 3)
        {
            ArrayList godPowerList = Client.AngelMgr.GetGodPowerList();
            if (godPowerList == null)
            {
                group = (int)HeroGrid.fairy;
            }
            else
            {
                if (Client.MercenaryMgr != null)
                {
                    // With no mercenaries the page shifts down one, so page 3 reads list index 2.
                    if (Client.MercenaryMgr.MercenaryList == null || Client.MercenaryMgr.MercenaryList.Count == 0)
                    {
                        page--;
                    }
                }
                // Without the fairy group and with exactly two mercenaries, the page moves up one,
                // except that page+1 equal to the list size sets it to 3. Example: page 3 with 4
                // groups stays 3; with 6 groups it becomes 4.
                if (!IsFairyOpen() && Client.MercenaryMgr != null && Client.MercenaryMgr.MercenaryList != null && Client.MercenaryMgr.MercenaryList.Count == 2)
                {
                    if (page + 1 == godPowerList.Count)
                    {
                        page = 3;
                    }
                    else
                    {
                        page++;
                    }
                }
                //法器界面
                if (page < godPowerList.Count)
                {
                    GodPowerEquip powerEquip = godPowerList[page] as GodPowerEquip;
                    //左佣兵和右佣兵的处理
                    if (powerEquip.Group == (int)HeroGrid.MerLeft || powerEquip.Group == (int)HeroGrid.MerRight)
                    {

                        // Mercenary groups are the current slot id plus 24.
                        group = Client.MercenaryMgr.CurMercenarySlotId + 24;

                        Mercenary currDisplayMercenary = Client.MercenaryMgr.GetMercenaryBySlotID(Client.MercenaryMgr.CurMercenarySlotId);
                        //没有选中的时候返回-2值
                        if (currDisplayMercenary != null && currDisplayMercenary.Selected != 1)
                        {
                            return group = -2;
                        }

                        return group;
                    }
                    else
                    {
                        group = powerEquip.Group;
                    }

                }
                else
                {
                    // Pages past the end of the list fall back to the fairy group.
                    group = (int)HeroGrid.fairy;
                }
            }
        }
        //佣兵
        else if (page > 0)
        {

            // Slot -1 means no current mercenary and yields -2.
            if (Client.MercenaryMgr.CurMercenarySlotId != -1)
            {
                Mercenary currDisplayMercenary = Client.MercenaryMgr.GetMercenaryBySlotID(Client.MercenaryMgr.CurMercenarySlotId);
                //没有选中的时候返回-2值
                if (currDisplayMercenary != null && currDisplayMercenary.Selected != 1)
                {
                    return group = -2;
                }
                group = Client.MercenaryMgr.CurMercenarySlotId + 24;
            }
            else
            {
                return group = -2;
            }
        }
        return group;
    }

    /// <summary>
    /// Uses the page stored by SetLastPage and, like the page version, clears IsOpenGodBag.
    /// </summary>
    public int GetGroup()
    {
        return GetGroup(mLastPage);
    }

    public Color GetColor(int id)
    {
        return WHITECOLOR;
    }
    public void Init(List<int> npcFlags, List<int> Power) 
    {
        // Angels are initialised with 1 through RecordCount but stored from index 0, so
        // GetAngel(0) returns the one initialised with 1.
        for (int i = 1; i <= RecordCount; i++)
        {
            Angel a = new Angel();
            a.Init(i);
            m_AngelList.Add(a);
        }
        // InitFlag indexes m_AngelList, so the angels must exist before flags are applied.
        InitFlag(npcFlags, Power);
        IsLogin = true;
    }

    public void InitPowerEqip(List<net_protocol.PBGodPowerEquip> equips)
    {
        int godPowerCount = 0;
        long godPowers = 0;
        // The list is rebuilt from scratch on every call.
        m_PowerEquipList.Clear();
        foreach (var equip in equips)
        {
            GodPowerEquip powerEquip = new GodPowerEquip();
            powerEquip.OpenSize = equip.open_size;
            powerEquip.Group = equip.group;
            powerEquip.ResonateIds = equip.resonate_ids;
            foreach (GodPowerInfo info in equip.godPowerAttr)
            {
                CItem tCItem = new CItem();
                //创建法器的模板和数量
                tCItem.Init(info.powerId, 0, 0, string.Empty, null);
                // The template's exp is read first and passed to GodGold_Mutable.Init as its
                // total-exp argument.
                long toalExp = tCItem.GodPowerData.GetExp();
                //设置法器动态属性信息
                tCItem.GodGold_Mutable.Init(info.powerId, info.exp, toalExp, info.level, info.group, info.pos, true);
                tCItem.GodPowerData.Update(info.level);   //更新指定级数信息 
                powerEquip.m_ItemList.Add(tCItem);
                godPowerCount += 1;
                godPowers += tCItem.GodGold_Mutable.Exp;
            }
            m_PowerEquipList.Add(powerEquip);
        }
        SortList();
        // Integer division by 10; when exactly one power exists and the result is 0 it becomes 1.
        // Example: exps 3 and 5 give 0, but a single power with exp 7 gives 1.
        mToalGodPower = godPowers / 10;
        if (godPowerCount == 1 && mToalGodPower == 0)
        {
            mToalGodPower = 1;
        }
    }

    //排序佣兵的数据
    private void SortList()
    {
        // Moves groups from fiveMer to tenMer to the end in their original order: the first loop
        // appends them and the second removes the originals. The fairy group is counted but never
        // moved by these loops.
        bool leftFind = false;
        bool rightFind = false;
        bool fairyFind = false;
        int mer = 0;
        int mercount = m_PowerEquipList.Count;
        for (int i = 0; i < mercount; i++)
        {
            GodPowerEquip godPower = m_PowerEquipList[i] as GodPowerEquip;
            if (godPower.Group == (int)HeroGrid.fairy)
            {
                fairyFind = true;
                continue;
            }
            if (godPower.Group == (int)HeroGrid.MerLeft)
            {
                leftFind = true;
            }
            else if (godPower.Group == (int)HeroGrid.MerRight)
            {
                rightFind = true;
            }
            else if (godPower.Group >= (int)HeroGrid.fiveMer && godPower.Group <= (int)HeroGrid.tenMer)
            {
                // Appends the same reference; its original slot is removed in the second loop.
                m_PowerEquipList.Insert(m_PowerEquipList.Count, m_PowerEquipList[i]);
                mer++;
            }
        }
        // mercount shrinks with each removal, so the loop covers only the original entries and
        // never the appended ones.
        for (int i = 0; i < mercount; i++)
        {
            GodPowerEquip godPower = m_PowerEquipList[i] as GodPowerEquip;
            if (godPower.Group >= (int)HeroGrid.fiveMer && godPower.Group <= (int)HeroGrid.tenMer)
            {
                m_PowerEquipList.Remove(godPower);
                --i;
                --mercount;
            }
        }

        //如果都已经开启过的话，就要把三个孩子放在最后,主动将隐藏
        if (fairyFind && rightFind && leftFind)
        {
            // With N non-mercenary entries, the one at index N-2 is appended and its old slot,
            // Count-(3+mer) after the insert, removed, moving it to the very end. Example: N=4 and
            // mer=1 moves index 2 last.
            m_PowerEquipList.Insert(m_PowerEquipList.Count, m_PowerEquipList[m_PowerEquipList.Count - (2 + mer)]);
            m_PowerEquipList.RemoveAt(m_PowerEquipList.Count - (3 + mer));
        }
    }

    public void ChangeOpenSize(List<net_protocol.PBGodPowerEquipOpenSize> list)
    {
        foreach (var item in list)
        {
            // Every group matching item.group is updated; groups not in the list are ignored.
            foreach (GodPowerEquip equip in m_PowerEquipList)
            {
                if (equip.Group == item.group)
                {
                    equip.OpenSize = item.open_size;
                }
            }
        }
    }

    public Angel GetAngel(int id)
    {
        // Bounds use RecordCount, the table count, not the list size.
        if (id < 0 || id >= RecordCount)
        {
            return null;
        }
        return m_AngelList[id] as Angel;
    }

    //初始化天使信息
    public void InitFlag(List<int> npcFlags, List<int> Powers) 
    {
        //权能信息
        for (int i = 0; i < npcFlags.Count; i++)
        {
            // Flag i goes to the angel at index i, matching the order Init created them.
            Angel a = m_AngelList[i] as Angel;
            if (a != null)
            {
                a.Active = npcFlags[i];
            }
        }
        //法器信息
        m_ItemList.Clear();
        // After the clear, one CItemData is built per power id in list order.
        for (int i = 0; i < Powers.Count; i++)
        {
            CItemData iData = new CItemData();
            iData.Init(Powers[i], 1, 0, string.Empty, null);
            m_ItemList.Add(iData);
        }  
    }
    public CItemData GetItem(int iSeqID)
    {
        // Out-of-range indexes return null.
        if (iSeqID < 0 || iSeqID >= m_ItemList.Count)
        {
            return null; 
        }
        return m_ItemList[iSeqID] as CItemData;
    }

    /// <summary>
    /// Number of entries built by InitFlag.
    /// </summary>
    public int GodPowerRecord { get { return m_ItemList.Count; } }
}
