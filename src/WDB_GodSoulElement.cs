/// <summary>
/// Resolves the six column indices of CDataMgr.GodSoulElement, from ID to Effect, in the static
/// constructor so rows can be read by index. If the table is null, every index stays 0.
/// </summary>
public class WDB_GodSoulElement
{
    public static readonly int ID;
    public static readonly int Name;
    public static readonly int Icon;
    public static readonly int ColorSeqID;
    public static readonly int Speed;
    public static readonly int Effect;

    public WDB_GodSoulElement() { }

    static WDB_GodSoulElement()
    {
        WDBData data = CDataMgr.GodSoulElement;
        if (data != null)
        {
            data.GetFieldByName("ID", out ID);
            data.GetFieldByName("Name", out Name);
            data.GetFieldByName("Icon", out Icon);
            data.GetFieldByName("ColorSeqID", out ColorSeqID);
            data.GetFieldByName("Speed", out Speed);
            data.GetFieldByName("Effect", out Effect);
        }
    }
}
