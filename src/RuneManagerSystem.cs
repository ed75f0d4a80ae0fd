/*
 * Holds the client-side state of the rune and constellation systems and answers UI queries about
 * it from the config tables in CDataMgr. Server data arrives through the Update* methods,
 * GetNewData, InitEqip and the event-raising Do* methods. It lands in RuneDataMap, RedRuneDataMap
 * and consLevelData, and the read methods scan those collections together with the StarSoul, Rune,
 * RuneEffect and RuneResonate sheets. Per-attribute grading funnels through GetRuneEffecLine and
 * the value-band scan in GetColorIndex, whose result drives star counts, star power, resonance
 * bonuses and text colors. Several lookups read CurSelectCons or CurXiLianSlot, so those must be
 * set before the methods that depend on them are called.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using net_protocol;

//命格系统数据管理类
public class RuneManagerSystem
{
    /// <summary>
    /// Server-sent constellation progress; its scene_id and battle_id back MaxSceneId, MaxBattleId
    /// and CheckSceneOpened, and while it is null those report sentinel values or not opened.
    /// </summary>
    public PBConstellationScene ConsScene;
    /// <summary>
    /// Holds newly opened constellation ids until ShowOpenConsTishi shows the first one and empties
    /// the list.
    /// </summary>
    public PBConstellationScene TempScene;
    /// <summary>
    /// Stays -1 until InitEqip runs; Init also stores -1 when no weapon is equipped.
    /// </summary>
    private long mCurEquipID = -1;
    public long CurEqipID
    {
        get
        {
            return mCurEquipID;
        }
    }

    public long RuneStarPower
    {
        get;
        set;
    }

    /// <summary>
    /// Constellation id used as the RuneDataMap key by GetSlotInfo, UpdateEquipSlotAttr and the
    /// one-argument GetResonacelValue; with the default -1 those find a list only if the map holds
    /// key -1.
    /// </summary>
    public int CurSelectCons = -1;

    public int MaxOpenCons = 1;

    // equip id -> List<pb.RuneSlot>
    public Dictionary<int, List<PBRuneSlot>> RuneDataMap = new Dictionary<int, List<PBRuneSlot>>();
    // constellation id -> PBRedRuneSlot
    public Dictionary<int, PBRedRuneSlot> RedRuneDataMap = new Dictionary<int, PBRedRuneSlot>();

    private bool isTipsCell = true;

    public bool IsTipsCell
    {
        get { return isTipsCell; }
        set { isTipsCell = value; }
    }

    /// <summary>
    /// Can be replaced wholesale through ConsLevelData, which accepts null; the readers below check
    /// for null and then behave as if the list were empty.
    /// </summary>
    private List<PBConstellationLevel> consLevelData = new List<PBConstellationLevel>();

    public List<PBConstellationLevel> ConsLevelData
    {
        get { return consLevelData; }
        set { consLevelData = value; }
    }

    /// <summary>
    /// Scans every StarSoul row without breaking, so if several rows share the same SID and
    /// AttributeLV the last one wins; returns null when nothing matches. Level 0, which
    /// GetActiveNum counts as not activated, is read as level 1 so an inactive entry still shows
    /// its first-level data.
    /// </summary>
    public WDBSheetLine GetStarSoulLine(int id, int level)
    {
        if (level == 0)
        {
            level = 1;
        }
        WDBSheetLine line = null;
        for (int i = 0; i < CDataMgr.StarSoul.GetRecordCount(); i++)
        {
            WDBSheetLine tmpLine = CDataMgr.StarSoul.GetData(i);
            if (tmpLine != null && tmpLine.GetData<int>(CStarSoul.SID) == id && tmpLine.GetData<int>(CStarSoul.AttributeLV) == level)
            {
                line = tmpLine;
            }
        }

        return line;
    }

    /// <summary>
    /// Returns the row one level above, or null when either row is missing. For level 0 the current
    /// lookup is clamped to level 1 and the next lookup asks for level 1 as well, so both calls
    /// find the same level-1 row and that row is returned: activation is priced and described by
    /// level 1.
    /// </summary>
    public WDBSheetLine GetNextStarSoulLine(int id, int level)
    {
        WDBSheetLine curLine = GetStarSoulLine(id, level);
        WDBSheetLine nextLine = GetStarSoulLine(id, level + 1);

        if (curLine == null)
        {
            return null;
        }

        if (nextLine == null)
        {
            return null;
        }

        int curLv = curLine.GetData<int>(CStarSoul.AttributeLV);
        int nextLv = nextLine.GetData<int>(CStarSoul.AttributeLV);

        if (curLv <= nextLv)
        {
            return nextLine;
        }
        return null;
    }

    /// <summary>
    /// UpNum of the current level row, or 0 when the row is missing; level 0 reads the level-1 row.
    /// </summary>
    public int GetUpNum(PBConstellationLevel cons)
    {
        WDBSheetLine line = GetStarSoulLine(cons.id, cons.level);

        int upNum = 0;
        if (line != null)
        {
            upNum = line.GetData<int>(CStarSoul.UpNum);
        }

        return upNum;
    }

    /// <summary>
    /// Unlike GetUpNum, a missing next row gives -1 rather than 0, which marks that no higher level
    /// exists in the sheet.
    /// </summary>
    public int GetNextUpNum(PBConstellationLevel cons)
    {
        WDBSheetLine line = GetNextStarSoulLine(cons.id, cons.level);

        int upNum = 0;
        if (line != null)
        {
            upNum = line.GetData<int>(CStarSoul.UpNum);
        }
        else
        {
            return -1;
        }

        return upNum;
    }

    /// <summary>
    /// UpConsume of the next row, i.e. the cost of going from cons.level to cons.level + 1, or of
    /// activating at level 0; -1 when no next row exists.
    /// </summary>
    public int GetUpCost(PBConstellationLevel cons)
    {
        WDBSheetLine line = GetNextStarSoulLine(cons.id, cons.level);

        int upConsume = 0;
        if (line != null)
        {
            upConsume = line.GetData<int>(CStarSoul.UpConsume);
        }
        else
        {
            return -1;
        }

        return upConsume;
    }

    /// <summary>
    /// Empty string when no row matches; level 0 reads the level-1 name.
    /// </summary>
    public string GetName(PBConstellationLevel cons)
    {
        WDBSheetLine line = GetStarSoulLine(cons.id, cons.level);

        string name = string.Empty;
        if (line != null)
        {
            name = line.GetData<string>(CStarSoul.Name);
        }

        return name;
    }

    /// <summary>
    /// Empty string when no row matches; level 0 reads the level-1 icon.
    /// </summary>
    public string GetIcon(PBConstellationLevel cons)
    {
        WDBSheetLine line = GetStarSoulLine(cons.id, cons.level);

        string icon = string.Empty;
        if (line != null)
        {
            icon = line.GetData<string>(CStarSoul.Icon);
        }

        return icon;
    }

    public static int MaxOpenNum = 12;

    /// <summary>
    /// 获取星魂可开启数量
    /// </summary>
    /// <returns></returns>
    public int GetMaxConsNum()
    {
        // Returns the largest SID in the StarSoul sheet, or 0 for an empty sheet; a sheet holding
        // SIDs 1 to 12 gives 12.
        int maxSid = 0;
        for (int i = 0; i < CDataMgr.StarSoul.GetRecordCount(); i++)
        {
            WDBSheetLine line = CDataMgr.StarSoul.GetData(i);
            if (line != null && line.GetData<int>(CStarSoul.SID) >= maxSid)
            {
                maxSid = line.GetData<int>(CStarSoul.SID);
            }
        }

        return maxSid;
    }

    public int GetSidNum(int sid)
    {
        // Counts the StarSoul rows for one SID, i.e. how many levels that entry has in the sheet;
        // an unknown SID gives 0.
        int levelCount = 0;
        for (int i = 0; i < CDataMgr.StarSoul.GetRecordCount(); i++)
        {
            WDBSheetLine line = CDataMgr.StarSoul.GetData(i);
            if (line != null && line.GetData<int>(CStarSoul.SID) == sid)
            {
                levelCount++;
            }
        }

        return levelCount;
    }

    public PBConstellationLevel GetSidPBdata(int sid)
    {

        // This fresh instance is returned only when consLevelData is null; otherwise List.Find
        // replaces it and yields null when no entry has that id.
        PBConstellationLevel data = new PBConstellationLevel();

        if (consLevelData == null)
        {
            return data;
        }

        data = consLevelData.Find(obj =>
        {
            if (obj.id == sid)
            {
                return true;
            }

            return false;
        });

        return data;
    }

    //激活的星魂数,普通星魂
    public int GetActiveNum()
    {
        if (consLevelData == null)
        {
            return 0;
        }

        // Counts entries whose level is non-zero, so an entry at level 0 is not activated.
        int activeNum = 0;
        for (int i = 0; i < consLevelData.Count; i++)
        {
            if (consLevelData[i].level != 0)
            {
                activeNum++;
            }
        }

        return activeNum;
    }

    /// <summary>
    /// Replaces every entry whose id matches pbData.id with pbData itself; an id not already in the
    /// list is not added, and a null list is left as is.
    /// </summary>
    public void GetNewData(PBConstellationLevel pbData)
    {
        if (consLevelData == null)
        {
            return;
        }

        for (int i = 0; i < consLevelData.Count; i++)
        {
            if (consLevelData[i].id == pbData.id)
            {
                consLevelData[i] = pbData;
            }

        }
    }


    /// <summary>
    /// Builds the effect text for the current level row, with level 0 reading level 1.
    /// AttributeID_1 and AttributeID_2 each name an MBuffers row, -1 meaning no attribute, and
    /// their EasyName values fill the templates. Two names use text 47666 with both names and
    /// UpNum, one name uses text 47667 with that name and UpNum, and no names give an empty string.
    /// At level 0, unless isTips is set, the result is further wrapped in text 47660.
    /// </summary>
    public string GetDesc(PBConstellationLevel cons, bool isTips = false)
    {
        WDBSheetLine line = GetStarSoulLine(cons.id, cons.level);

        string eventName = string.Empty;
        string buffName = string.Empty;

        int attributeID_1 = 0;
        int attributeID_2 = 0;
        if (line != null)
        {
            attributeID_1 = line.GetData<int>(CStarSoul.AttributeID_1);
        }
        else
        {
            return string.Empty;
        }
        if (attributeID_1 != -1)
        {
            WDBSheetLine attr_1 = CDataMgr.MBuffers.GetData(attributeID_1);
            if (attr_1 != null)
            {
                eventName = attr_1.GetData<string>(WDB_MBuffer.EasyName);
            }
        }

        if (line != null)
        {
            attributeID_2 = line.GetData<int>(CStarSoul.AttributeID_2);
        }

        if (attributeID_2 != -1)
        {
            WDBSheetLine attr_2 = CDataMgr.MBuffers.GetData(attributeID_2);
            if (attr_2 != null)
            {
                buffName = attr_2.GetData<string>(WDB_MBuffer.EasyName);
            }
        }

        if (!eventName.Equals(string.Empty) && !buffName.Equals(string.Empty))
        {
            if (cons.level == 0 && !isTips)
            {
                return string.Format(CDataMgr.GetText(47660), 
                    (string.Format(CDataMgr.GetText(47666), eventName, buffName, line.GetData<int>(CStarSoul.UpNum))));
            }
            else
            {
                return string.Format(CDataMgr.GetText(47666), eventName, buffName, line.GetData<int>(CStarSoul.UpNum));
            }
        }
        else if (eventName.Equals(string.Empty) && !buffName.Equals(string.Empty)
            || !eventName.Equals(string.Empty) && buffName.Equals(string.Empty))
        {
            if (!eventName.Equals(string.Empty))
            {
                if (cons.level == 0 && !isTips)
                {
                    return string.Format(CDataMgr.GetText(47660), (string.Format(CDataMgr.GetText(47667), eventName, line.GetData<int>(CStarSoul.UpNum))));
                }
                else
                {
                    return string.Format(CDataMgr.GetText(47667), eventName, line.GetData<int>(CStarSoul.UpNum));
                }
            }
            else if (!buffName.Equals(string.Empty))
            {
                if (cons.level == 0 && !isTips)
                {
                    return string.Format(CDataMgr.GetText(47660), (string.Format(CDataMgr.GetText(47667), buffName, line.GetData<int>(CStarSoul.UpNum))));
                }
                else
                {
                    return string.Format(CDataMgr.GetText(47667), buffName, line.GetData<int>(CStarSoul.UpNum));
                }
            }
        }

        return string.Empty;
    }

    public Material GetStarTexture(int star, UITexture texture)
    {
        // Takes the Prefab name from the Constellation row for this star and requests
        // "star/<name>.png" from TextureMgr without resizing, passing the UITexture along.
        string fileName = CDataMgr.Constellation.GetData<string>(star, WDB_Constellation.Prefab) + ".png";
        return Singleton<TextureMgr>.Instance.GetOtherMaterial("star/" + fileName, texture, TextureMgr.TextureResizeType.NotResize);
    }

    /// <summary>
    /// Inserts or overwrites the entry keyed by slot.id, so a repeated message for the same id
    /// replaces the earlier one.
    /// </summary>
    public void UpdateRedRuneSlot(PBRedRuneSlot slot)
    {
        if (RedRuneDataMap.ContainsKey(slot.id))
        {
            RedRuneDataMap[slot.id] = slot;
        }
        else
        {
            RedRuneDataMap.Add(slot.id, slot);
        }
    }

    /// <summary>
    /// 0 when no red rune data exists for the constellation, otherwise the stored slot's
    /// next_level_power_star.
    /// </summary>
    public int GetConRedRuneLevelUpCost(int conId)
    {
        if (!RedRuneDataMap.ContainsKey(conId))
        {
            return 0;
        }

        return RedRuneDataMap[conId].next_level_power_star;
    }

    #region 星魂界面开启

    public bool InZodiacPveScene
    {
        get;
        set;
    }

    public int MaxBattleId
    {
        get
        {
            // -1 when no scene data has been received.
            return ConsScene == null ? -1 : ConsScene.battle_id;
        }
    }

    /// <summary>
    /// True as soon as RuneDataMap holds a list for the id, even an empty one.
    /// </summary>
    public bool CheckStarOpened(int starId)
    {
        if (RuneDataMap.ContainsKey(starId))
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Only scenes whose SceneType column is 8 can be reported open, and the column index is
    /// resolved by name on each call. A stored scene_id of -1 opens every such scene; otherwise ids
    /// up to and including scene_id are open, so scene_id 105 opens 103 and 105 but not 106.
    /// Without scene data the result is false.
    /// </summary>
    public bool CheckSceneOpened(int sceneId)
    {
        if (ConsScene == null)
        {
            return false;
        }

        int fieldIndex;
        CDataMgr.GameScene.GetFieldByName("SceneType", out fieldIndex);
        int sceneType = CDataMgr.GameScene.GetData<int>(sceneId, fieldIndex);
        if (sceneType == 8)
        {
            if (ConsScene.scene_id == -1 || sceneId.CompareTo(ConsScene.scene_id) <= 0)
            {
                return true;
            }
        }

        return false;
    }

    public int MaxSceneId
    {
        get
        {
            // -2 when no scene data exists; this differs from -1, which CheckSceneOpened treats as
            // every scene open.
            return ConsScene == null ? -2 : ConsScene.scene_id;
        }
    }

    /// <summary>
    /// Shows only the first id in open_constellation_ids, as its Name followed by text 30174, then
    /// clears the whole list, so the prompt appears once until the list is filled again and any
    /// further ids in it are dropped.
    /// </summary>
    public void ShowOpenConsTishi()
    {
        if (TempScene != null && TempScene.open_constellation_ids.Count > 0)
        {
            int conId = TempScene.open_constellation_ids[0];
            string conName = CDataMgr.Constellation.GetData<string>(conId, WDB_Constellation.Name);
            string content = string.Format("{0}{1}", conName, CDataMgr.GetText(30174));
            Client.DoTishiCentreWithContent(content, 1);
            TempScene.open_constellation_ids.Clear();
        }
    }

    #endregion
    
    /// <summary>
    /// 命格系列星座
    /// </summary>
    private List<int> m_ConstellationId = new List<int>();
    /// <summary>
    /// Constellation data keyed by ID, filled by InitConstellation; GetConsDataById checks whether
    /// it is empty to choose how to look ids up.
    /// </summary>
    private Dictionary<int, ConstellationData> m_ConstellationDataMap = new Dictionary<int, ConstellationData>();

    /// <summary>
    /// 初始化星座数据
    /// </summary>
    public void InitConstellation()
    {
        // Reads the table in two passes over the same record indexes, so the id at position i in
        // m_ConstellationId pairs with the data built from record i. Both collections are cleared
        // first, so a second call rebuilds rather than appends; Dictionary.Add throws
        // ArgumentException if two records share an ID.
        WDBData mcData = CDataMgr.Constellation;
        int iCount = mcData.GetRecordCount();

        m_ConstellationId.Clear();
        for (int i = 0; i < iCount; i++)
        {
            int id = mcData.GetDataByNumber<int>(i, WDB_Constellation.ID);

            m_ConstellationId.Add(id);
        }

        m_ConstellationDataMap.Clear();
        for (int i = 0; i < m_ConstellationId.Count; i++)
        {
            ConstellationData data = new ConstellationData(mcData.GetDataByNumber(i));

            m_ConstellationDataMap.Add(m_ConstellationId[i], data);
        }
    }

    /// <summary>        
    /// 获取该星座数据           
    /// </summary>     
    /// <param name="id"></param>        
    /// <returns></returns>   
    public ConstellationData GetConsDataById(int id)
    {
        // Ids below 1 are clamped to 1, so 0 or -5 returns constellation 1.
        if (id < 1)
        {
            id = 1;
        }
        // After InitConstellation the map is the only source and an unknown id logs and returns
        // null; before it, each call builds a new ConstellationData straight from the table row
        // and nothing is cached.
        if (m_ConstellationDataMap.Count > 0)
        {
            ConstellationData data;

            if (m_ConstellationDataMap.TryGetValue(id, out data))
            {
                return data;
            }
            Debug.Log("There is not such Constellation.");
            return null;
        }
        else
        {
            ConstellationData data = new ConstellationData(CDataMgr.Constellation.GetData(id));
            return data;
        }
    }

    /// <summary>
    /// 命格系统初始化
    /// </summary>
    /// <param name="equipID"></param>
    public void InitEqip(long equipID)
    {
        // Stores the id exposed as CurEqipID; Init calls this with the weapon's item id or -1.
        mCurEquipID = equipID;
    }

    #region 洗练
    /// <summary>
    /// 洗练进阶状态
    /// </summary>
    private int mAdvanceXiLian;
    public int AdvanceXiLian
    {
        get
        {
            return mAdvanceXiLian;
        }
        set
        {
            mAdvanceXiLian = value;
        }
    }

    private long mCurXiLianItemID;
    public long CurXiLianItemID
    {
        get
        {
            return mCurXiLianItemID;
        }
        set
        {
            mCurXiLianItemID = value;
        }
    }

    private int mCurXiLianSlot = -1;
    public int CurXiLianSlot
    {
        get
        {
            return mCurXiLianSlot;
        }
        set
        {
            mCurXiLianSlot = value;
        }
    }

    private Enum_XiLianType mXiLianType;
    public Enum_XiLianType XiLianType
    {
        get
        {
            return mXiLianType;
        }
        set
        {
            mXiLianType = value;
        }
    }


    private bool mIsLockPress;
    public bool IsLockPress
    {
        get
        {
            return mIsLockPress;
        }
        set
        {
            mIsLockPress = value;
        }
    }

    /// <summary>
    /// Sets item, slot and type together; CurXiLianSlot is the slot GetItem, and through it the
    /// itemid overloads of isGold and GetColor, look up.
    /// </summary>
    public void InitCurXiLianSlot(long itemid, int Slot, Enum_XiLianType type)
    {
        CurXiLianItemID = itemid;
        mCurXiLianSlot = Slot;
        mXiLianType = type;
    }
    #endregion

    #region 传承
    private long mCurHeritageItemID;
    public long CurHerirageItemID
    {
        get
        {
            return mCurHeritageItemID;
        }
        set
        {
            mCurHeritageItemID = value;
        }
    }

    private int mCurHeritageSlot;
    public int CurHeritageSlot
    {
        get
        {
            return mCurHeritageSlot;
        }
        set
        {
            mCurHeritageSlot = value;
        }
    }

    private long mHeritageRightItemID;
    public long HeritageRightItemID
    {
        get
        {
            return mHeritageRightItemID;
        }
        set
        {
            mHeritageRightItemID = value;
        }
    }

    /// <summary>
    /// Sets item and slot together; HeritageRightItemID is set separately through its property.
    /// </summary>
    public void InitCurHeritage(long itemid, int slot)
    {
        mCurHeritageItemID = itemid;
        mCurHeritageSlot = slot;
    }
    #endregion

    #region 红色命格
    /// <summary>
    /// Each Do* method below raises its event only when a handler is attached, because invoking a
    /// null delegate throws NullReferenceException.
    /// </summary>
    public delegate void RedRuneOpen(int constellationId);
    /// <summary>
    /// 红色命格开启
    /// </summary>
    public event RedRuneOpen RedRuneOpenEve;
    public void DoRedRuneOpenEve(int constellationId)
    {
        if (RedRuneOpenEve != null)
        {
            RedRuneOpenEve(constellationId);
        }
    }

    public delegate void RedRuneWash(PBRedRuneSlot slot);
    /// <summary>
    /// 红色命格洗练
    /// </summary>
    public event RedRuneWash RedRuneWashEve;
    public void DoRedRuneWashEve(PBRedRuneSlot slot)
    {
        if (RedRuneWashEve != null)
        {
            RedRuneWashEve(slot);
        }
    }

    public delegate void RedRuneQueryAttr(PBRedRuneSlot slot);
    /// <summary>
    /// 红色命格属性查询
    /// </summary>
    public event RedRuneQueryAttr RedRuneQueryAttrEve;
    public void DoRedRuneQueryAttrEve(PBRedRuneSlot slot)
    {
        if (RedRuneQueryAttrEve != null)
        {
            RedRuneQueryAttrEve(slot);
        }
    }

    public delegate void RedRunePickUpAttr(PBRedRuneSlot val);
    /// <summary>
    /// 红色命格属性捡取
    /// </summary>
    public event RedRunePickUpAttr RedRunePickUpAttrEve;
    public void DoRedRunePickUpAttrEve(PBRedRuneSlot val)
    {
        if (RedRunePickUpAttrEve != null)
        {
            RedRunePickUpAttrEve(val);
        }
    }

    public delegate void RedRuneLevelUp(PBRedRuneSlot slot);
    /// <summary>
    /// 红色命格升级
    /// </summary>
    public event RedRuneLevelUp RedRuneLevelUpEve;
    public void DoRedRuneLevelUpEve(PBRedRuneSlot slot)
    {
        if (RedRuneLevelUpEve != null)
        {
            RedRuneLevelUpEve(slot);
        }
    }

    public delegate void RedRuneLockAttr(S2CRedRuneLockAttr lockAttr);
    /// <summary>
    /// 红色命格属性锁定
    /// </summary>
    public event RedRuneLockAttr RedRuneLockAttrEve;
    public void DoRedRuneLockAttrEve(S2CRedRuneLockAttr lockAttr)
    {
        if (RedRuneLockAttrEve != null)
        {
            RedRuneLockAttrEve(lockAttr);
        }
    }
    #endregion


    #region 共鸣
    private S2CRuneResonanceLevel mResonanceLevel;
    public S2CRuneResonanceLevel ResonanceLevel
    {
        get
        {
            return mResonanceLevel;
        }
        set
        {
            mResonanceLevel = value;
        }
    }

    /// <summary>
    /// 外部调用
    /// </summary>
    /// <param name="val"></param>
    /// <returns></returns>
    public int GetResonacelValue(int val)
    {
        // Reads CurSelectCons of the Client.RuneMgr instance rather than this object's own field;
        // the two agree only when this object is Client.RuneMgr.
        return GetResonacelValue(val, Client.RuneMgr.CurSelectCons);
    }
    /// <summary>
    /// 获得进行共鸣之后的属性
    /// </summary>
    /// <param name="val"></param>
    /// <param name="ConsId"></param>
    /// <returns></returns>
    public int GetResonacelValue(int val, int ConsId)
    {
        // Treats the resonance total as a percentage of val and rounds half up: val 37 with
        // resonance 10 gives 37 × 0.10 + 0.5 = 4.2, floored to 4, and val 25 with resonance 10
        // gives 2.5 + 0.5 = 3. A constellation without runes has resonance 0 and gives 0.
        int Resonacel = GetConsResonacel(ConsId);
        return Mathf.FloorToInt(val * (Resonacel / 100f) + 0.5f);
    }

    /// <summary>
    /// 获得共鸣增益
    /// </summary>
    /// <param name="consId"></param>
    /// <returns></returns>
    public int GetConsResonacel(int consId)
    {
        // Sums the Effect column of the RuneResonate row that GetRightMatchLine returns for each
        // attribute's color index, counting only indexes of 5 or more. Each rune's quality comes
        // from a temporary CItem built from its rune_id. A constellation with no list returns 0.
        List<PBRuneSlot> runes = null; ;
        RuneDataMap.TryGetValue(consId, out runes);

        if (runes == null)
            return 0;

        int val = 0;
        for (int i = 0; i < runes.Count; i++)//5格命格
        {
            for (int j = 0; j < runes[i].rune_attrs.Count; j++)// 共有 10条属性
            {
                int col = Client.RuneMgr.GetColorIndex(
                    new CItem(runes[i].rune_id, 0).GetQuality(),
                    runes[i].rune_attrs[j].effect,
                    runes[i].rune_attrs[j].value);
                // Indexes below 5, including the -1 or 0 that GetColorIndex returns for an
                // unmatched value or missing row, add nothing.
                if (col >= 5)
                {
                    WDBSheetLine line = CDataMgr.GetRightMatchLine(CDataMgr.RuneResonate, CRuneResonateTab.Star, col);
                    if (line != null)
                    {
                        val += line.GetData<int>(CRuneResonateTab.Effect);
                    }
                }
            }
        }
        return val;
    }
    #endregion


    #region 品质
    /// <summary>
    /// Collects the color index of every attribute on every rune that reaches 5 or more, one entry
    /// per qualifying attribute. Unlike GetConsResonacel, all runes are graded with the quality of
    /// the given item. A null list gives an empty list.
    /// </summary>
    public List<int> GetEquipRuneStarNum(CItemProto item, List<PBRuneSlot> runes)
    {
        List<int> col = new List<int>();
        if (runes == null)
            return col;
        for (int i = 0; i < runes.Count; i++)//5格命格
        {
            for (int j = 0; j < runes[i].rune_attrs.Count; j++)// 共有 10条属性
            {
                int index = Client.RuneMgr.GetColorIndex(item.GetQuality(), runes[i].rune_attrs[j].effect, runes[i].rune_attrs[j].value);
                if (index >= 5)
                {
                    col.Add(index);
                }
            }
        }
        return col;
    }

    /// <summary>
    /// Adds the StarPower of the RuneResonate row matched for each index from GetEquipRuneStarNum;
    /// indexes [5, 6, 5] sum the StarPower of the rows matched for 5, 6 and 5.
    /// </summary>
    public int GetRuneStarPower(CItemProto item, List<PBRuneSlot> runes)
    {
        List<int> col = GetEquipRuneStarNum(item, runes);
        int power = 0;
        foreach (int index in col)
        {
            if (index < 5)
            {
                continue;
            }
            power += GetRuneStarQualityStarPower(index);
        }

        return power;
    }

    /// <summary>
    /// 获取该星级对应的星力
    /// </summary>
    /// <param name="starQuality"></param>
    private int GetRuneStarQualityStarPower(int starQuality)
    {
        // 0 when no row is returned for the star value.
        WDBSheetLine line = CDataMgr.GetRightMatchLine(CDataMgr.RuneResonate, CRuneResonateTab.Star, starQuality);
        if (line != null)
        {
            return line.GetData<int>(CRuneResonateTab.StarPower);
        }
        return 0;
    }

    /// <summary>
    /// Looks the runes up by constellation id; no list for the id yields an empty result.
    /// </summary>
    public List<int> GetEquipRuneStarNum(CItemProto item, int consId)
    {
        List<int> col = new List<int>();
        List<PBRuneSlot> runes = null;
        RuneDataMap.TryGetValue(consId, out runes);
        return GetEquipRuneStarNum(item, runes);
    }

    /// <summary>
    /// Same grading as the list overload, restricted to runes whose slot equals the given slot
    /// number.
    /// </summary>
    public List<int> GetEquipRuneStarNum(CItemProto item, int consId, int slot)
    {
        List<int> col = new List<int>();
        List<PBRuneSlot> runes = null;
        RuneDataMap.TryGetValue(consId, out runes);
        if (runes == null)
            return col;
        for (int i = 0; i < runes.Count; i++)//5格命格
        {
            if (runes[i].slot == slot)
            {
                for (int j = 0; j < runes[i].rune_attrs.Count; j++)// 共有 10条属性
                {
                    int index = Client.RuneMgr.GetColorIndex(item.GetQuality(), runes[i].rune_attrs[j].effect, runes[i].rune_attrs[j].value);
                    if (index >= 5)
                    {
                        col.Add(index);
                    }
                }
            }
        }
        return col;
    }
    #endregion

    /// <summary>
    /// 命格初始化
    /// </summary>
    public void Init()
    {
        // Takes the item in the WEAPON slot of the equip bag and stores its item id as the current
        // equip, or -1 when that slot is empty.
        CItem item = Client.Inventory.GetEquipBag().LookItem(EquipSlot.WEAPON);
        if (item != null)
        {
            Client.RuneMgr.InitEqip(item.m_lItemID);
        }
        else
        {
            Client.RuneMgr.InitEqip(-1);
        }
    }

    /// <summary>
    /// Removes the first rune entry with the given slot number from the list stored under the equip
    /// id cast to int; nothing happens when there is no list or no such slot.
    /// </summary>
    public void UpLoadSlot(long equipid, int slot)
    {
        List<PBRuneSlot> slots = null;
        RuneDataMap.TryGetValue((int)equipid, out slots);

        if (slots == null)
            return;

        for (int i = 0; i < slots.Count; i++)
        {
            if (slots[i].slot == slot)
            {
                slots.RemoveAt(i);
                break;
            }
        }
    }

    /// <summary>
    /// Looks first in the Rune_slots of the item found by equipid, then falls back to the
    /// CurSelectCons list in RuneDataMap, which does not use equipid. Returns null when neither
    /// place has the slot.
    /// </summary>
    public PBRuneSlot GetSlotInfo(long equipid, int slot)
    {
        PBRuneSlot retslot = null;
        CItem item = null;
        Client.ItemCollector.FindItem(equipid, out item);
        bool found = false;
        if (item != null)
        {
            for (int i = 0; i < item.Rune_slots.Count; i++)
            {
                if (item.Rune_slots[i].slot == slot)
                {
                    retslot = item.Rune_slots[i];
                    found = true;
                    break;
                }
            }
        }
        if (!found)
        {
            List<PBRuneSlot> slots = null;
            RuneDataMap.TryGetValue(CurSelectCons, out slots);
            if (slots == null)
                return null;
            for (int i = 0; i < slots.Count; i++)
            {
                if (slots[i].slot == slot)
                {
                    retslot = slots[i];
                    break;
                }
            }
        }
        return retslot;
    }

    /// <summary>
    /// Replaces the entry with the same slot number in the list keyed by equip_item_id cast to int,
    /// or appends it when the slot is new; with no list under that key the message is dropped and
    /// no list is created.
    /// </summary>
    public void UpdateSlot(S2CRuneSlot slot)
    {
        List<PBRuneSlot> slots = null;
        RuneDataMap.TryGetValue((int)slot.equip_item_id, out slots);

        if (slots == null)
            return;

        for (int i = 0; i < slots.Count; i++)
        {
            if (slots[i].slot == slot.rune_slot.slot)
            {
                slots[i] = slot.rune_slot;
                return;
            }
        }
        slots.Add(slot.rune_slot);
    }

    /// <summary>
    /// When the equip item is not found, the update is applied to the CurSelectCons list instead.
    /// When it is found, a slot number absent from Rune_slots is not added.
    /// </summary>
    public void UpdateSlotAttr(S2CRuneSlot slot)
    {
        CItem equip = null;
        Client.ItemCollector.FindItem(slot.equip_item_id, out equip);
        if (equip == null)
        {
            UpdateEquipSlotAttr(slot);
            return;
        }

        // Entries are matched by slot number, so only the updated slot is replaced.
        for (int i = 0; i < equip.Rune_slots.Count; i++)
        {
            if (equip.Rune_slots[i].slot == slot.rune_slot.slot)
            {
                equip.Rune_slots[i] = slot.rune_slot;
                break;
            }
        }
    }

    /// <summary>
    /// Replace-only update of the CurSelectCons list: a slot number not already present is ignored,
    /// whereas UpdateSlot appends it.
    /// </summary>
    public void UpdateEquipSlotAttr(S2CRuneSlot slot)
    {
        List<PBRuneSlot> slots = null;
        RuneDataMap.TryGetValue(CurSelectCons, out slots);
        if (slots == null)
            return;

        for (int i = 0; i < slots.Count; i++)
        {
            if (slots[i].slot == slot.rune_slot.slot)
            {
                slots[i] = slot.rune_slot;
                return;
            }
        }
    }


    /// <summary>
    /// 命格：套装ID
    /// </summary>
    /// <param name="slotid"></param>
    public int GetSuitID(int slotid)
    {
        // -1 when the Rune table has no row for the id.
        int suitid = -1;
        WDBSheetLine line = CDataMgr.Rune.GetData(slotid);
        if (line != null)
        {
            suitid = (int)line.GetData(CRuneTableField.SuitID);
        }
        return suitid;
    }

    /// <summary>
    /// 获取套装简称
    /// </summary>
    /// <param name="slotid"></param>
    /// <returns></returns>
    public string GetSuitShortName(int slotid)
    {
        string name = string.Empty;
        WDBSheetLine line = CDataMgr.Rune.GetData(slotid);
        if (line != null)
        {
            name = (string)line.GetData(CRuneTableField.SuitShortName);
        }
        return name;
    }

    /// <summary>
    /// 获取星座对应的红色命格ID
    /// </summary>
    /// <param name="conId"></param>
    /// <returns></returns>
    public int GetRedRuneIdByConId(int conId)
    {
        // Uses the Rune row that GetRightMatchLine returns for the constellation id in the
        // ConstellationID column; -1 when none is returned.
        WDBSheetLine line = CDataMgr.GetRightMatchLine(CDataMgr.Rune, CRuneTableField.ConstellationID, conId);
        if (line != null)
        {
            return line.GetData<int>(CRuneTableField.ID);
        }

        return -1;
    }

    /// <summary>
    /// 获取星座对应的红色命格名称
    /// </summary>
    /// <param name="conId"></param>
    /// <returns></returns>
    public string GetRedRuneNameByConId(int conId)
    {
        // Same row match as GetRedRuneIdByConId, returning its Name or an empty string.
        WDBSheetLine line = CDataMgr.GetRightMatchLine(CDataMgr.Rune, CRuneTableField.ConstellationID, conId);
        if (line != null)
        {
            return line.GetData<string>(CRuneTableField.Name);
        }

        return string.Empty;
    }

    /// <summary>
    /// 获取星座对应的的等级
    /// </summary>
    /// <param name="conId"></param>
    /// <returns></returns>
    public int GetConRedRuneLevel(int conId)
    {
        // Reads the level from the first red rune attribute only; no stored data or an empty
        // attribute list counts as level 0.
        if (!RedRuneDataMap.ContainsKey(conId) || RedRuneDataMap[conId].red_rune_attrs.Count == 0)
        {
            return 0;
        }

        return RedRuneDataMap[conId].red_rune_attrs[0].level;
    }
    /// <summary>
    /// 获取星座命格带等级颜色的名称
    /// </summary>
    /// <param name="conId"></param>
    /// <returns></returns>
    public string GetConRedRuneColorName(int conId, string redRuneName)
    {
        // Produces "<name> Lv.<level>" tinted by GetEffectColorByLevel, so level 15 gives "<name>
        // Lv.15" in the pink band.
        int level = GetConRedRuneLevel(conId);
        return GetEffectColorByLevel(level, redRuneName + " Lv." + level);
    }

    /// <summary>
    /// 获取命格属性字符串
    /// </summary>
    /// <param name="level"></param>
    /// <returns></returns>
    public string GetEffectStringByLevel(int level, PBRuneAttr attr)
    {
        // The text is the effect name from GetPublicEffectString, then "+", then the raw value,
        // tinted by level.
        string retval = CDataMgr.GetPublicEffectString(attr.effect) + "+" + attr.value;
        return GetEffectColorByLevel(level, retval);
    }

    /// <summary>
    /// 获决定属性数值颜色
    /// </summary>
    /// <param name="level"></param>
    /// <param name="effetName"></param>
    /// <returns></returns>
    public string GetEffectColorByLevel(int level, string effetName)
    {
        // Bands by level: below 12 purple, negatives included; 12 to 23 pink; 24 to 34 yellow; 35
        // and above red. Level 24 is therefore yellow and level 35 red.
        if (level < 12)
            effetName = ColorOperation.MakePurpleColor(effetName);
        else if (level >= 12 && level < 24)
            effetName = ColorOperation.MakePinkColor(effetName);
        else if (level >= 24 && level < 35)
            effetName = ColorOperation.MakeYellowColor(effetName);
        else
            effetName = ColorOperation.MakeRedColor(effetName);
        return effetName;
    }

    /// <summary>
    /// 获取这个item所在的套装
    /// </summary>
    /// <param name="itemid"></param>
    /// <returns></returns>
    public ArrayList GetSuit(int itemid)
    {
        // Returns every Rune row sharing itemid's SuitID, itemid's own row included, in table
        // order. An id with no row gives -1, which then matches the rows whose SuitID is -1.
        ArrayList suit = new ArrayList();

        int suitid = GetSuitID(itemid);

        for (int i = 0; i < CDataMgr.Rune.GetRecordCount(); i++)
        {
            WDBSheetLine line = CDataMgr.Rune.GetDataByNumber(i);
            if (line != null)
            {
                int id = (int)line.GetData(CRuneTableField.SuitID);
                if (id == suitid)
                {
                    suit.Add(line);
                }
            }
        }
        return suit;
    }

    /// <summary>
    /// True when any rune in the constellation's list has this rune_id; a constellation with no
    /// list counts as not equipped.
    /// </summary>
    public bool isEquip(int itemid, int consId)
    {
        bool equipped = false;
        List<PBRuneSlot> slots = null;
        RuneDataMap.TryGetValue(consId, out slots);

        if (slots == null)
            return false;
        for (int i = 0; i < slots.Count; i++)
        {
            if (slots[i].rune_id == itemid)
            {
                equipped = true;
                break;
            }
        }

        return equipped;
    }

    /// <summary>
    /// 获取这个item所在的套装显示字符串
    /// </summary>
    /// <param name="itemid"></param>
    /// <returns></returns>
    public ArrayList GetSuitString(int cons, int itemid, bool bColor = false)
    {
        // Lays out the suit's rune names two per entry with three-space padding. With bColor set,
        // each name gets one color tag if isEquip finds it in constellation cons and another if
        // not; without it, only itemid's own name is tagged. For names A, B, C: i=0 sets str to A,
        // i=1 adds "   A   B", i=2 sets str to C, and the odd count then adds "   C".
        ArrayList suit = new ArrayList();
        ArrayList rulelist = Client.RuneMgr.GetSuit(itemid);

        string str = string.Empty;

        for (int i = 0; i < rulelist.Count; i++)
        {
            WDBSheetLine line = rulelist[i] as WDBSheetLine;

            int id = (int)line.GetData(CRuneTableField.ID);
            string name = (string)line.GetData(CRuneTableField.Name);
            if (bColor)
            {
                if (isEquip(id, cons))
                {
                    name = string.Format("[6fff21]{0:s}[-]", name);
                }
                else
                {
                    name = string.Format("[666666]{0:s}[-]", name);
                }
            }
            else
            {
                if (itemid == id)
                {
                    name = string.Format("[6fff21]{0:s}[-]", name);
                }
            }
            if (i % 2 == 0)
            {
                str = name;
            }
            else
            {
                str += "   ";
                str += name;
                str = "   " + str;
                suit.Add(str);
                str = string.Empty;
            }
        }

        if (rulelist.Count % 2 == 1)
        {
            suit.Add("   " + str);
        }

        return suit;
    }

    /// <summary>
    /// 这件装备是否有符文属性
    /// </summary>
    /// <param name="slotid"></param>
    /// <returns></returns>
    public bool HaveEquipEffect(int slotid)
    {
        // Starts as true, so an id with no Rune row counts as having an effect; only a row whose
        // SuitID is -1 gives false.
        bool have = true;
        WDBSheetLine line = CDataMgr.Rune.GetData(slotid);
        if (line != null)
        {
            int suitid = (int)line.GetData(CRuneTableField.SuitID);
            if (suitid == -1)
            {
                have = false;
            }
        }

        return have;
    }

    /// <summary>
    /// 获取一个装备的几件套装
    /// </summary>
    public int GetEquipEffect(int slotid, int consId)
    {
        // Counts distinct rune ids in the constellation's slots whose Rune row shares slotid's
        // SuitID; slots holding runes 101, 102 and 101 of the same suit give 2. Returns -1 when
        // the constellation has no list and 0 when slotid has no Rune row.
        int suitCount = -1;
        ArrayList suitList = new ArrayList();

        WDBSheetLine line = CDataMgr.Rune.GetData(slotid);
        if (line != null)
        {
            int suitid = (int)line.GetData(CRuneTableField.SuitID);
            List<PBRuneSlot> slots = null;
            RuneDataMap.TryGetValue(consId, out slots);

            if (slots == null)
                return -1;
            for (int i = 0; i < slots.Count; i++)
            {
                PBRuneSlot slot = slots[i];
                WDBSheetLine tmpLine = CDataMgr.Rune.GetData(slot.rune_id);
                if (tmpLine != null)
                {
                    int runeid = (int)tmpLine.GetData(CRuneTableField.ID);
                    int id = (int)tmpLine.GetData(CRuneTableField.SuitID);
                    if (suitid == id && !suitList.Contains(runeid))
                    {
                        suitList.Add(runeid);
                    }
                }
            }
        }

        suitCount = suitList.Count;

        return suitCount;
    }

    public CItem GetItem(long itemid)
    {
        CItem item = null;
        // Reads the slot at CurXiLianSlot through GetSlotInfo, so that property must be set first;
        // the returned CItem is a new instance built from the slot's rune_id rather than a stored
        // item.
        PBRuneSlot slot = GetSlotInfo(itemid, CurXiLianSlot);
        if (slot == null)
            return null;

        CItem newItem = new CItem();
        newItem.Init(slot.rune_id, 0, 0, string.Empty, null);
        item = newItem;

        return item;
    }


    /// <summary>
    /// First RuneEffect row whose Effect and Quality both match, or null.
    /// </summary>
    private WDBSheetLine GetRuneEffecLine(int effect, int quality)
    {
        WDBSheetLine retVal = null;
        for (int i = 0; i < CDataMgr.RuneEffect.GetRecordCount(); i++)
        {
            WDBSheetLine line = CDataMgr.RuneEffect.GetDataByNumber(i);
            if (line != null)
            {
                int effectType = (int)line.GetData(CRuneEffectTableField.Effect);
                int qualityType = (int)line.GetData(CRuneEffectTableField.Quality);
                if (effectType == effect && qualityType == quality)
                {
                    retVal = line;
                    break;
                }
            }
        }

        return retVal;
    }

    /// <summary>
    /// Grades val as GetColorIndex does, using the quality of the item from GetItem, and is true
    /// only when the matched band's color value is 6; no item, no effect row or no matching band
    /// gives false.
    /// </summary>
    public bool isGold(long itemid, int effect, int val)
    {
        bool gold = false;
        CItem item = GetItem(itemid);

        WDBSheetLine line = item != null ? GetRuneEffecLine(effect, item.GetQuality()) : null;
        if (line != null && item != null)
        {
            int col = -1;
            for (int i = 0; i < CRuneEffectTableField.MAX_PARAM_COUNT; i++)
            {
                int begin = (int)line.GetData(CRuneEffectTableField.PercentParam[i, 0]);
                int end = (int)line.GetData(CRuneEffectTableField.PercentParam[i, 1]);
                int c = (int)line.GetData(CRuneEffectTableField.PercentParam[i, 2]);
                if (val >= begin && val <= end)
                {
                    col = c;
                    break;
                }
            }
            if (col == 6)
            {
                gold = true;
            }
        }
        return gold;
    }

    /// <summary>
    /// Same band test with the quality passed in directly.
    /// </summary>
    public bool isGold(int quanlity, int effect, int val)
    {
        bool gold = false;
        WDBSheetLine line = GetRuneEffecLine(effect, quanlity);
        if (line != null)
        {
            int col = -1;
            for (int i = 0; i < CRuneEffectTableField.MAX_PARAM_COUNT; i++)
            {
                int begin = (int)line.GetData(CRuneEffectTableField.PercentParam[i, 0]);
                int end = (int)line.GetData(CRuneEffectTableField.PercentParam[i, 1]);
                int c = (int)line.GetData(CRuneEffectTableField.PercentParam[i, 2]);
                if (val >= begin && val <= end)
                {
                    col = c;
                    break;
                }
            }
            if (col == 6)
            {
                gold = true;
            }
        }
        return gold;
    }

    /// <summary>
    /// Each RuneEffect row carries up to MAX_PARAM_COUNT bands of inclusive begin, end and color,
    /// and the first band containing val wins: bands [1,10]→3 and [11,20]→5 give 5 for val 15 and 3
    /// for val 10. Returns -1 when no band contains val and 0 when no row exists, both below the
    /// threshold of 5 used for star counts and resonance.
    /// </summary>
    public int GetColorIndex(int quality, int effect, int val)
    {
        WDBSheetLine line = GetRuneEffecLine(effect, quality);
        if (line != null)
        {
            int col = -1;
            for (int i = 0; i < CRuneEffectTableField.MAX_PARAM_COUNT; i++)
            {
                int begin = (int)line.GetData(CRuneEffectTableField.PercentParam[i, 0]);
                int end = (int)line.GetData(CRuneEffectTableField.PercentParam[i, 1]);
                int c = (int)line.GetData(CRuneEffectTableField.PercentParam[i, 2]);
                if (val >= begin && val <= end)
                {
                    col = c;
                    break;
                }
            }
            return col;
        }
        return 0;
    }
    /// <summary>
    /// Maps the band's color value to a display color: 3 to green, and 4, 5, 6 and 9 to the
    /// UNCOMMON, RARE, EPIC and HEIRLOOM quality colors; any other value, no band or no row leaves
    /// white.
    /// </summary>
    public Color GetColor(int quality, int effect, int val)
    {
        Color retcolor = Color.white;

        WDBSheetLine line = GetRuneEffecLine(effect, quality);
        if (line != null)
        {
            int col = -1;
            for (int i = 0; i < CRuneEffectTableField.MAX_PARAM_COUNT; i++)
            {
                int begin = (int)line.GetData(CRuneEffectTableField.PercentParam[i, 0]);
                int end = (int)line.GetData(CRuneEffectTableField.PercentParam[i, 1]);
                int c = (int)line.GetData(CRuneEffectTableField.PercentParam[i, 2]);
                if (val >= begin && val <= end)
                {
                    col = c;
                    break;
                }
            }
            if (col == 3)
            {
                retcolor = Color.green;
            }
            else if (col == 4)
            {
                retcolor = CItemProto.QualityColor[(int)ItemQuality.UNCOMMON];
            }
            else if (col == 5)
            {
                retcolor = CItemProto.QualityColor[(int)ItemQuality.RARE];
            }
            else if (col == 6)
            {
                retcolor = CItemProto.QualityColor[(int)ItemQuality.EPIC];
            }
            else if (col == 9)
            {
                retcolor = CItemProto.QualityColor[(int)ItemQuality.HEIRLOOM];
            }
        }

        return retcolor;
    }
    /// <summary>
    /// Same mapping, taking the quality from the item GetItem builds for the CurXiLianSlot slot of
    /// itemid.
    /// </summary>
    public Color GetColor(long itemid, int effect, int val)
    {
        Color retcolor = Color.white;
        CItem item = GetItem(itemid);

        WDBSheetLine line = item != null ? GetRuneEffecLine(effect, item.GetQuality()) : null;
        if (line != null && item != null)
        {
            int col = -1;
            for (int i = 0; i < CRuneEffectTableField.MAX_PARAM_COUNT; i++)
            {
                int begin = (int)line.GetData(CRuneEffectTableField.PercentParam[i, 0]);
                int end = (int)line.GetData(CRuneEffectTableField.PercentParam[i, 1]);
                int c = (int)line.GetData(CRuneEffectTableField.PercentParam[i, 2]);
                if (val >= begin && val <= end)
                {
                    col = c;
                    break;
                }
            }
            if (col == 3)
            {
                retcolor = Color.green;
            }
            else if (col == 4)
            {
                retcolor = CItemProto.QualityColor[(int)ItemQuality.UNCOMMON];
            }
            else if (col == 5)
            {
                retcolor = CItemProto.QualityColor[(int)ItemQuality.RARE];
            }
            else if (col == 6)
            {
                retcolor = CItemProto.QualityColor[(int)ItemQuality.EPIC];
            }
            else if (col == 9)
            {
                retcolor = CItemProto.QualityColor[(int)ItemQuality.HEIRLOOM];
            }
        }

        return retcolor;
    }


    /// <summary>
    /// 判断是否领取这个星座的命格
    /// </summary>
    /// <param name="ConsId"></param>
    /// <returns></returns>
    public bool HaveGetThisCons(int ConsId)
    {
        // True when RuneDataMap holds any list for the constellation, even an empty one; this is
        // the same test as CheckStarOpened.
        List<PBRuneSlot> slots = null;
        RuneDataMap.TryGetValue(ConsId, out slots);

        if (slots != null)
            return true;
        return false;
    }

}
