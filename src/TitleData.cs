/*
 * Holds title data read from two config sheets and serves per-sort title lists to the UI. CTitle
 * pairs a server title record with its rule row (TitleData) and its display row (TitleShowData),
 * and counts its remaining time down. TitleData reads typed columns from a rule row and formats
 * its effects. TitleManager reads the sort ids once in its constructor and groups every rule row
 * under its sort. It later filters those groups by the role's level or by the titles the client
 * holds.
 */
using System.Collections.Generic;
using UnityEngine;
using net_protocol;


public class CTitle
{
    public TitleData TitleSheetLine;
    public TitleShowData TitleShow;
    public PBTitle TitleInfo;

    public CTitle(PBTitle info)
    {
        this.TitleInfo = info;
        // Both rows are looked up by the server's title id.
        TitleSheetLine = new TitleData(CDataMgr.TitleRorm.GetData(info.title_id));
        TitleShow = new TitleShowData(CDataMgr.TitleClient.GetData(info.title_id));
    }

    /// <summary>
    /// Used for titles that aren't held; TitleInfo stays null, so CountDown does nothing.
    /// </summary>
    public CTitle(TitleData TitleSheetLine)
    {
        TitleInfo = null;
        this.TitleSheetLine = TitleSheetLine;
        TitleShow = new TitleShowData(CDataMgr.TitleClient.GetData(TitleSheetLine.GetTitleID()));
    }

    /// <summary>
    /// Stops at zero, so left_time never goes negative.
    /// </summary>
    public void CountDown()
    {
        if (TitleInfo != null && TitleInfo.left_time > 0)
        {
            TitleInfo.left_time--;
        }
    }
}

public class TitleData
{
    WDBSheetLine m_RightLine;

    public TitleData(WDBSheetLine line)
    {
        m_RightLine = line;
    }

    public WDBSheetLine RightLine
    {
        get { return m_RightLine; }
    }

    public int GetTitleID()
    {
        return m_RightLine.GetData<int>(WDB_Title_Rorm.Id);
    }

    public string GetTitleName()
    {
        return m_RightLine.GetData<string>(WDB_Title_Rorm.TitleName);
    }

    public int GetTitleMinLevel()
    {
        return m_RightLine.GetData<int>(WDB_Title_Rorm.Level_Min);
    }

    public int GetTitleMaxLevel()
    {
        return m_RightLine.GetData<int>(WDB_Title_Rorm.Level_Max);
    }

    public string GetDesc()
    {
        return m_RightLine.GetData<string>(WDB_Title_Rorm.Desc);
    }

    public int GetPro()
    {
        return m_RightLine.GetData<int>(WDB_Title_Rorm.Pro);
    }

    public int GetSort()
    {
        return m_RightLine.GetData<int>(WDB_Title_Rorm.Sort);
    }

    public int GetTitleType()
    {
        return m_RightLine.GetData<int>(WDB_Title_Rorm.TitleType);
    }

    /// <summary>
    /// Only a stored 1 counts as shown; any other value gives false.
    /// </summary>
    public bool IsShow()
    {
        return (m_RightLine.GetData<int>(WDB_Title_Rorm.IsShow) == 1) ? true : false;
    }

    public int GetConditionNum()
    {
        return m_RightLine.GetData<int>(WDB_Title_Rorm.Condition_Num0);
    }

    /// <summary>
    /// Walks the effect columns in order and stops at the first negative id. Entries are joined as
    /// name+amount plus a space, with a line break after every third. Example: four effects give
    /// "A+10 B+20 C+30 \nD+5 ".
    /// </summary>
    public string GetEffect()
    {
        string ret = string.Empty;
        for (int i = 0; i < WDB_Title_Rorm.Effect.Length; i++)
        {
            int effectId = m_RightLine.GetData<int>(WDB_Title_Rorm.Effect[i]);
            int effectNum = m_RightLine.GetData<int>(WDB_Title_Rorm.num[i]);
            if (effectId < 0) break;

            ret += (CDataMgr.GetPublicEffectString(effectId) + "+" + effectNum + " ");
            if ((i + 1) % 3 == 0)
            {
                ret += "\n";
            }
        }
        return ret;
    }

