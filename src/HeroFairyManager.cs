/*
 * Describes one companion for the UI: its level, star, quality, skill, unlock rule and summed
 * effects, all read through CDataMgr from the Fairy, FairyLevel, FairySteps and FairyEquip tables.
 * A CFairy is built either as a locked default (star 1, level 0, no equipment) or from the
 * server's PBFairy, which marks it unlocked. Star data lives in FairySteps rows matched by fairy
 * id and step number. NextStar falls back to the current star when no next row exists, and
 * IsMaxStar and the next-star properties rely on that fallback. Effects from levels, stars and
 * equipment are merged with EffectAndNum.CombineEffects.
 */
using System.Collections.Generic;
using net_protocol;

public class CFairy
{
    /// <param name="fairyId">伙伴Id</param>
    public CFairy(int fairyId)
    {
        mFairyId = fairyId;
        mStar = 1;
        mLevel = 0;
        mEquips = new List<PBFairyEquipItem>();
        mUnlock = false;
    }

    /// <summary>
    /// Keeps the server's equipItems list object as mEquips rather than copying it.
    /// </summary>
    public CFairy(PBFairy fairyInfo)
    {
        mFairyId = fairyInfo.fairy_id;
        mStar = fairyInfo.star;
        mLevel = fairyInfo.level;
        mEquips = fairyInfo.equipItems;
        mUnlock = true;
    }

    public int Level { get { return mLevel; } }
    /// <summary>
    /// Builds a new list on each call holding the slot position of every equipped piece, in mEquips
    /// order.
    /// </summary>
    public List<int> EquipPoss
    {
        get
        {
            List<int> list = new List<int>();
            for (int i = 0; i < mEquips.Count; ++i)
            {
                list.Add(mEquips[i].pos);
            }
            return list;
        }
    }
    /// <summary>
    /// 跟旧的装备可能不一样
    /// </summary>
    List<int> GetNowEquipEquips()
    {
        // Keeps each entry of the next-level equipment list whose slot index is among the equipped
        // positions. With needed [101, 102, 103] and positions [0, 2], the result is [101, 103].
        List<int> pos = EquipPoss;
        List<int> res = new List<int>();
        List<int> needequips = GetNextLevelNeedEquips();
        for (int i = 0; i < needequips.Count; ++i)
        {
            if (pos.Contains(i))
            {
                res.Add(needequips[i]);
            }
        }
        return res;
    }
    public bool IsUnlock { get { return mUnlock; } }
    /// <summary>
    /// True when FairyLevel has no row for level + 1; for example, level 10 is max when the table
    /// ends at 10.
    /// </summary>
    public bool IsMaxLevel
    {
        get
        {
            int nextLv = mLevel + 1;
            return CDataMgr.FairyLevel.GetData(nextLv) == null;
        }
    }
    public int CurrentStar
    {
        get { return mStar; }
    }
    public bool IsMaxStar
    {
        get
        {
            if (NextStar == CurrentStar)
            {
                return true;
            }
            return false;
        }
    }
    /// <summary>
    /// Scans every FairySteps row for one with this fairy's id and step current + 1. If there is no
    /// such row, the current star is returned, which is exactly what IsMaxStar tests for.
    /// </summary>
    public int NextStar
    {
        get
        {
            int nextStar = CurrentStar + 1;
            var db = CDataMgr.FairySteps;
            int maxrow = db.GetRecordCount();
            for (int i = 0; i < maxrow; ++i)
            {
                int fairyId = db.GetDataByNumber<int>(i, WDB_FairySteps.FairyId);
                if (fairyId != FairyId)
                {
                    continue;
                }
                int step = db.GetDataByNumber<int>(i, WDB_FairySteps.Steps);
                if (step == nextStar)
                {
                    return nextStar;
                }
            }
            return CurrentStar;
        }
    }
    public int FairyId { get { return mFairyId; } }
    public string Name { get { return CDataMgr.Fairy.GetData<string>(FairyId, WDB_Fairy.Name); } }
    /// <summary>
    /// Colours the name by the quality on the current star's row, so a star rise can change the
    /// colour.
    /// </summary>
    public string ColorName { get { return ColorOperation.GetColorStringByQuality(Name, FairyNowQuality); } }
    /// <summary>
    /// Appends the level only when it is above zero; level 3 gives the coloured name followed by
    /// "+3".
    /// </summary>
    public string ColorNameLevel
    {
        get
        {
            if (Level > 0)
            {
                return ColorName + "+" + Level;
            }
            return ColorName;
        }
    }
    public string Icon { get { return CDataMgr.Fairy.GetData<string>(FairyId, WDB_Fairy.Icon); } }
    public int UnlockTree { get { return CDataMgr.Fairy.GetData<int>(FairyId, WDB_Fairy.TreeId); } }
    /// <summary>
    /// A positive tree id means the condition is that tree's description. Otherwise it is built
    /// from text 47107, the required item's coloured name, "*" and the required count.
    /// </summary>
    public string UnlockCondition
    {
        get
        {
            if (UnlockTree > 0)
            {
                return CDataMgr.FairyTree.GetData<string>(UnlockTree, WDB_FairyTree.Desc);
            }
            CItem item = new CItem(UnloclItem, 0);
            return CDataMgr.GetText(47107) + item.GetColorName() + "*" + UnloclItemCount;
        }
    }
    public int UnloclItem { get { return CDataMgr.Fairy.GetData<int>(FairyId, WDB_Fairy.ItemId); } }
    public int UnloclItemCount { get { return CDataMgr.Fairy.GetData<int>(FairyId, WDB_Fairy.ItemNum); } }
    /// <summary>
    /// Compares the main bag's count of the unlock item with the required number; holding exactly
    /// that number is enough.
    /// </summary>
    public bool ItemCanUnlock
    {
        get
        {
            int hasnum = Client.Inventory.GetMainBag().GetItemCountByItemId(UnloclItem);
            if (hasnum >= UnloclItemCount)
            {
                return true;
            }
            return false;
        }
    }
    /// <summary>
    /// Falls back to 1 when FairyLevel has no row for the current level, e.g. level 0 when the
    /// table starts at 1.
    /// </summary>
    public int CurrentSkillLevel
    {
        get
        {
            if (CDataMgr.FairyLevel.GetData(mLevel) == null)
            {
                return 1;
            }
            return CDataMgr.FairyLevel.GetData<int>(mLevel, WDB_FairyLevel.SkillLevel);
        }
    }
    /// <summary>
    /// At max level the next value equals the current one, so the UI shows no change.
    /// </summary>
    public int NextSkillLevel
    {
        get
        {
            if (IsMaxLevel)
            {
                return CurrentSkillLevel;
            }
            return CDataMgr.FairyLevel.GetData<int>(mLevel + 1, WDB_FairyLevel.SkillLevel);
        }
    }

