/// <summary>
/// 活动表
/// </summary>
public class CActivityTableField
{
    /// <summary>
    /// Column indices into CDataMgr.Activity, filled by the static constructor; several C# names
    /// differ from the column names they are read from.
    /// </summary>
    public static readonly int ID;
    public static readonly int Name;
    public static readonly int Type;
    public static readonly int sort;
    public static readonly int Show;
    public static readonly int Desc;
    public static readonly int LvExplanation;
    public static readonly int Lv;
    public static readonly int time;
    public static readonly int Day;
    public static readonly int Hour;
    public static readonly int Minute;
    public static readonly int Hour1;
    public static readonly int Minute1;
    public static readonly int award;
    public static readonly int Number;
    public static readonly int InterfaceType;
    public static readonly int InterfaceNum;
    public static readonly int Icon;
    public static readonly int ShowArea;
    public static readonly int OpenDay;

    /// <summary>
    /// Runs once on first use of the class; when CDataMgr.Activity is null nothing is looked up and
    /// all 21 indices keep the default 0.
    /// </summary>
    static CActivityTableField()
	{
		WDBData db = CDataMgr.Activity;
        if (db != null)
        {
            db.GetFieldByName("ID", out ID);
            db.GetFieldByName("Name", out Name);
            db.GetFieldByName("Type", out Type);
            db.GetFieldByName("sort", out sort);
            db.GetFieldByName("Show", out Show);
            db.GetFieldByName("Desc", out Desc);
            db.GetFieldByName("LvExplanation", out LvExplanation);
            db.GetFieldByName("Lv", out Lv);
            db.GetFieldByName("time", out time);
            db.GetFieldByName("Day", out Day);
            // The fields Hour and Minute map to the columns "Hour0" and "Minute0", while Hour1 and
            // Minute1 keep the same suffix as their columns.
            db.GetFieldByName("Hour0", out Hour);
            db.GetFieldByName("Minute0", out Minute);
            db.GetFieldByName("Hour1", out Hour1);
            db.GetFieldByName("Minute1", out Minute1);
            db.GetFieldByName("award", out award);
            db.GetFieldByName("Number", out Number);
            db.GetFieldByName("InterfaceType", out InterfaceType);
            db.GetFieldByName("InterfaceNum", out InterfaceNum);
            // The column name here is lowercase "icon" while the field is Icon; renaming the field
            // does not change this string.
            db.GetFieldByName("icon", out Icon);
            db.GetFieldByName("ShowArea", out ShowArea);
            db.GetFieldByName("OpenDay", out OpenDay);
        }
	}
}