    /// <summary>
    /// Sums each effect's CEquipItem.GetEffectRate value until the first negative id, then rounds
    /// up: 12.2 becomes 13, and no effects give 0.
    /// </summary>
    public int GetEffectPowerNum()
    {
        int effectRate;
        CDataMgr.EffectRate.GetFieldByName("Treasure", out effectRate);
        float effectPower = 0;
        for (int i = 0; i < WDB_Title_Rorm.Effect.Length; i++)
        {
            int effectId = m_RightLine.GetData<int>(WDB_Title_Rorm.Effect[i]);
            int effectNum = m_RightLine.GetData<int>(WDB_Title_Rorm.num[i]);
            if (effectId < 0) break;
            effectPower += CEquipItem.GetEffectRate(effectId, effectNum, true);
        }
        return (int)System.Math.Ceiling(effectPower);
    }
}

public class TitleManager
{
    /// <summary>
    /// Sort ids in sort-sheet row order; this order decides the order in which entries are added to
    /// the map.
    /// </summary>
    private List<int> m_TitleSort = new List<int>();
    /// <summary>
    /// Maps each sort id to every rule row with that sort, in rule-sheet order.
    /// </summary>
    private Dictionary<int, List<TitleData>> m_TitleDataMap = new Dictionary<int, List<TitleData>>();

    public TitleManager()
    {
        InitSort();
        InitTitleData();
    }


    private void InitSort()
    {
        WDBData sortSheet = CDataMgr.TitleSort;
        int count = sortSheet.GetRecordCount();
        for (int i = 0; i < count; i++)
        {
            int id = sortSheet.GetDataByNumber<int>(i, WDB_Title_Sort.Id);
            m_TitleSort.Add(id);
        }
    }

    /// <summary>
    /// Needs InitSort to have run first; a repeated id in the sort sheet makes Dictionary.Add
    /// throw.
    /// </summary>
    private void InitTitleData()
    {
        m_TitleDataMap.Clear();
        for (int i = 0; i < m_TitleSort.Count; i++)
        {
            List<TitleData> dataList = GetTitleDataListBySort(m_TitleSort[i]);
            m_TitleDataMap.Add(m_TitleSort[i], dataList);
        }
    }

    /// <summary>
    /// Scans the whole rule sheet once per sort, so a row whose sort isn't in the sort sheet never
    /// enters the map.
    /// </summary>
    private List<TitleData> GetTitleDataListBySort(int sort)
    {
        List<TitleData> list = new List<TitleData>();
        WDBData rormSheet = CDataMgr.TitleRorm;
        int recordCount = rormSheet.GetRecordCount();
        for (int i = 0; i < recordCount; i++)
        {
            int rTitleSort = rormSheet.GetDataByNumber<int>(i, WDB_Title_Rorm.Sort);

            if (rTitleSort == sort)
            {
                TitleData data = (new TitleData(rormSheet.GetDataByNumber(i)));
                list.Add(data);
            }
        }
        return list;
    }

    /// <summary>
    /// Returns a new list on each call, empty for an unknown sort. Other sorts are filtered by role
    /// level. For the sort equal to GetGameConfig(212), the titles the client holds decide which
    /// level bands appear.
    /// </summary>
    public List<TitleData> GetTitleListBySort(int sort)
    {
        List<TitleData> newTitleList = new List<TitleData>();
        List<TitleData> titleList;
        m_TitleDataMap.TryGetValue(sort, out titleList);
        if (titleList != null)
        {
            if (sort == CDataMgr.GetGameConfig(212))
            {
                bool haveTitle = false;
                //先查找背包中是否存在，存在则加入列表
                for (int i = 0; i < Singleton<Client>.Instance.TitleList.Count; i++)
                {
                    if (Singleton<Client>.Instance.TitleList[i].TitleSheetLine.GetSort() == sort)
                    {
                        int minLevel = Singleton<Client>.Instance.TitleList[i].TitleSheetLine.GetTitleMinLevel();
                        int maxLevel = Singleton<Client>.Instance.TitleList[i].TitleSheetLine.GetTitleMaxLevel();

                        // Compares the held title's level band with this sort's rows. The scan
                        // stops at the first row whose max level is 0, so rows after it are never
                        // matched.
                        for (int j = 0; j < titleList.Count; j++)
                        {
                            int titleMinLevel = titleList[j].GetTitleMinLevel();
                            int titleMaxLevel = titleList[j].GetTitleMaxLevel();
                            if (titleMaxLevel == 0)
                                break;
                            if (minLevel == titleMinLevel && maxLevel == titleMaxLevel)
                            {
                                newTitleList = AddOnlyTitleToList(titleList[j], newTitleList);
                                haveTitle = true;
                            }
                        }
                    }
                }

                //将0，0的加入列表
                for (int i = 0; i < titleList.Count; i++)
                {
                    int minLevel = titleList[i].GetTitleMinLevel();
                    int maxLevel = titleList[i].GetTitleMaxLevel();
                    // Rows with the band 0..0 appear whatever the level.
                    if (minLevel == 0 && maxLevel == 0)
                    {
                        newTitleList = AddOnlyTitleToList(titleList[i], newTitleList);
                    }
                }

                // When no held title matched, the whole list is rebuilt by level, dropping the
                // 0..0 rows added above (the level filter adds them back). Example: at level 35,
                // rows 1-30, 31-60 and 0-0 give 31-60 and 0-0.
                if (!haveTitle)
                {
                    newTitleList = GetTitleByClientLevel(titleList);
                }
            }
            else
            {
                newTitleList = GetTitleByClientLevel(titleList);
            }
        }
        return newTitleList;
    }

