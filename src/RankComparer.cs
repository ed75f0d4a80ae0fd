/*
 * Sorts RankModel objects by ascending Order, returning -1, 0 or 1; each comparison reads Order,
 * which queries the RankOrder table for both objects.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class RankComparer : IComparer
{
    public RankComparer()
    {
    }
    public int Compare(object arg0, object arg1)
    {
        int retVal = 0;
        var model1 = ((RankModel)arg0);
        var model2 = ((RankModel)arg1);
        if (model1.Order == model2.Order)
        {
            retVal = 0;
        }
        else if (model1.Order > model2.Order)
        {
            retVal = 1;
        }
        else if (model1.Order < model2.Order)
        {
            retVal = -1;
        }

        return retVal;
    }
}