    /// <summary>
    /// 下一等级的装备（索引下一等级的装备，而可能装备没更新到，所以不一定跟当前装备的对应起来）
    /// </summary>
    public List<int> GetNextLevelNeedEquips()
    {
        // At max level the current level's list is returned instead, so callers always receive a
        // list of MAX_EQUIP entries.
        if (IsMaxLevel)
        {
            return GetLevelNeedEquips(mLevel);
        }
        int nextLevel = mLevel + 1;
        return GetLevelNeedEquips(nextLevel);
    }

    /// <summary>
    /// 指定等级下的装备
    /// </summary>
    List<int> GetLevelNeedEquips(int level)
    {
        // Keeps every slot, zero ids included, so that index i stays slot i; GetNowEquipEquips
        // depends on that.
        List<int> equips = new List<int>();
        for (int i = 0; i < WDB_FairyLevel.MAX_EQUIP; ++i)
        {
            equips.Add(CDataMgr.FairyLevel.GetData<int>(level, WDB_FairyLevel.Equips[i]));
        }
        return equips;
    }
    /// <summary>
    /// 计算装备集合属性
    /// </summary>
    List<EffectAndNum> GetEquipsAttrs(List<int> equips)
    {
        // Each id becomes a CFairyEquip, and its effects are merged into one list.
        List<EffectAndNum> res = new List<EffectAndNum>();
        for (int i = 0; i < equips.Count; ++i)
        {
            CFairyEquip oneEquip = new CFairyEquip(equips[i]);
            EffectAndNum.CombineEffects(ref res, oneEquip.GetEquipEffects());
        }
        return res;
    }

    /// <summary>
    /// 一个等级装备属性
    /// </summary>
    List<EffectAndNum> GetLevelEquipAttr(int leve)
    {
        List<int> equips = GetLevelNeedEquips(leve);
        return GetEquipsAttrs(equips);
    }

