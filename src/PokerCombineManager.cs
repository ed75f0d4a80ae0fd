/*
 * Reads one poker's row from the PokerCombine table by id and turns its fixed number of cost slots
 * into a list of item id and count pairs. PokerModel creates one of these each time it checks
 * relic costs.
 */
using System.Collections.Generic;

public class PokerCombineManager : DBProtoBase
{
    public int PokerId;

    public PokerCombineManager(int pokerId)
    {
        PokerId = pokerId;
        InitDB(pokerId, CDataMgr.PokerCombine);
    }

    public List<ItemIdAndCount> GetPokerCombineCost()
    {
        List<ItemIdAndCount> reslut = new List<ItemIdAndCount>();

        // Slots are read in order, and the first slot with a non-positive id or count ends the
        // list. For example, slots (5,2), (0,0), (7,1) give only (5,2).
        for (int pokerNeedNumber = 0; pokerNeedNumber < CPokerCombineTableField.COMBINE_NEED_MAX; pokerNeedNumber++)
        {
            int itemId = GetData<int>(CPokerCombineTableField.ItemNeed[pokerNeedNumber, 0]);
            int itemNeedCount = GetData<int>(CPokerCombineTableField.ItemNeed[pokerNeedNumber, 1]);

            if (itemId <= 0 || itemNeedCount <= 0)
            {
                break;
            }
            else
            {
                reslut.Add(new ItemIdAndCount(itemId, itemNeedCount));
            }
        }

        return reslut;
    }
}
