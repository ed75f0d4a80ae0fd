

/// <summary>
/// 扑克组合表头结构
/// </summary>
public class CPokerGroupTableField
{
    public static readonly int MaxEffectNumber;
    public static readonly int GroupNeedMaxNum;
    public static readonly int PokerGroupType;
    public static readonly int PokerGroupTypeName;
    public static readonly int Name;
    public static readonly int Desc;
    public static readonly int[,] Effects;
    public static readonly int[] NeedPokers; //< 7*2

    /// <summary>
    /// Runs once, before the first use of any member; the arrays are sized first, so they exist as
    /// zero-filled arrays even when CDataMgr.PokerGroup is null.
    /// </summary>
    static CPokerGroupTableField()
    {
        MaxEffectNumber = 3;
        GroupNeedMaxNum = 14;
        Effects = new int[MaxEffectNumber, 2];
        NeedPokers = new int[GroupNeedMaxNum];

        WDBData data = CDataMgr.PokerGroup;
        if (data != null)
        {
            data.GetFieldByName("PokerGroupType", out PokerGroupType);
            data.GetFieldByName("PokerGroupTypeName", out PokerGroupTypeName);
            data.GetFieldByName("Name", out Name);
            data.GetFieldByName("Desc", out Desc);

            // Effects[i,0] gets the handle of "Effect_"+i and Effects[i,1] that of "num_"+i; i = 2
            // reads "Effect_2" and "num_2".
            for (int i = 0; i < MaxEffectNumber; i++)
            {
                data.GetFieldByName("Effect_" + i, out Effects[i, 0]);
                data.GetFieldByName("num_" + i, out Effects[i, 1]);
            }

            // Reads "Poker0" through "Poker13" into NeedPokers, one handle per slot.
            for (int i = 0; i < GroupNeedMaxNum; i++)
            {
                data.GetFieldByName("Poker" + i, out NeedPokers[i]);
            }
        }
    }
};
