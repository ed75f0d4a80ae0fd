/// <summary>
/// Looks up the Grade, Experience and CombatPower columns of the experience table. CurMaxLv is a
/// fixed 110, set even when the table is null.
/// </summary>
public class CExpField
{
	public static readonly int Grade;
	public static readonly int Experience;
	public static readonly int CombatPower;
	public static readonly int CurMaxLv;
	static CExpField()
	{
		CExpField.CurMaxLv = 110;
		WDBData exp = CDataMgr.Exp;
		if (exp != null)
		{
			exp.GetFieldByName("Grade", out CExpField.Grade);
			exp.GetFieldByName("Experience", out CExpField.Experience);
			exp.GetFieldByName("CombatPower", out CExpField.CombatPower);
		}
	}
	public CExpField()
	{
	}
}
