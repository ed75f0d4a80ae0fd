/// <summary>
/// Looks up the star resonance columns of CDataMgr.EStarResonate into static readonly ints. Effects
/// holds one pair of lookups for each of its three effect slots.
/// </summary>
public class WDB_EquipStarResonate
{
	public static readonly int MaxEffect;
	public static readonly int ID;
	public static readonly int StepLevel;
	public static readonly int Icon;
	public static readonly int Dec;
	public static readonly int Quality;
	public static readonly int[,] Effects;
	static WDB_EquipStarResonate()
	{
		WDB_EquipStarResonate.MaxEffect = 3;
		WDB_EquipStarResonate.Effects = new int[WDB_EquipStarResonate.MaxEffect, 2];
		WDBData eStarResonate = CDataMgr.EStarResonate;
		eStarResonate.GetFieldByName("ID", out WDB_EquipStarResonate.ID);
		eStarResonate.GetFieldByName("StepLevel", out WDB_EquipStarResonate.StepLevel);
		eStarResonate.GetFieldByName("Icon", out WDB_EquipStarResonate.Icon);
		eStarResonate.GetFieldByName("Dec", out WDB_EquipStarResonate.Dec);
		eStarResonate.GetFieldByName("Quality", out WDB_EquipStarResonate.Quality);
		for (int i = 0; i < WDB_EquipStarResonate.MaxEffect; i++)
		{
			// Column names are 1-based while rows are 0-based. Row 0 reads Effect_1 into column 0
			// and Eff_1_1 into column 1, and row 2 reads Effect_3 and Eff_3_1.
			eStarResonate.GetFieldByName("Effect_" + (i + 1), out WDB_EquipStarResonate.Effects[i, 0]);
			eStarResonate.GetFieldByName(string.Format("Eff_{0:d}_1", i + 1), out WDB_EquipStarResonate.Effects[i, 1]);
		}
	}
	public WDB_EquipStarResonate()
	{
	}
}
