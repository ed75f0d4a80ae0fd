/// <summary>
/// Caches the field handles of the FairyLevel table: seven equipment columns Equip_0 to Equip_6 in
/// Equips, and three effect rows where Effects[i,0] holds "Effect_i" and Effects[i,1] holds
/// "Num_i"; the sizes are set before the arrays are allocated.
/// </summary>
public static class WDB_FairyLevel
{
	public static readonly int ID;
	public static readonly int SkillLevel;
	public static readonly int MAX_EQUIP;
	public static readonly int MAX_EFFECTS;
	public static readonly int[] Equips;
	public static readonly int[,] Effects;
	public static readonly int Power;//战斗力

	static WDB_FairyLevel()
	{
		MAX_EQUIP = 7;
		MAX_EFFECTS = 3;
		Equips = new int[MAX_EQUIP];
		Effects = new int[MAX_EFFECTS,2];

		WDBData wdb = CDataMgr.FairyLevel;
		wdb.GetFieldByName("ID", out ID);
		wdb.GetFieldByName("SkillLevel", out SkillLevel);
		for (int i = 0; i < MAX_EQUIP; ++i)
		{
			wdb.GetFieldByName("Equip_" + i, out Equips[i]);
		}

		for (int i = 0; i < MAX_EFFECTS; ++i)
		{
			wdb.GetFieldByName("Effect_" + i, out Effects[i,0]);
			wdb.GetFieldByName("Num_" + i, out Effects[i,1]);
		}

		wdb.GetFieldByName("Power", out Power);
	}
}
