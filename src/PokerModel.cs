/*
 * Wraps one row of the Poker table, chosen by Init or SetPokerId, so one instance can be pointed
 * at different pokers in turn, as PokerManager does when adding up effects. Getters read columns
 * through GetPokerData. The relic methods build a PokerCombineManager for the poker's combine row
 * and compare each listed relic cost with the player's relic counts from Client.PokerMgr.
 */
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

public class PokerModel : DBProtoBase
{
    public PokerModel(int pokerId)
    {
        Init(pokerId);
    }

    public PokerModel()
    {
    }

    public void SetPokerId(int pokerId)
    {
        Init(pokerId);
    }

    public T GetPokerData<T>(int field)
    {
        // A missing field returns a value made by WDBData.createInstance<T>() instead of null.
        object data = lineData.GetData(field);
        if (data == null)
        {
            return WDBData.createInstance<T>();
        }
        else
        {
            //注意：数据库中空字符串以-1表示
            if (typeof (T) == typeof (string) && object.Equals(data, "-1"))
                return default(T);
            // Any other stored value is cast straight to T, so T must match the column's stored
            // type or the cast throws InvalidCastException.
            return (T)data;
        }
    }

    public string GetRelicProgressStr()
    {
        PokerCombineManager pokerCombineTemp = new PokerCombineManager(PokerId);

        List<ItemIdAndCount> pokerNeedList = pokerCombineTemp.GetPokerCombineCost();

        int allPokerNumber = pokerNeedList.Count;
        int pokerNumber = 0;

        // A relic cost counts as met when the held number is at least the required number. For
        // example, costs (5,2) and (7,3) with holdings 2 and 1 give "1/2".
        for (int i = 0; i < pokerNeedList.Count; i++)
        {
            if (Client.PokerMgr.GetRelicNum(pokerNeedList[i].ItemId) >= pokerNeedList[i].ItemCount)
            {
                pokerNumber++;
            }
        }

        return pokerNumber + "/" + allPokerNumber;
    }

    public int GetRelicNum()
    {
        int relicCount = 0;

        PokerCombineManager pokerCombineTemp = new PokerCombineManager(PokerId);

        List<ItemIdAndCount> pokerNeedList = pokerCombineTemp.GetPokerCombineCost();

        for (int i = 0; i < pokerNeedList.Count; i++)
        {
            // Adds up the held counts of every relic in the cost list and ignores the required
            // amounts.
            relicCount += Client.PokerMgr.GetRelicNum(pokerNeedList[i].ItemId);
        }

        return relicCount;
    }

    public float GetRelicProgress()
    {
        PokerCombineManager pokerCombineTemp = new PokerCombineManager(PokerId);

        List<ItemIdAndCount> pokerNeedList = pokerCombineTemp.GetPokerCombineCost();

        int allPokerNumber = pokerNeedList.Count;
        int pokerNumber = 0;

        for (int i = 0; i < pokerNeedList.Count; i++)
        {
            if (Client.PokerMgr.GetRelicNum(pokerNeedList[i].ItemId) >= pokerNeedList[i].ItemCount)
            {
                pokerNumber++;
            }
        }

        // An empty cost list gives 0f/0f, which is NaN.
        return (float)pokerNumber / (float)allPokerNumber;
    }

    /// <summary>
    /// Combine costs come from the PokerLastOne row when that value is zero or more, and otherwise
    /// from this poker's own row.
    /// </summary>
    int PokerCombineId
    {
        get
        {
            if (PokerLastOne >= 0)
            {
                return PokerLastOne;
            }
            return PokerId;
        }
    }

    public int GetHowMuchPokerCanBeCombine()
    {
        // 10000 is the result when no cost limits it, so an empty cost list returns 10000.
        int howMuch = 10000;

        PokerCombineManager pokerCombineTemp = new PokerCombineManager(PokerCombineId);

        List<ItemIdAndCount> pokerCombineCostList = pokerCombineTemp.GetPokerCombineCost();
        for (int i = 0; i < pokerCombineCostList.Count; i++)
        {
            // Each cost allows held/needed whole combines by integer division, and the smallest of
            // these wins. For example, holdings 7 and 4 against needs 2 and 3 give min(3, 1) = 1.
            // GetPokerCombineCost drops non-positive counts, so the divisor is never zero.
            int times = Client.PokerMgr.GetRelicNum(pokerCombineCostList[i].ItemId) /
                       pokerCombineCostList[i].ItemCount;
            if (times < howMuch)
            {
                howMuch = times;
            }
        }

        return howMuch;
    }


    /// <summary>
    /// 初始化扑克数据
    /// </summary>
    /// <returns>成功与否</returns>
    public bool Init(int pokerId)
    {
        // Returns InitDB's result for the Poker table.
        return InitDB(pokerId, CDataMgr.Poker);
    }

    public int PokerId
    {
        get { return GetPokerData<int>(CPokerTableField.PokerId); }
    }

    public int PokerType
    {
        get { return GetPokerData<int>(CPokerTableField.PokerType); }
    }

    public int PokerLv
    {
        get { return GetPokerData<int>(CPokerTableField.PokerLv); }
    }

    public string PokerName
    {
        get { return GetPokerData<string>(CPokerTableField.Name); }
    }

    public int PokerEffect
    {
        get { return GetPokerData<int>(CPokerTableField.Effect); }
    }

    public int PokerEffectNum
    {
        get { return GetPokerData<int>(CPokerTableField.num); }
    }

    public int PokerUpId
    {
        get { return GetPokerData<int>(CPokerTableField.PokerUpId); }
    }

    public int PokerUpCostNum
    {
        get { return GetPokerData<int>(CPokerTableField.UpCostNum); }
    }

    public string PokerBorderIcon
    {
        get { return GetPokerData<string>(CPokerTableField.PokerFrame); }
    }

    public string PokerSmallIcon
    {
        get { return GetPokerData<string>(CPokerTableField.PokerSmallFlower); }
    }

    public string PokerBigIcon
    {
        get { return GetPokerData<string>(CPokerTableField.PokerBigFlower); }
    }

    public string PokerNumIcon
    {
        get { return GetPokerData<string>(CPokerTableField.PokerNumber); }
    }

    public int PokerLastOne
    {
        get { return GetPokerData<int>(CPokerTableField.PokerSuperiorId); }
    }

    public int PokerMaxRare
    {
        get { return GetPokerData<int>(CPokerTableField.PokerMaxRare); }
    }

    public int PokerNowRare
    {
        get { return GetPokerData<int>(CPokerTableField.PokerNowRare); }
    }
}
