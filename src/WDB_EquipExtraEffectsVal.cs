/// <summary>
/// Looks up the LevelMin, LevelMax, EffectID1 and seven EffectNum columns of
/// CDataMgr.EquipExtraEffectsVal. The results go into static ints that, unlike those of the other
/// table classes, are not readonly.
/// </summary>
public static class WDB_EquipExtraEffectsVal
{
	public static int MaxEffectCount;
	public static int LevelMin;
	public static int LevelMax;
	public static int EffectID1;
	public static int[] EffectNum;
	static WDB_EquipExtraEffectsVal()
	{
		WDB_EquipExtraEffectsVal.MaxEffectCount = 7;
		WDB_EquipExtraEffectsVal.EffectNum = new int[WDB_EquipExtraEffectsVal.MaxEffectCount];
		WDBData equipExtraEffectsVal = CDataMgr.EquipExtraEffectsVal;
		// Returning here leaves LevelMin, LevelMax, EffectID1 and every EffectNum slot at 0.
		if (equipExtraEffectsVal == null)
		{
			return;
		}
		equipExtraEffectsVal.GetFieldByName("LevelMin", out WDB_EquipExtraEffectsVal.LevelMin);
		equipExtraEffectsVal.GetFieldByName("LevelMax", out WDB_EquipExtraEffectsVal.LevelMax);
		equipExtraEffectsVal.GetFieldByName("EffectID1", out WDB_EquipExtraEffectsVal.EffectID1);
		for (int i = 0; i < WDB_EquipExtraEffectsVal.MaxEffectCount; i++)
		{
			// The names have no separator, running from EffectNum0 through EffectNum6.
			equipExtraEffectsVal.GetFieldByName("EffectNum" + i, out WDB_EquipExtraEffectsVal.EffectNum[i]);
		}
	}
}
