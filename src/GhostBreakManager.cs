/// <summary>
/// Works out soul break data for one soul item from the SoulBreak table. The instance members find
/// the next break row from the item's ghost break level and quality level. When the current quality
/// has no further row, they roll over to the level-0 row of the next quality. Each cost and
/// description property redoes that lookup and reads one column, so the values always match the
/// item's current state. The static methods read the table without an item.
/// </summary>
public class GhostBreakManager
{
    /// <summary>
    /// Set once by the constructor; its BreakLevel, quality level and ID decide every lookup below.
    /// </summary>
    private CItem mSoul;
    public GhostBreakManager(CItem soulItem)
    {
        mSoul = soulItem;
    }

    /// <summary>
    /// Sums EffectNum_1 over all rows whose Quality equals quality and whose Level is at most
    /// level; only positive values are added. Example: rows for quality 3 at levels 0, 1, 2 holding
    /// 5, -1, 10, with level 2, give 15.
    /// </summary>
    public static int GetSelfBreakAddRate(int quality, int level, bool preview = false)
    {
        int rate = 0;
        for (int nIdx = 0, nMax = CDataMgr.SoulBreak.GetRecordCount(); nIdx < nMax; nIdx++)
        {
            int soulQuality = CDataMgr.SoulBreak.GetDataByNumber<int>(nIdx, WDB_SoulBreak.Quality);

            if (soulQuality != quality)
            {
                continue;
            }

            int lvl = CDataMgr.SoulBreak.GetDataByNumber<int>(nIdx, WDB_SoulBreak.Level);

            //预览的时候,如果相等就不能排除了，否则破魄信息会显示为空
            if (lvl > level)
            {
                continue;
            }

            int percent =  CDataMgr.SoulBreak.GetDataByNumber<int>(nIdx, WDB_SoulBreak.EffectNum_1);
            if (percent != -1 || (lvl == level && preview))
            {
                if (percent > 0)
                {
                    rate += percent;
                }
            }
        }

        return rate;
    }

    public static int GetMinBreakQuality()
    {
        // Reads the Quality of row 0, so the result depends on which quality the table's first row
        // holds.
        return CDataMgr.SoulBreak.GetDataByNumber<int>(0, WDB_SoulBreak.Quality);
    }

    /// <summary>
    /// 得到当前满足条件中最满足条件的突破记录
    /// </summary>
    private WDBSheetLine GetSoulRightLine()
    {
        // Uses the current break level, not the next one.
        return CDataMgr.GetMatchTwoConditionLine(CDataMgr.SoulBreak, WDB_SoulBreak.Level, mSoul.MutableGhost.BreakLevel,
                               WDB_SoulBreak.Quality, mSoul.ConstGhost.GetQualityLevel());
    }

    /// <summary>
    /// 得到下次破碎需要的数据
    /// </summary>
    /// <param name="isBreakPoint">是否破碎点了</param>
    public WDBSheetLine GetSoulNextRightLine(bool isBreakPoint = false)
    {
        if(!isBreakPoint)
        {
            // Row for one break level above the current one, within the same quality.
            WDBSheetLine nextLine = CDataMgr.GetMatchTwoConditionLine(CDataMgr.SoulBreak, WDB_SoulBreak.Level, mSoul.MutableGhost.BreakLevel + 1,
                                WDB_SoulBreak.Quality, mSoul.ConstGhost.GetQualityLevel());

            // With quality level 6 or below and break level 10, the next-quality row is used even
            // if a same-quality row exists.
            if (nextLine == null || (mSoul.ConstGhost.GetQualityLevel() <= 6 && mSoul.MutableGhost.BreakLevel == 10))
            {
                // The recursive call takes the other branch, which does not recurse, so this goes
                // only one level deep.
                return GetSoulNextRightLine(true);
            }

            return nextLine;
        }
        else
        {
            // QualityID is treated as the item ID of the next-quality ghost; zero or negative
            // means there is no next quality, so the method returns null.
            int qualityNext = CDataMgr.Ghost.GetData<int>(mSoul.ConstGhost.GetID(), WDB_GhostField.QualityID);
            if (qualityNext > 0)
            {
                // A temporary item is built only to read that ID's quality level.
                CItem tempItem = new CItem(qualityNext, 0);
                return CDataMgr.GetMatchTwoConditionLine(CDataMgr.SoulBreak, WDB_SoulBreak.Level, 0,
                               WDB_SoulBreak.Quality, tempItem.ConstGhost.GetQualityLevel()); 
            }
            else
            {
                return null;
            }
        }
    }

    public int BreakSoulCostCount
    {
        get
        {
            // A null line means there is no next break, so the getter returns zero; the getters
            // below use the same fallback, and EffectAddDesc returns an empty string.
            WDBSheetLine line = GetSoulNextRightLine();
            if (line == null)
            {
                return 0;
            }
            return line.GetData<int>(WDB_SoulBreak.NeedSoulNum);
        }
    }

    public int NeedItemId
    {
        get
        {
            WDBSheetLine line = GetSoulNextRightLine();
            if (line == null)
            {
                return 60000;
            }
            return line.GetData<int>(WDB_SoulBreak.NeedItem);
        }
    }

    public int NeedItemFrageId
    {
        get
        {
            WDBSheetLine line = GetSoulNextRightLine();
            if (line == null)
            {
                return 0;
            }
            return line.GetData<int>(WDB_SoulBreak.NeedItem_1);
        }
    }

    public int NeedItemCount
    {
        get
        {
            WDBSheetLine line = GetSoulNextRightLine();
            if (line == null)
            {
                return 0;
            }
            return line.GetData<int>(WDB_SoulBreak.NeedItemNum);
        }
    }

    public int NeedItemFrageCount
    {
        get
        {
            WDBSheetLine line = GetSoulNextRightLine();
            if (line == null)
            {
                return 0;
            }
            return line.GetData<int>(WDB_SoulBreak.NeedItemNum_1);
        }
    }

    public string EffectAddDesc
    {
        get
        {
            WDBSheetLine line = GetSoulNextRightLine();
            if (line == null)
            {
                return string.Empty;
            }
            return line.GetData<string>(WDB_SoulBreak.EffectDesc);
        }
    }
}
