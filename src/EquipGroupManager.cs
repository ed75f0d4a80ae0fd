/*
 * Builds, at construction, an index of the equip-group table rows whose UseProfession equals the
 * client role's occupation. Rows are keyed by EquipQuality and then by level through
 * EquipGroupLevelData. While building, it also picks mFirstOpenData. Lookups by quality, or by
 * quality and level, read this index. GetAllCombatAdd sums GetCombat over the done entries in
 * every quality. The index reflects the occupation and table contents at the time the object is
 * constructed.
 */
using System.Collections.Generic;
using System.Linq;
using static Client;

public class EquipGroupManager
{
    public EquipGroupData mFirstOpenData;
    public int GetAllCombatAdd() 
    {
         int allval = 0;
         List<EquipGroupData> allDataThisQuality = new List<EquipGroupData>();
         // Gathers the done entries from each quality bucket and then sums their combat values.
         // The result is 0 when the index is empty or nothing is done.
         List<EquipGroupLevelData> allDataList = mEquipGroupData.Values.ToList();
         foreach (EquipGroupLevelData leveDatas in allDataList)
         {
             allDataThisQuality.AddRange(leveDatas.GetAllDatasHaveDoneThisQuality());
         }

        for (int j = 0; j < allDataThisQuality.Count; j++)
        {
            allval += allDataThisQuality[j].GetCombat();
        }

        return allval;
    }
    Dictionary<int, EquipGroupLevelData> mEquipGroupData = new Dictionary<int, EquipGroupLevelData>();

    public EquipGroupManager()
    {
        InitPlayerEquipGroupData();
    }

    ~EquipGroupManager()
    {
        mEquipGroupData = null;
    }

    public EquipGroupLevelData GetEquipGroupLevelDataByQuality(int quality)
    {
        EquipGroupLevelData levelData = null;
        mEquipGroupData.TryGetValue(quality, out levelData);
        return levelData;
    }

    public List<int> GetQualitys()
    {
        List<int> qualitys = new List<int>();
        List<int> ks = mEquipGroupData.Keys.ToList();
        foreach (int k in ks)
        {
            qualitys.Add(k);
        }

        return qualitys;
    }

    public List<EquipGroupData> GetEquipGroupAllDatasAtThisQuality(int quality)
    {

        EquipGroupLevelData levelData = GetEquipGroupLevelDataByQuality(quality);
        // Expects a quality that exists in the index, because the lookup result is used here
        // without a null check.
        return levelData.GetAllDatasThisQuality();
    }

    public List<EquipGroupData> GetEquipGroupDatasByQualityAndLevel(int quality,int level)
    {
        
        // Returns null both for an unknown quality and for a known quality that lacks that level.
        EquipGroupLevelData levelData = GetEquipGroupLevelDataByQuality(quality);
        if (levelData == null)
            return null;

        return levelData.GetDataByLevel(level);
    }

    void InitPlayerEquipGroupData()
    {
        WDBData equipGroup = CDataMgr.EquipGroup;
        int count = equipGroup.GetRecordCount();

        List<EquipGroupData> enableEquipGroupDatas = new List<EquipGroupData>();
        int occupation = ClientRole.occupation;

        for (int i = 0; i < count;i++)
        {
            int useProfession = equipGroup.GetDataByNumber<int>(i, CEquipGroupTableField.UseProfession);
            if (useProfession != occupation)
                continue;
            enableEquipGroupDatas.Add(new EquipGroupData(equipGroup.GetDataByNumber(i)));
        }

        // With no matching rows, the index stays empty and mFirstOpenData stays null.
        if (enableEquipGroupDatas.Count == 0)
            return;

        int maxWeight = 0;
        // Starts as the first matching entry. A done entry replaces it only when its weight is
        // above 0 and above every earlier winning weight. Example: done entries with weights 5 and
        // then 8 pick the 8, and a done entry with weight 0 never wins.
        mFirstOpenData = enableEquipGroupDatas[0];
        for (int i = 0; i < enableEquipGroupDatas.Count; i++)
        {
            int quality = enableEquipGroupDatas[i].EquipQuality;

            EquipGroupLevelData levelData = null;

            if (enableEquipGroupDatas[i].IsDone() && enableEquipGroupDatas[i].Weight > maxWeight)
            {
                mFirstOpenData = enableEquipGroupDatas[i];
                maxWeight = enableEquipGroupDatas[i].Weight;
            }

            // A quality gets its bucket the first time it appears, the same way levels get their
            // lists.
            if (mEquipGroupData.TryGetValue(quality, out levelData))
            {
                levelData.AddLevelData(enableEquipGroupDatas[i].GetLevel(),enableEquipGroupDatas[i]);
            }
            else
            {
                levelData = new EquipGroupLevelData();
                levelData.AddLevelData(enableEquipGroupDatas[i].GetLevel(), enableEquipGroupDatas[i]);
                mEquipGroupData.Add(quality, levelData);
            }
        }
    }
}
