/*
 * Orders skill-table rows ascending by their UnLock value and breaks ties by ascending Id, so
 * equal rows compare as 0. Both arguments are cast to WDBSheetLine, so it only suits ArrayLists of
 * sheet lines.
 */
using System.Collections;
using System.Collections.Generic;

public class SkillDataCompare : IComparer
{
    int IComparer.Compare(object x, object y) 
    {
        int x_unlockLevel = (int)((WDBSheetLine)x).GetData(WDB_SkillTableField.UnLock);
        int y_unlockLevel = (int)((WDBSheetLine)y).GetData(WDB_SkillTableField.UnLock);
        // For example, UnLock 5 against UnLock 10 returns -1, and the Id is never read.
        if (x_unlockLevel > y_unlockLevel)
        {
            return 1;
        }
        else if (x_unlockLevel < y_unlockLevel)
        {
            return -1;
        }
        else
        {
            int x_skillId = (int)((WDBSheetLine)x).GetData(WDB_SkillTableField.Id);
            int y_skillId = (int)((WDBSheetLine)y).GetData(WDB_SkillTableField.Id);
            if (x_skillId > y_skillId)
            {
                return 1;
            }
            else if (x_skillId < y_skillId)
            {
                return -1;
            }
            return 0;
        }
        
    }
}
