/*
 * Resolves the CDataMgr.Mercenary_Tavern columns by name into static ints. Besides the single
 * fields, it fills two numbered groups, each kept in a pair of parallel arrays: four skills with
 * their opening qualities, and six talents with theirs.
 */
using UnityEngine;

public class WDB_Mercenary_Tavern : MonoBehaviour
{
    /// <summary>
    /// Must stay above the arrays it sizes, because static initializers run in textual order;
    /// declared later, it would still be 0 and the arrays would have zero length.
    /// </summary>
    public static readonly int Max_Skill = 4;
    public static readonly int ID;
    public static readonly int MercenaryID;
    public static readonly int MercenaryName;
    public static readonly int ProfessionExplain;
    public static readonly int CostItem;
    public static readonly int[] Skills = new int[Max_Skill];
    public static readonly int[] OpenQualitys = new int[Max_Skill];

    public static readonly int Max_Genius_Skill = 6;
    public static readonly int[] Genius = new int[Max_Genius_Skill];
    public static readonly int[] GeniusOpenQualitys = new int[Max_Genius_Skill];

    static WDB_Mercenary_Tavern()
    {
        WDBData Tab = CDataMgr.Mercenary_Tavern;
        if (Tab != null)
        {
            Tab.GetFieldByName("ID", out ID);
            Tab.GetFieldByName("MercenaryName", out MercenaryName);
            Tab.GetFieldByName("MercenaryID", out MercenaryID);
            Tab.GetFieldByName("ProfessionExplain", out ProfessionExplain);
            Tab.GetFieldByName("CostItem", out CostItem);

            for (int nIndex = 0; nIndex < Max_Skill; nIndex++)
            {
                // Columns are numbered from 1, so index 0 reads "Skill1" and "OpenQuality1", and
                // index 3 reads "Skill4".
                Tab.GetFieldByName(string.Format("Skill{0:d}", nIndex + 1), out Skills[nIndex]);
                Tab.GetFieldByName(string.Format("OpenQuality{0:d}", nIndex + 1), out OpenQualitys[nIndex]);
            }

            for (int nIndex = 0; nIndex < Max_Genius_Skill; nIndex++)
            {
                Tab.GetFieldByName(string.Format("Talent{0:d}", nIndex + 1), out Genius[nIndex]);
                // Talent qualities use an underscore, "OpenQuality_1" to "OpenQuality_6", which
                // keeps them apart from the skill quality columns.
                Tab.GetFieldByName(string.Format("OpenQuality_{0:d}", nIndex + 1), out GeniusOpenQualitys[nIndex]);
            }
        }
    }
}
