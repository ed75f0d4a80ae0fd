/*
 * Orders PlayerTitleModel objects for a non-generic sort by ascending m_titleOrder, returning -1,
 * 0 or 1. An argument of another type throws InvalidCastException, and a null argument throws on
 * field access.
 */
using System.Collections;
using System.Collections.Generic;

public class PlayerTitleComparer : IComparer
{
    public PlayerTitleComparer()
    {
    }
    public int Compare(object arg0, object arg1)
    {
        int retVal = 0;
        var model1 = ((PlayerTitleModel)arg0);
        var model2 = ((PlayerTitleModel)arg1);
        if (model1.m_titleOrder == model2.m_titleOrder)
        {
            retVal = 0;
        }
        else if (model1.m_titleOrder > model2.m_titleOrder)
        {
            retVal = 1;
        }
        else if (model1.m_titleOrder < model2.m_titleOrder)
        {
            retVal = -1;
        }

        return retVal;
    }
}