    /// <summary>
    /// Sums three sources. The first is the level effects of every FairyLevel row whose ID is at
    /// most the current level. The second is the equipment sets of levels Level down to 1. The
    /// third is the pieces of the next level's set that are already equipped. At level 2 with slots
    /// 0 and 1 filled, this covers level rows up to 2, the sets of levels 2 and 1, and slots 0 and
    /// 1 of the level-3 set.
    /// </summary>
    public List<EffectAndNum> AllLevelEffects
    {
        get
        {
            List<EffectAndNum> ret = new List<EffectAndNum>();
            var db = CDataMgr.FairyLevel;
            int maxrow = db.GetRecordCount();
            for (int i = 0; i < maxrow; ++i)
            {
                int leve = db.GetDataByNumber<int>(i, WDB_FairyLevel.ID);
                if (leve <= mLevel)
                {
                    EffectAndNum.CombineEffects(ref ret, GetLevelEffects(leve));
                }
            }
            for (int i = Level; i > 0; --i)
            {
                EffectAndNum.CombineEffects(ref ret, GetLevelEquipAttr(i));
            }

            EffectAndNum.CombineEffects(ref ret, GetEquipsAttrs(GetNowEquipEquips()));

            return ret;
        }
    }
    /// <summary>
    /// Returns an empty list when the level has no row. Otherwise it reads MAX_EFFECTS (type,
    /// value) pairs and skips types of zero or below.
    /// </summary>
    List<EffectAndNum> GetLevelEffects(int level)
    {
        List<EffectAndNum> ret = new List<EffectAndNum>();
        if (CDataMgr.FairyLevel.GetData(level) == null)
        {
            return ret;
        }
        for (int i = 0; i < WDB_FairyLevel.MAX_EFFECTS; ++i)
        {
            int effectType = CDataMgr.FairyLevel.GetData<int>(level, WDB_FairyLevel.Effects[i, 0]);
            if (effectType <= 0)
            {
                continue;
            }
            int num = CDataMgr.FairyLevel.GetData<int>(level, WDB_FairyLevel.Effects[i, 1]);
            ret.Add(new EffectAndNum(effectType, num));
        }
        return ret;
    }
    #region 星级
    /// <summary>
    /// Looks up this fairy's FairySteps row for the star below the current one.
    /// </summary>
    WDBSheetLine GetPreStarRightLine()
    {
        WDBSheetLine tableLine = CDataMgr.GetMatchTwoConditionLine(
            CDataMgr.FairySteps,
            WDB_FairySteps.FairyId, FairyId,
            WDB_FairySteps.Steps, CurrentStar-1);
        return tableLine;
    }
    WDBSheetLine GetNowStarRightLine()
    {
        WDBSheetLine tableLine = CDataMgr.GetMatchTwoConditionLine(
            CDataMgr.FairySteps,
            WDB_FairySteps.FairyId, FairyId,
            WDB_FairySteps.Steps, CurrentStar);
        return tableLine;
    }
    /// <summary>
    /// Uses NextStar, so at max star it returns the same row as the current star.
    /// </summary>
    WDBSheetLine GetNextStarRightLine()
    {
        WDBSheetLine tableLine = CDataMgr.GetMatchTwoConditionLine(
            CDataMgr.FairySteps,
            WDB_FairySteps.FairyId, FairyId,
            WDB_FairySteps.Steps, NextStar);
        return tableLine;
    }
    public int FairyNowQuality
    {
        get
        {
            WDBSheetLine line = GetNowStarRightLine();
            return line.GetData<int>(WDB_FairySteps.Quality);
        }
    }
    public int FairyNextQuality
    {
        get
        {
            WDBSheetLine line = GetNextStarRightLine();
            return line.GetData<int>(WDB_FairySteps.Quality);
        }
    }
    /// <summary>
    /// Reads the cost item from the current star's row, or from the previous star's row when at max
    /// star.
    /// </summary>
    public int NextStarCostItem
    {
        get
        {
            if (IsMaxStar)
            {
                return GetPreStarRightLine().GetData<int>(WDB_FairySteps.ItemId);
            }
            return GetNowStarRightLine().GetData<int>(WDB_FairySteps.ItemId);
        }
    }
    public int NextStarCostItemCount
    {
        get
        {
            return GetNowStarRightLine().GetData<int>(WDB_FairySteps.ItemNum);
        }
    }

