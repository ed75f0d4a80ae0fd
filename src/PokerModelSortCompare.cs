/*
 * Orders PokerModel objects by ascending PokerType only. Equal types compare as 0, so List.Sort
 * can leave them in any order.
 */
using System.Collections.Generic;

public class PokerModelSortCompare : IComparer<PokerModel>
{
    int IComparer<PokerModel>.Compare(PokerModel attr1, PokerModel attr2)
    {
        if (attr1.PokerType > attr2.PokerType)
        {
            return 1;
        }
        else if (attr1.PokerType < attr2.PokerType)
        {
            return -1;
        }

        return 0;
    }
}
