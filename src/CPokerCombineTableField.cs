/// <summary>
/// Fetches the poker-combine table's column handles once: PokerId, Name and six ingredient pairs,
/// where ItemNeed[i,0] holds the handle of "NeedItemID"+i and ItemNeed[i,1] that of "Num"+i.
/// </summary>
public class CPokerCombineTableField
{
    public static readonly int COMBINE_NEED_MAX;
    public static readonly int PokerId;
    public static readonly int Name;
    public static readonly int[,] ItemNeed;

    static CPokerCombineTableField()
    {
        COMBINE_NEED_MAX = 6;
        // Allocated before the null check, so ItemNeed is a 6×2 array of zeros when the table is
        // missing.
        ItemNeed = new int[COMBINE_NEED_MAX, 2];

        WDBData data = CDataMgr.PokerCombine;
        if (data != null)
        {
            data.GetFieldByName("PokerId", out PokerId);
            data.GetFieldByName("Name", out Name);
            for (int i = 0; i < COMBINE_NEED_MAX; i++)
            {
                data.GetFieldByName("NeedItemID" + i, out ItemNeed[i, 0]);
                data.GetFieldByName("Num" + i, out ItemNeed[i, 1]);
            }
        }
    }
}
