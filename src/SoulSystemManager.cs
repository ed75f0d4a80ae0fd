/*
 * Holds client-side state for the soul collection feature and derives data from the config tables.
 * It stores server messages for sneak, revenge and contract, plus counters and flags that other
 * code sets. Setting SoulID reparses that ghost's companion monsters into MonsterList. City
 * selects the SoulCity row that Init and GetSoulPos read, so it must be set before calling them.
 * Init fills entry, NPC, soul and refresh positions and the quality color table. GetSoulMaxQuality
 * reduces a list of soul ids to the highest-star soul per card, and IsAqire uses that to test
 * whether the collection holds the contract's challenge card at or above its star.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using net_protocol;

/// <summary>
/// Pairs a localized quality name with the color used to draw it; InitColor and GetSoulGolorInfo
/// build these.
/// </summary>
public class CColorInfo
{
    public string strColorName;
    public Color color;
    public CColorInfo(string strName, Color color)
    {
        strColorName = strName;
        this.color = color;
    }
};

public class SoulSystemManager
{
    /// <summary>
    /// Each channel is a 0-255 value scaled to Unity's 0-1 range, and every color uses alpha 0.8.
    /// </summary>
    static Color WHITECOLOR = new Color(1f, 1f, 1f, 0.8f);
    static Color GREENCOLOR = new Color(121f / 255f, 229f / 255f, 57f / 255f, 0.8f);
    static Color BULECOLOR = new Color(22f / 255f, 122f / 255f, 246f / 255f, 0.8f);
    static Color PURPLECOLOR = new Color(200f / 255f, 34f / 255f, 224f / 255f, 0.8f);
    static Color ORANGECOLOR = new Color(255f / 255f, 151f / 255f, 54f / 255f, 0.8f);
    static Color GOLDCOLOR = new Color(240f / 255f, 218f / 255f, 20f / 255f, 0.8f);
    static Color REDCOLOR = new Color(207f / 255f, 43f / 255f, 5f / 255f, 0.8f);

    List<int> ghostIdList = null;
    public List<int> GhostIdList
    {
        set { ghostIdList = value; }
        get { return ghostIdList; }
    }

    private int battleGhostPower;
    public int BattleGhostPower
    {
        set { battleGhostPower = value; }
        get { return battleGhostPower; }
    }

    bool isBattleEnd = false;
    public bool IsBattleEnd
    {
        set { isBattleEnd = value; }
        get { return isBattleEnd; }
    }

    /// <summary>
    /// Cleared and refilled in place by InitOtherMonster each time SoulID is assigned.
    /// </summary>
    List<COtherMonster> m_MonsterList = new List<COtherMonster>();

    List<S2CSoulCollectBattleDefendResult> soulRevengeList = null;
    public List<S2CSoulCollectBattleDefendResult> SoulRevengeList
    {
        set { soulRevengeList = value; }
        get { return soulRevengeList; }
    }

    S2CSoulCollectBattleMatch soulSneak = null;
    public S2CSoulCollectBattleMatch SoulSneak
    {
        set { soulSneak = value; }
        get { return soulSneak; }
    }

    public int SoulSneakCount
    {
        set { soulSneakCount = value; }
        get { return soulSneakCount; }
    }

    public int SoulRevengeCount
    {
        set { soulRevengeCount = value; }
        get { return soulRevengeCount; }
    }

    int soulSneakCount = 0;
    int soulRevengeCount = 0;

    /// <summary>
    /// Param is in minutes, so a Param of 30 gives 1800 seconds. A missing config id gives 0.
    /// </summary>
    public float GetTotalTime(int id)
    {
        WDBSheetLine record = CDataMgr.GameConfig.GetData(id);
        if (record != null)
        {
            return record.GetData<int>(WDB_GameConfig.Param) * 60; //配置表读出来的单位为分钟，这里需要返回秒
        }
        return 0;
    }

    bool m_bShowNpcImg = false;
    public bool ShowNpcImg { get { return m_bShowNpcImg; } set { m_bShowNpcImg = value; } }

    int m_iSoulID = 0;
    public int SoulID
    {
        get
        {
            return m_iSoulID;
        }
        set
        {
            m_iSoulID = value;
            // Every assignment reparses the ghost row, so even reassigning the same id clears and
            // rebuilds MonsterList.
            InitOtherMonster(m_iSoulID);
        }
    }

    public List<COtherMonster> MonsterList
    {
        get
        {
            return m_MonsterList;
        }
        set
        {
            m_MonsterList = value;
        }
    }

    public EnumSoulSneakState CurrenSneakState = EnumSoulSneakState.None;

    S2CSoulContract mSoulContract = null;
    public S2CSoulContract SoulContract
    {
        get
        {
            return mSoulContract;
        }
        set
        {
            mSoulContract = value;
        }
    }


    /// <summary>
    /// Returns false when there is no contract, challenge_soul is zero or negative, the ghost row
    /// is missing, or no collected soul shares the challenge soul's card. Otherwise it compares
    /// stars: a required star of 3 against a best collected star of 4 gives true.
    /// </summary>
    public bool IsAqire()
    {
        bool result = false;
        if (mSoulContract == null || mSoulContract.challenge_soul <= 0)
        {
            return false;
        }
        // The collection list comes from the contract held by Client.SoulManager, while the
        // challenge soul comes from this instance's mSoulContract. The two are the same object
        // only when this instance is Client.SoulManager.
        ArrayList cardlist = Client.SoulManager.GetSoulMaxQuality(Client.SoulManager.SoulContract.collections);
        WDBSheetLine record = CDataMgr.Ghost.GetData(mSoulContract.challenge_soul);
        if (record != null)
        {
            int cardId = record.GetData<int>(WDB_GhostField.CardID);
            int maxStar = record.GetData<int>(WDB_GhostField.Star);
            // cardlist holds at most one entry per card, so the first match decides the result and
            // the loop stops.
            for (int i = 0; i < cardlist.Count; i++)
            {
                SoulInfo soulInfo = cardlist[i] as SoulInfo;
                if (soulInfo.CardID == cardId)
                {
                    if (maxStar <= soulInfo.MaxStar)
                    {
                        result = true;
                    }
                    else
                    {
                        result = false;
                    }
                    break;
                }
            }
        }
        return result;
    }

    /// <summary>
    /// Defaults to city row 1. Every SoulCity lookup in GetSoulPos and Init is keyed by this value.
    /// </summary>
    int m_iCity = 1;
    public int City
    {
        set
        {
            m_iCity = value;
        }
        get
        {
	        return m_iCity;
        }
    }

    public CNpcInfo NpcInfo = new CNpcInfo();
    public List<Vector3> SoulPosList = new List<Vector3>();
    public Vector3 EnterPos;
    public Vector3 RefreshPos;

    /// <summary>
    /// Stays -1 until Init reads the city's SceneID.
    /// </summary>
    public int BattleSceneID = -1;

    /// <summary>
    /// Keys are quality levels 1 to 7, filled by InitColor.
    /// </summary>
    public Dictionary<int, CColorInfo> ColorDic = new Dictionary<int, CColorInfo>();

    public void InitOtherMonster(int soulId)
    {
        string otherMonsterStr = CDataMgr.Ghost.GetData<string>(soulId, WDB_GhostField.OtherMonster);
        // Format is "id:count;id:count" and count defaults to 1. Empty entries, such as after a
        // trailing ';' or from an empty field, are skipped.
        string[] monsters = otherMonsterStr.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
        // Goes through the property, so it empties whichever list was last assigned to
        // MonsterList, including one supplied from outside.
        MonsterList.Clear();
        for (int i = 0; i < monsters.Length; i++)
        {
            string[] monster = monsters[i].Split(':');
            if (monster.Length > 0)
            {
                int num = 1;
                // An entry "5:2" gives monster 5 with count 2, and "7" gives monster 7 with count
                // 1. Non-numeric text makes Convert.ToInt32 throw a FormatException.
                int monsterId = Convert.ToInt32(monster[0]);
                if (monster.Length > 1)
                {
                    num = Convert.ToInt32(monster[1]);
                }
                COtherMonster otherMonster = new COtherMonster();
                otherMonster.MonsterID = monsterId;
                otherMonster.Number = num;
                MonsterList.Add(otherMonster);
            }
        }
    }
    /// <summary>
    /// The city's "x:y" battle position is the boss spot. Non-boss souls get a random integer
    /// offset around it.
    /// </summary>
    public Vector3 GetSoulPos(bool isBoss)
    {
        Vector3 v3 = Vector3.zero;
        string strBattlePos = CDataMgr.SoulCity.GetData<string>(m_iCity, WDB_SoulCityField.SoulBattlePos);
        string[] cityPos = strBattlePos.Split(':');
        v3 = new Vector3(Convert.ToInt32(cityPos[0]), Convert.ToInt32(cityPos[1]), 0);
        if (!isBoss)
        {
            int radiusX = Convert.ToInt32(CDataMgr.SoulCity.GetData<float>(m_iCity, WDB_SoulCityField.SoulBattleRadiusX));
            int radiusY = Convert.ToInt32(CDataMgr.SoulCity.GetData<float>(m_iCity, WDB_SoulCityField.SoulBattleRadiusY));
            // With int arguments, Random.Range excludes the maximum, so the offset lies in [-r,
            // r-1]; a radius of 0 gives 0. Convert.ToInt32 on a float rounds to nearest-even, so a
            // radius of 2.5 becomes 2 and 2.6 becomes 3.
            float randomX = UnityEngine.Random.Range(-radiusX, radiusX);
            float randomY = UnityEngine.Random.Range(-radiusY, radiusY);
            v3 += new Vector3(randomX, randomY);
        }
        return v3;
    }

    /// <summary>
    /// Every position field is an "x:y" string truncated to whole numbers, with z set to 0.
    /// </summary>
    public void Init()
    {
        string strEnterPos = CDataMgr.SoulCity.GetData<string>(m_iCity, WDB_SoulCityField.EnterPos);
        string[] enterPos = strEnterPos.Split(':');
        EnterPos = new Vector3(Convert.ToInt32(enterPos[0]), Convert.ToInt32(enterPos[1]), 0);

        string strNpcPos = CDataMgr.SoulCity.GetData<string>(m_iCity, WDB_SoulCityField.NpcPos);
        string[] npcPos = strNpcPos.Split(':');
        Vector3 tmpPos = new Vector3(Convert.ToInt32(npcPos[0]), Convert.ToInt32(npcPos[1]), 0);

        string strNpcAnim1 = CDataMgr.SoulCity.GetData<string>(m_iCity, WDB_SoulCityField.NpcAnim1);
        string strNpcAnim2 = CDataMgr.SoulCity.GetData<string>(m_iCity, WDB_SoulCityField.NpcAnim2);
        float fNpcScale = CDataMgr.SoulCity.GetData<float>(m_iCity, WDB_SoulCityField.NpcScale);

        NpcInfo.Pos = tmpPos;
        NpcInfo.Anim1 = strNpcAnim1;
        NpcInfo.Anim2 = strNpcAnim2;
        NpcInfo.Scale = fNpcScale;

        // Appends MAXSOUL positions without clearing, so index i matches Souls[i] only on the
        // first call.
        for (int i = 0; i < WDB_SoulCityField.MAXSOUL; i++)
        {
            strNpcPos = CDataMgr.SoulCity.GetData<string>(m_iCity, WDB_SoulCityField.Souls[i]);
            npcPos = strNpcPos.Split(':');
            SoulPosList.Add(new Vector3(Convert.ToInt32(npcPos[0]), Convert.ToInt32(npcPos[1]), 0));
        }

        string strRefreshPos = CDataMgr.SoulCity.GetData<string>(m_iCity, WDB_SoulCityField.RefreshPos);
        string[] refreshPos = strRefreshPos.Split(':');
        RefreshPos = new Vector3(Convert.ToInt32(refreshPos[0]), Convert.ToInt32(refreshPos[1]), 0);

        BattleSceneID = CDataMgr.SoulCity.GetData<int>(m_iCity, WDB_SoulCityField.SceneID);

        // InitColor uses Dictionary.Add, so calling Init a second time on the same instance throws
        // ArgumentException for key 1.
        InitColor();
    }

    /// <summary>
    /// Text ids are consecutive from 10302: quality n uses text 10302 + n - 1. Note that 6 maps to
    /// red and 7 to gold.
    /// </summary>
    public void InitColor()
    {
        int startIndex = 10302;
        ColorDic.Add(1, new CColorInfo(CDataMgr.GetText(startIndex), CItemData.WhiteColor));
        ColorDic.Add(2, new CColorInfo(CDataMgr.GetText(startIndex + 1), CItemData.GreenColor));
        ColorDic.Add(3, new CColorInfo(CDataMgr.GetText(startIndex + 2), CItemData.BlueColor));
        ColorDic.Add(4, new CColorInfo(CDataMgr.GetText(startIndex + 3), CItemData.PurpleColor));
        ColorDic.Add(5, new CColorInfo(CDataMgr.GetText(startIndex + 4), CItemData.OrangeColor));
        ColorDic.Add(6, new CColorInfo(CDataMgr.GetText(startIndex + 5), CItemData.RedColor));
        ColorDic.Add(7, new CColorInfo(CDataMgr.GetText(startIndex + 6), CItemData.GoldColor));
    }

    /// <summary>
    /// Returns null for ids outside 1 to 7, or before InitColor has run.
    /// </summary>
    public CColorInfo GetGolorInfo(int ID)
    {
        if (ColorDic.ContainsKey(ID))
        {
            return ColorDic[ID];
        }
        return null;
    }

    /// <summary>
    /// Uses the same text id scheme as InitColor but takes its color from ColorOperation: quality 3
    /// uses text 10304. A fresh CItem with count 0 is built only to read the ghost's quality.
    /// </summary>
    public CColorInfo GetSoulGolorInfo(int soulId)
    {
        int startIndex = 10302;
        CItem sItem = new CItem(soulId, 0);
        int iQuality = sItem.ConstGhost.GetQualityLevel();
        Color color = ColorOperation.GetNameColorByQuality(iQuality);
        return new CColorInfo(CDataMgr.GetText((startIndex + iQuality - 1)), color);
    }

    /// <summary>
    /// Result is one SoulInfo per card, the one with the highest star, sorted by ascending star.
    /// Example: souls of card 5 with stars 2, 4 and 3 reduce to the star-4 soul.
    /// </summary>
    public ArrayList GetSoulMaxQuality(List<int> lst)
    {
        Dictionary<int, ArrayList> resultList = new Dictionary<int, ArrayList>();
        // Seeds an empty list for every GhostCard row so that every card id is a key. A duplicate
        // CardID in that table makes Add throw.
        for (int i = 0; i < CDataMgr.GhostCard.GetRecordCount(); i++)
        {
            WDBSheetLine record = CDataMgr.GhostCard.GetDataByNumber(i);
            if (record != null)
            {
                resultList.Add(record.GetData<int>(WDB_GhostCard.CardID), new ArrayList());
            }
        }
        for (int i = 0; i < lst.Count; i++)
        {
            int soulId = lst[i];
            WDBSheetLine record = CDataMgr.Ghost.GetData(soulId);
            if (record != null)
            {
                int cardId = record.GetData<int>(WDB_GhostField.CardID);
                int star = record.GetData<int>(WDB_GhostField.Star);
                int id = record.GetData<int>(WDB_GhostField.ID);
                string name = CDataMgr.Ghost.GetData<string>(id, WDB_GhostField.Name);
                SoulInfo soulInfo = new SoulInfo();
                soulInfo.SoulId = id;
                soulInfo.CardID = cardId;
                soulInfo.MaxStar = star;
                soulInfo.Name = name;
                // A ghost whose CardID has no GhostCard row throws KeyNotFoundException here. Ids
                // with no Ghost row are skipped.
                resultList[cardId].Add(soulInfo);
            }
        }
        foreach (ArrayList al in resultList.Values)
        {
            CompareCMonsterCard comparer = new CompareCMonsterCard();
            al.Sort(comparer);
        }

        ArrayList cardList = new ArrayList();
        foreach (KeyValuePair<int, ArrayList> kv in resultList)
        {
            if (kv.Value.Count > 0)
            {
                // After the ascending sort the last element has the highest star. ArrayList.Sort
                // is unstable, so among equal stars the chosen soul is not fixed.
                SoulInfo soulInfo = kv.Value[kv.Value.Count - 1] as SoulInfo;
                cardList.Add(soulInfo);
            }
        }
        CompareCMonsterCard cc = new CompareCMonsterCard();
        // Orders the per-card winners by ascending star. Cards with no collected soul were already
        // left out.
        cardList.Sort(cc);

        return cardList;
    }

    /// <summary>
    /// Orders SoulInfo entries by ascending MaxStar only, treating equal stars as equal. Any
    /// non-SoulInfo argument makes the cast throw InvalidCastException.
    /// </summary>
    public class CompareCMonsterCard : IComparer
    {
        int IComparer.Compare(System.Object arg0, System.Object arg1)
        {
            int result = 0;
            SoulInfo s1 = (SoulInfo)arg0;
            SoulInfo s2 = (SoulInfo)arg1;
            if (s1.MaxStar == s2.MaxStar)
            {
                result = 0;
            }
            else if (s1.MaxStar > s2.MaxStar)
            {
                result = 1;
            }
            else if (s1.MaxStar < s2.MaxStar)
            {
                result = -1;
            }
            return result;
        }
    }
}
