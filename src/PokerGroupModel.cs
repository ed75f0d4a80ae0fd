/*
 * Wraps one PokerGroup table row and exposes its type, names and description. It also builds two
 * lists from slot columns: the pokers needed to complete the set and the effects the set grants.
 * Progress asks Client.PokerMgr whether the player owns at least one of each needed poker, so it
 * reflects PokerManager's state at the moment of the call. NeedPokers and Effects rebuild a new
 * list from the table on every access, so callers that loop over them read the table repeatedly.
 */
using System.Collections.Generic;

public class PokerGroupModel : DBProtoBase
{
    public PokerGroupModel(int groupId)
    {
        InitDB(groupId, CDataMgr.PokerGroup);
    }

    public int PokerGroupType
    {
        get
        {
            return GetData<int>(CPokerGroupTableField.PokerGroupType);
        }
    }

    public string PokerGroupTypeName
    {
        get
        {
            return GetData<string>(CPokerGroupTableField.PokerGroupTypeName);
        }
    }


    public string PokerGroupName
    {
        get
        {
            return GetData<string>(CPokerGroupTableField.Name);
        }
    }

    public string PokerGroupDesc
    {
        get
        {
            return GetData<string>(CPokerGroupTableField.Desc);
        }
    }

    /// <summary>
    /// n/m
    /// 牌收集进度 m为集套需求总数，n为已拥有数量
    /// </summary>
    public string GetProgressStr()
    {
        // A needed poker counts once if its owned number is above zero. For example, three needed
        // ids held 2, 0 and 1 times give "2/3".
        int allPokerNumber = NeedPokers.Count;
        int pokerNumber = 0;
        for (int i = 0; i < allPokerNumber; i++)
        {
            if (Client.PokerMgr.GetPokerNum(NeedPokers[i]) > 0)
            {
                pokerNumber++;
            }
        }

        return string.Format("{0:d}/{1:d}", pokerNumber, allPokerNumber);
    }

    /// <summary>
    /// 进度 m为集套需求总数，n为已拥有数量
    /// </summary>
    public float GetProgress()
    {
        int allPokerNumber = NeedPokers.Count;
        int pokerNumber = 0;
        for (int i = 0; i < allPokerNumber; i++)
        {
            if (Client.PokerMgr.GetPokerNum(NeedPokers[i]) > 0)
            {
                pokerNumber++;
            }
        }

        // If no pokers are needed, this is 0f/0f, which gives NaN.
        return (float)pokerNumber / (float)allPokerNumber;
    }

    public List<EffectAndNum> Effects
    {
        get
        {
            List<EffectAndNum> results = new List<EffectAndNum>();

            // Effect pairs are read in order until the first pair with a non-positive id or value.
            // That pair and every later slot are dropped.
            for (int pokerNumber = 0; pokerNumber < CPokerGroupTableField.MaxEffectNumber; pokerNumber++)
            {
                int pokerId = GetData<int>(CPokerGroupTableField.Effects[pokerNumber, 0]);
                int pokerEffect = GetData<int>(CPokerGroupTableField.Effects[pokerNumber, 1]);

                if (pokerId <= 0 || pokerEffect <= 0)
                {
                    break;
                }
                else
                {
                    results.Add(new EffectAndNum(pokerId, pokerEffect));
                }
            }

            return results;
        }
    }

    public List<int> NeedPokers
    {
        get
        {
            List<int> results = new List<int>();

            // The list stops at the first non-positive id, in the same way Effects does.
            for (int pokerNumber = 0; pokerNumber < CPokerGroupTableField.GroupNeedMaxNum; pokerNumber++)
            {
                int pokerId = GetData<int>(CPokerGroupTableField.NeedPokers[pokerNumber]);

                if (pokerId <= 0)
                {
                    break;
                }
                else
                {
                    results.Add(pokerId);
                }
            }

            return results;
        }
    }
}
