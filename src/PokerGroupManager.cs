/*
 * Loads every record of the PokerGroup table and sorts the resulting PokerGroupModel objects into
 * lists by group type, then answers lookups by type. Init must run before the getters, which
 * otherwise see an empty map. Init does not clear the map first, so a second call adds every group
 * again.
 */
using System.Collections.Generic;

public class PokerGroupManager
{
    private Dictionary<int, List<PokerGroupModel>> m_AllPokerGroup = new Dictionary<int, List<PokerGroupModel>>();

    public void Init()
    {
        int allGroupNumber = CDataMgr.PokerGroup.GetRecordCount();

        // Record ids are taken to run from 1 up to the record count with no gaps.
        for (int pokerGroupId = 1; pokerGroupId <= allGroupNumber; pokerGroupId++)
        {
            PokerGroupModel groupModel = new PokerGroupModel(pokerGroupId);

            List<PokerGroupModel> groupModelList;
            // The first group of a type creates that type's list and later groups are appended, so
            // each list follows record id order.
            if (m_AllPokerGroup.TryGetValue(groupModel.PokerGroupType, out groupModelList))
            {
                groupModelList.Add(groupModel);
            }
            else
            {
                groupModelList = new List<PokerGroupModel>();
                groupModelList.Add(groupModel);

                m_AllPokerGroup.Add(groupModel.PokerGroupType, groupModelList);
            }
        }
    }

    public List<int> GetPokerGroupTypeList()
    {
        List<int> results = new List<int>();

        foreach (int type in m_AllPokerGroup.Keys)
        {
            results.Add(type);
        }

        return results;
    }

    public List<PokerGroupModel> GetPokerListByType(int type)
    {
        // An unknown type returns null, not an empty list.
        List<PokerGroupModel> groupModelList = null;
        m_AllPokerGroup.TryGetValue(type, out groupModelList);

        return groupModelList;
    }

    public string GetGroupNameByType(int type)
    {
        string name = string.Empty;

        List<PokerGroupModel> groupModelList;
        if (m_AllPokerGroup.TryGetValue(type, out groupModelList))
        {
            // The name comes from the first group of that type. An unknown type gives an empty
            // string.
            name = groupModelList[0].PokerGroupTypeName;
        }

        return name;
    }
}