    /// <summary>
    /// Appends addTitle unless a row with the same title id is already present, and returns the
    /// same list it was given.
    /// </summary>
    private List<TitleData> AddOnlyTitleToList(TitleData addTitle, List<TitleData> list)
    {
        bool canAdd = true;
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].GetTitleID() == addTitle.GetTitleID())
            {
                canAdd = false;
            }
        }

        if (canAdd)
        {
            list.Add(addTitle);
        }

        return list;
    }

    private List<TitleData> GetTitleByClientLevel(List<TitleData> titleList)
    {
        List<TitleData> newTitleList = new List<TitleData>();
        for (int i = 0; i < titleList.Count; i++)
        {
            int minLevel = titleList[i].GetTitleMinLevel();
            int maxLevel = titleList[i].GetTitleMaxLevel();
            // Keeps rows whose inclusive band contains the role's level, plus rows with the band
            // 0..0.
            if ((Client.ClientRole.level >= minLevel && Client.ClientRole.level <= maxLevel) || (minLevel == 0 && maxLevel == 0))
            {
                newTitleList.Add(titleList[i]);
            }
        }
        return newTitleList;
    }

    public TitleData GetTitleById(int id)
    {
        TitleData td = null;
        // The break leaves only the inner loop, so if an id appears under more than one sort, a
        // later match replaces the earlier one.
        foreach (KeyValuePair<int, List<TitleData>> pair in m_TitleDataMap)
        {
            for (int i = 0; i < pair.Value.Count; i++)
            {
                int tid = pair.Value[i].GetTitleID();
                if (tid == id)
                {
                    td = pair.Value[i];
                    break;
                }
            }
        }
        if (td == null)
        {
            LKDebug.LogError("can't find title " + id);
        }
        return td;
    }

    /// <summary>
    /// Searches only the filtered list from GetTitleListBySort, so a title hidden by the level or
    /// held-title rules is logged as missing and null is returned.
    /// </summary>
    public TitleData GetTitleByIdAndSort(int id, int sort)
    {
        TitleData td = null;
        List<TitleData> list = GetTitleListBySort(sort);
        for (int i = 0; i < list.Count; i++)
        {
            int tid = list[i].GetTitleID();
            if (tid == id)
            {
                td = list[i];
                break;
            }
        }
        if (td == null)
        {
            LKDebug.LogError("can't find title");
        }
        return td;
    }

    /// <summary>
    /// Picks the row with the highest GetPro in the sort, keeping the earlier row on ties, and
    /// returns its rounded-up effect power. An unknown or empty sort gives -1.
    /// </summary>
    public int GetMaxPowerBySort(int sort)
    {
        List<TitleData> maxEffectList;
        TitleData data = null;
        m_TitleDataMap.TryGetValue(sort, out maxEffectList);
        if (maxEffectList != null)
        {
            for (int i = 0; i < maxEffectList.Count; i++)
            {
                if (data == null)
                {
                    data = maxEffectList[i];
                }
                else
                {
                    if (data.GetPro() < maxEffectList[i].GetPro())
                    {
                        data = maxEffectList[i];
                    }
                }
            }
        }
        if (data != null)
        {
            return data.GetEffectPowerNum();
        }
        return -1;
    }
}