    public List<EffectAndNum> NowStarEffects
    {
        get
        {
            WDBSheetLine line = GetNowStarRightLine();
            return CDataMgr.GetRightLineEffects(line, WDB_FairySteps.Effects);
        }
    }
    /// <summary>
    /// Merges the effects of every FairySteps row for this fairy whose step is at or below the
    /// current star. At star 3, for example, the rows for steps 1 to 3 all contribute.
    /// </summary>
    public List<EffectAndNum> AllStarEffects
    {
        get
        {
            List<EffectAndNum> ret = new List<EffectAndNum>();
            var db = CDataMgr.FairySteps;
            int maxrow = db.GetRecordCount();
            for (int i = 0; i < maxrow; ++i)
            {
                int fairyId = db.GetDataByNumber<int>(i, WDB_FairySteps.FairyId);
                if (fairyId != FairyId)
                {
                    continue;
                }
                int step = CDataMgr.FairySteps.GetDataByNumber<int>(i, WDB_FairySteps.Steps);
                if (step <= CurrentStar)
                {
                    WDBSheetLine line = CDataMgr.FairySteps.GetDataByNumber(i);
                    List<EffectAndNum> ss = CDataMgr.GetRightLineEffects(line, WDB_FairySteps.Effects);
                    EffectAndNum.CombineEffects(ref ret, ss);
                }
            }
            return ret;
        }
    }
    /// <summary>
    /// At max star NextStar equals the current star, so these are the current star's effects; the
    /// same holds for the next skill id and description.
    /// </summary>
    public List<EffectAndNum> NextStarEffects
    {
        get
        {

            WDBSheetLine line = GetNextStarRightLine();
            return CDataMgr.GetRightLineEffects(line, WDB_FairySteps.Effects);
        }
    }



    public int CurStarSkillId
    {
        get
        {
            WDBSheetLine line = GetNowStarRightLine();
            return line.GetData<int>(WDB_FairySteps.SkillId);
        }
    }
    public string CurSkillName
    {
        get
        {
            return CDataMgr.Skills.GetData<string>(CurStarSkillId, WDB_SkillTableField.Skill_Name);
        }
    }
    public int NextStarSkillId
    {
        get
        {
            var line = GetNextStarRightLine();
            return line.GetData<int>(WDB_FairySteps.SkillId);
        }
    }
    public string CurStarSkillDesc
    {
        get
        {
            var line = GetNowStarRightLine();
            return line.GetData<string>(WDB_FairySteps.Desc);
        }
    }
    public string NextStarSkillDesc
    {
        get
        {
            var line = GetNextStarRightLine();
            return line.GetData<string>(WDB_FairySteps.Desc);
        }
    }
    #endregion
    int mFairyId;//当前的伙伴

    int mStar;//星星数目
    int mLevel;//伙伴等级
    List<PBFairyEquipItem> mEquips;//装备
    /// <summary>
    /// Set only by the constructors: false for the id-only form, true when built from server data.
    /// </summary>
    bool mUnlock;
}
public class CFairyEquip : CItem
{
    /// <summary>
    /// Passes the equipment id to CItem with 0 as the second argument.
    /// </summary>
    public CFairyEquip(int id)
        : base(id, 0)
    {
    }
    public int EquipId { get { return GetID(); } }
    public string GetEquipName()
    {
        return CDataMgr.FairyEquip.GetData<string>(EquipId, WDB_FairyEquip.Name);
    }

    public int GetSceneId()
    {
        return CDataMgr.FairyEquip.GetData<int>(EquipId, WDB_FairyEquip.Scene_Id);
    }

    /// <summary>
    /// 装备增加的效果
    /// </summary>
    public List<EffectAndNum> GetEquipEffects()
    {
        // Reads up to MAX_COUNT (type, value) pairs from the equipment row and skips slots whose
        // type is zero or below.
        List<EffectAndNum> ret = new List<EffectAndNum>();
        for (int i = 0; i < WDB_FairyEquip.MAX_COUNT; ++i)
        {
            int type = CDataMgr.FairyEquip.GetData<int>(EquipId, WDB_FairyEquip.Effects[i, 0]);
            if (type <= 0)
            {
                continue;
            }
            int per = CDataMgr.FairyEquip.GetData<int>(EquipId, WDB_FairyEquip.Effects[i, 1]);
            ret.Add(new EffectAndNum(type, per));
        }
        return ret;
    }
    /// <summary>
    /// 合成需要的装备
    /// </summary>
    public List<ItemIdAndCount> GetCombineNeedEquip()
    {
        // Reads (item id, count) pairs, bounded by the same MAX_COUNT as the effects, and skips
        // ids of zero or below.
        List<ItemIdAndCount> ret = new List<ItemIdAndCount>();
        for (int i = 0; i < WDB_FairyEquip.MAX_COUNT; ++i)
        {
            int itemId = CDataMgr.FairyEquip.GetData<int>(EquipId, WDB_FairyEquip.Equips[i,0]);
            if (itemId <= 0)
            {
                continue;
            }
            int count = CDataMgr.FairyEquip.GetData<int>(EquipId, WDB_FairyEquip.Equips[i,1]);
            ret.Add(new ItemIdAndCount(itemId, count));
        }
        return ret;
    }
}
