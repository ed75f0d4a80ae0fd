/// <summary>
/// Resolves column indices of CDataMgr.TitleRorm, including nine Effect_ and num_ column pairs
/// stored in two parallel arrays.
/// </summary>
public class WDB_Title_Rorm
{
    public static readonly int Id;
    public static readonly int TitleName;
    public static readonly int Level_Min;
    public static readonly int Level_Max;
    public static readonly int Desc;
    public static readonly int Pro;
    public static readonly int Sort;
    public static readonly int TitleType;
    public static readonly int[] Effect;
    public static readonly int[] num;
    public static readonly int IsShow;

    public static readonly int Condition_Num0;

    public WDB_Title_Rorm() { }

    static WDB_Title_Rorm()
    {
        // Both arrays have nine slots and are created before the null check, so they are non-null
        // even without the table.
        Effect = new int[9];
        num = new int[9];
        
        WDBData data = CDataMgr.TitleRorm;
        if (data != null)
        {
            data.GetFieldByName("Id", out Id);
            data.GetFieldByName("TitleName", out TitleName);
            data.GetFieldByName("Level_Min", out Level_Min);
            data.GetFieldByName("Level_Max", out Level_Max);
            data.GetFieldByName("Desc", out Desc);
            data.GetFieldByName("Pro", out Pro);
            data.GetFieldByName("Sort", out Sort);
            data.GetFieldByName("TitleType", out TitleType);

            // The bound is Effect.Length but num is indexed too, so num must be at least as long
            // as Effect. Slot 8 reads Effect_8 and num_8.
            for (int i = 0; i < Effect.Length; ++i)
            {
                data.GetFieldByName("Effect_" + i, out Effect[i]);
                data.GetFieldByName("num_" + i, out num[i]);
            }

            data.GetFieldByName("IsShow", out IsShow);
            data.GetFieldByName("Condition_Num0", out Condition_Num0);
        }
    }
}
