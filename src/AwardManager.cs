/*
 * Holds award table records and sorts them by descending Sort value through a non-generic
 * IComparer.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AwardComparer : IComparer
{
    /// <summary>
    /// Example: Sort 5 against Sort 2 returns -1, so 5 comes first, and equal values return 0. Both
    /// arguments must be Award or the casts throw.
    /// </summary>
    public int Compare(object arg0, object arg1)
    {
        int nCompare = 0;
        Award firstOne = (Award)arg0;
        Award secondOne = (Award)arg1;
        if(firstOne.Sort == secondOne.Sort)
        {
            nCompare = 0;
        }
        else if(firstOne.Sort < secondOne.Sort)
        {
            nCompare = 1;
        }
        else if(firstOne.Sort > secondOne.Sort)
        {
            nCompare = -1;
        }

        return nCompare;
    }
}

public class Award
{
    public string Name;
    public int type;
    public int Sort;
    public int Show;
    public int ShowLv;
    public int MinRewardType;
    public int ID;


    
}

public class AwardData
{
    public List<GrowUpCellData> m_GrowUpData;
}
