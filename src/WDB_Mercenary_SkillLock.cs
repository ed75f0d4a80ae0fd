/// <summary>
/// Fetches the LockSkillNum, MoneyType and Num column handles of CDataMgr.Mercenary_SkillLock once;
/// they stay 0 if that table is null at first use.
/// </summary>
public class WDB_Mercenary_SkillLock
{
	public static readonly int LockSkillNum;
	public static readonly int MoneyType;
	public static readonly int Num;
	
	
	static WDB_Mercenary_SkillLock()
	{
		WDBData data = CDataMgr.Mercenary_SkillLock;
		if( data != null )
		{
			data.GetFieldByName("LockSkillNum", out LockSkillNum);
			data.GetFieldByName("MoneyType", out MoneyType);
			data.GetFieldByName("Num", out Num);
			
		}
	}
}
