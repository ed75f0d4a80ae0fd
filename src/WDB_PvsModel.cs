
/// <summary>
/// Maps the PvsModel table's fifteen columns from CDataMgr.PvsModel to static readonly int handles,
/// once, before the first access to any member. Each field is filled from the column string spelled
/// exactly as the field, lower-case names included, so a renamed column needs its string changed
/// here. If the table is null at that first access, every handle stays 0 for the rest of the run.
/// </summary>
public class WDB_PvsModel
{
    public static readonly int ID;
    public static readonly int scalex;
    public static readonly int scaley;
    public static readonly int occupition;
    public static readonly int weapon;
    public static readonly int body;
    public static readonly int point;
    public static readonly int title;
    public static readonly int part;
    public static readonly int rank;
    public static readonly int Xsitz;
    public static readonly int Ysitz;
    public static readonly int TitleId;
    public static readonly int Scale;
    public static readonly int High;
    static WDB_PvsModel()
    {
        WDBData data = CDataMgr.PvsModel;

        if (data != null)
        {
            data.GetFieldByName("ID", out ID);
            data.GetFieldByName("scalex", out scalex);
            data.GetFieldByName("scaley", out scaley);
            data.GetFieldByName("occupition", out occupition);
            data.GetFieldByName("weapon", out weapon);
            data.GetFieldByName("body", out body);
            data.GetFieldByName("point", out point);
            // title and TitleId, like scalex, scaley and Scale, are distinct columns, each with
            // its own handle.
            data.GetFieldByName("title", out title);
            data.GetFieldByName("part", out part);
            data.GetFieldByName("rank", out rank);
            data.GetFieldByName("Xsitz", out Xsitz);
            data.GetFieldByName("Ysitz", out Ysitz);
            data.GetFieldByName("TitleId", out TitleId);
            data.GetFieldByName("Scale", out Scale);
            data.GetFieldByName("High", out High);
        }
    }
}
