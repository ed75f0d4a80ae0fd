/// <summary>
/// Resolves the Id, Title, Icon, Message, LinkButton and Priority column indices of
/// CDataMgr.GuideHint. Id reads the column named ID, and a null table leaves all six at 0.
/// </summary>
public class WDB_GuideHint
{
	public static readonly int Id;
	public static readonly int Title;
	public static readonly int Icon;
	public static readonly int Message;
	public static readonly int LinkButton;
	public static readonly int Priority;

	public WDB_GuideHint() { }
	
	static WDB_GuideHint()
	{
		WDBData data = CDataMgr.GuideHint;
		if( data != null )
		{
			data.GetFieldByName( "ID", out Id );
			data.GetFieldByName( "Title", out Title );
			data.GetFieldByName( "Icon", out Icon );
			data.GetFieldByName( "Message", out Message );
			data.GetFieldByName( "LinkButton", out LinkButton );
			data.GetFieldByName( "Priority", out Priority );
		}
	}
}
