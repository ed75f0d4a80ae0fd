/*
 * Holds the player's poker and relic counts on the client and passes server results on to
 * listeners through events. InitData clears both maps and fills them from the entry message.
 * DoPokerChange and DoPokerRelicChange write one entry before raising their event, so handlers
 * already see the new count. The other Do methods only forward their payload, and only when a
 * handler is attached. Rob state (the in-progress flag, the target player and the relic) is plain
 * settable data, and daily rob counts are read from Client's day counters.
 */
using System.Collections.Generic;
using net_protocol;
using UnityEngine;
using Object = UnityEngine.Object;
public class PokerManager
{
    /// <summary>
    /// Amount added to the price for each rob purchase already made today.
    /// </summary>
    public static int RobCostAdd = 10;
    public static int RobCountMaxCost = 100;

    public delegate void PokerChange(PBPoker poker);

    public delegate void PokerRelicChange(PBPokerRelic pokerRelic);

    public delegate void RobInfoQueryResult(S2CRoleRelicsSeizeMessage robInfo);

    /// <summary>
    /// robRsult:0为失败，1为成功
    /// </summary>
    /// <param name="robRsult"></param>
    public delegate void RobResult(int robRsult, PBAward award);

    public delegate void PokerRob(CItem relic);

    public delegate void RelicRobQueryResult(S2CPokerRelicSeizeQuery queryResult);

    public delegate void PokerCombineResult();

    public delegate void PokerUpgradeResult();

    public delegate void PutPokerGroupModel(PokerGroupModel groupModel);

    private bool mIsInPokerRob;

    /// <summary>
    /// Maps poker id to owned count. Each update replaces the stored count rather than adding to
    /// it.
    /// </summary>
    private Dictionary<int, int> mAllPokers = new Dictionary<int, int>();
    /// <summary>
    /// Maps relic id to owned count, using the same replace-on-update rule.
    /// </summary>
    private Dictionary<int, int> mAllPokerRelics = new Dictionary<int, int>();
    private int m_PokerRelicNowRob;

    public PokerManager()
    {
    }

    public int GetRobNextCost()
    {
        // The price grows linearly with today's purchases and is capped. With RobCostAdd 10 and a
        // cap of 100, after 3 purchases it is (3+1)*10 = 40, and from 9 purchases on it stays at
        // 100.
        return (RobBugCount + 1) * RobCostAdd > RobCountMaxCost ? RobCountMaxCost : (RobBugCount + 1) * RobCostAdd;
    }

    public bool IsInPokerRob
    {
        get { return mIsInPokerRob; }
        set { mIsInPokerRob = value; }
    }

    public long PlayerNowRob { get; set; }

    public int PokerRelicNowRob
    {
        get { return m_PokerRelicNowRob; }
        set { m_PokerRelicNowRob = value; }
    }
    public Dictionary<int, int> AllPokers
    {
        get { return mAllPokers; }
    }

    public Dictionary<int, int> AllPokerRelics
    {
        get { return mAllPokerRelics; }
    }

    public int RobCountRemain
    {
        get { return Client.QueryDayCountByType(DayCountEnum.POKER_RELICS_SEIZE_DAY_COUNT); }
    }

    public int RobBugCount
    {
        get { return Client.QueryDayCountByType(DayCountEnum.POKER_RELICS_SEIZE_COUNT_BUY); }
    }

    public event PokerChange OnPokerChange;

    public event PokerRelicChange OnPokerRelicChange;

    public event PokerRob OnPokerRob;

    public event RelicRobQueryResult OnRelicRobQueryResult;

    public event PutPokerGroupModel OnPutPokerGroupModel;

    public event RobInfoQueryResult OnRobInfoQueryResult;

    public event RobResult OnRobResult;

    public event PokerCombineResult OnPokerCombineResult;

    public event PokerUpgradeResult OnPokerUpgradeResult;

    public void DoPokerUpgradeResult()
    {
        if (OnPokerUpgradeResult != null)
        {
            OnPokerUpgradeResult();
        }
    }

    public void DoPokerCombineResult()
    {
        if (OnPokerCombineResult != null)
        {
            OnPokerCombineResult();
        }
    }

    public void DoRobResult(int robReslut, PBAward award)
    {
        if (OnRobResult != null)
        {
            OnRobResult(robReslut, award);
        }
    }

    public void DoRobInfoQueryResult(S2CRoleRelicsSeizeMessage robInfo)
    {
        if (OnRobInfoQueryResult != null)
        {
            OnRobInfoQueryResult(robInfo);
        }
    }

    public void DoPokerChange(PBPoker poker)
    {
        // The map is written first so that handlers calling GetPokerNum see the new number.
        UpdatePokerData(poker);

        if (OnPokerChange != null)
        {
            OnPokerChange(poker);
        }
    }

    public void DoPokerRelicChange(PBPokerRelic pokerRelic)
    {
        UpdatPokerRelicData(pokerRelic);

        if (OnPokerRelicChange != null)
        {
            OnPokerRelicChange(pokerRelic);
        }
    }

    public void DoPokerRob(CItem relic)
    {
        if (OnPokerRob != null)
        {
            OnPokerRob(relic);
        }
    }

    public void DoRelicRobQueryResult(S2CPokerRelicSeizeQuery queryResult)
    {
        if (OnRelicRobQueryResult != null)
        {
            OnRelicRobQueryResult(queryResult);
        }
    }

