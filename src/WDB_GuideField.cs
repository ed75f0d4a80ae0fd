/// <summary>
/// Resolves seven column indices of CDataMgr.Guide once, when the static constructor first runs. Id
/// reads the column named ID. GuideHint holds the index of a column in this Guide table, not of the
/// separate guide hint table.
/// </summary>
public class WDB_GuideField
{
	public static readonly int Id;
	public static readonly int Trigger;
	public static readonly int TriggerParam;
	public static readonly int FinishableQuest;
	public static readonly int PopUp;
    public static readonly int Extra;
    public static readonly int GuideHint;
	
	public WDB_GuideField() { }
	
	static WDB_GuideField()
	{
		WDBData data = CDataMgr.Guide;
		if( data != null )
		{
			data.GetFieldByName( "ID", out Id );
			data.GetFieldByName( "Trigger", out Trigger );
			data.GetFieldByName( "TriggerParam", out TriggerParam );
			data.GetFieldByName( "FinishableQuest", out FinishableQuest );
			data.GetFieldByName( "PopUp", out PopUp );
            data.GetFieldByName("Extra", out Extra);
            data.GetFieldByName("GuideHint", out GuideHint);
		}
	}
}