    public void DoPutPokerGroupModel(PokerGroupModel groupModel)
    {
        if (OnPutPokerGroupModel != null)
        {
            OnPutPokerGroupModel(groupModel);
        }
    }

    public bool IsInit;

    #region Data

    /// <summary>
    /// 当前角色已有扑克信息初始化
    /// </summary>
    public void InitData(S2CPokersEnter pokerData)
    {
        // Because both maps are cleared first, any id missing from the entry message reads as zero
        // afterwards.
        mAllPokers.Clear();
        mAllPokerRelics.Clear();

        RefreshPokerData(pokerData.pokers);
        RefreshPokerRelicData(pokerData.PokerRelics);

        // IsInit is set only here and nothing in this class resets it.
        IsInit = true;
    }

    public void RefreshPokerRelicData(S2CPokerRelics pokerRelics)
    {
        if (pokerRelics == null || pokerRelics.pokerRelic == null)
        {
            return;
        }

        for (int i = 0; i < pokerRelics.pokerRelic.Count; i++)
        {
            UpdatPokerRelicData(pokerRelics.pokerRelic[i]);
        }
    }

    public void UpdatPokerRelicData(PBPokerRelic pokerRelic)
    {
        int pokerId = pokerRelic.pokerRelicId;
        // Relics with a non-positive id are ignored, whereas pokers are stored under any id.
        if (pokerId <= 0)
        {
            return;
        }

        int newNumber = pokerRelic.pokerNum;
        if (mAllPokerRelics.ContainsKey(pokerId))
        {
            mAllPokerRelics[pokerId] = newNumber;
        }
        else
        {
            mAllPokerRelics.Add(pokerId, newNumber);
        }
    }

    public bool IsTherePokerCanBeCombine()
    {
        foreach (int relicId in mAllPokerRelics.Keys)
        {
            // Each held relic id leads to a poker through its item record's first parameter. The
            // method returns true as soon as one of those pokers can be combined at least once.
            // Relic entries with a count of zero are checked too.
            CItem relic = new CItem(relicId, 0);
            PokerModel pokerTemp = new PokerModel(relic.GetPara1());
            if (pokerTemp.GetHowMuchPokerCanBeCombine() > 0)
            {
                return true;
            }
        }
        return false;
    }

    // 更新扑克信息
    public void RefreshPokerData(S2CPokers pokers)
    {
        if (pokers == null || pokers.poker == null)
        {
            return;
        }

        for (int idx = 0; idx < pokers.poker.Count; idx++)
        {
            UpdatePokerData(pokers.poker[idx]);
        }
    }

    public void UpdatePokerData(PBPoker poker)
    {
        int pokerId = poker.pokerId;
        int newNumber = poker.pokerNum;

        if (mAllPokers.ContainsKey(pokerId))
        {
            mAllPokers[pokerId] = newNumber;
        }
        else
        {
            mAllPokers.Add(pokerId, newNumber);
        }
    }

    public int GetRelicNum(int relicId)
    {
        int count = 0;
        // Unknown ids count as zero.
        if (mAllPokerRelics.TryGetValue(relicId, out count))
        {
            return count;
        }
        return 0;
    }

    public int GetPokerNum(int pokerId)
    {
        int count = 0;
        if (mAllPokers.TryGetValue(pokerId, out count))
        {
            return count;
        }
        return 0;
    }

    public Dictionary<int, int> GetAllEffectAndNum()
    {
        // Adds up effect values over owned pokers, but counts only the highest owned poker of each
        // upgrade chain, so lower levels do not stack with higher ones. One PokerModel is
        // re-pointed at each id in turn with SetPokerId.
        PokerModel pokerTemp = new PokerModel();

        List<int> lastOnePokerId = new List<int>();
        foreach (int pokerId in mAllPokers.Keys)
        {
            if (lastOnePokerId.Contains(pokerId))
            {
                continue;
            }

            pokerTemp.SetPokerId(pokerId);

            //判断是不是跟已经有的在一组中，如果是跳过
            if (mAllPokers.ContainsKey(pokerTemp.PokerUpId))
            {
                continue;
            }

            //判断是不是合集中在一组中
            if (lastOnePokerId.Contains(pokerTemp.PokerLastOne))
            {
                // If the poker one step below was kept earlier, it is replaced by this one.
                lastOnePokerId.Remove(pokerTemp.PokerLastOne);
            }

            //添加到最大的在链条中代表项中
            lastOnePokerId.Add(pokerId);
        }

        // Example: owned pokers are 1 (up 2), 2 (effect 5, value 3) and 7 (effect 5, value 4). The
        // kept list is {2, 7} and the result is {5: 7}.
        Dictionary<int, int> resultEffect = new Dictionary<int, int>();
        for (int i = 0; i < lastOnePokerId.Count; i++)
        {
            pokerTemp.SetPokerId(lastOnePokerId[i]);

            int effect = pokerTemp.PokerEffect;

            if (resultEffect.ContainsKey(effect))
            {
                // Pokers that share an effect id have their values added together.
                resultEffect[effect] += pokerTemp.PokerEffectNum;
            }
            else
            {
                resultEffect.Add(effect, pokerTemp.PokerEffectNum);
            }
        }

        return resultEffect;
    }


    #endregion
}
