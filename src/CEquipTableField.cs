/// <summary>
/// Looks up the columns of the equipment table in CDataMgr.Equip through GetFieldByName once, on
/// first use of the type, and stores the results in static readonly ints. The three effect arrays
/// are sized from MAX_EFFECT before the null check, so they exist and hold zeros even when the
/// table is missing. In that case every scalar field also stays 0.
/// </summary>
public class CEquipTableField
{
	public static readonly int MAX_EFFECT;
	public static readonly int ID;
	public static readonly int Name;
	public static readonly int PartID;
	public static readonly int Strengthen;
	public static readonly int Inlay;
	public static readonly int Model;
	public static readonly int[] Effect;
	public static readonly int[] EffectParam;
	public static readonly int[] SpecialEffect;
	public static readonly int WeaponBigICon;
	public static readonly int MaxStrLvl;
	public static readonly int UpStarId;
	public static readonly int RandomEffectNum;
	public static readonly int AddEffectRan;
	public static readonly int EquiLv;
	public static readonly int UseLv;
	static CEquipTableField()
	{
		CEquipTableField.MAX_EFFECT = 3;
		// Effect, EffectParam and SpecialEffect are parallel arrays: index i of each is filled in
		// the same loop pass.
		CEquipTableField.Effect = new int[CEquipTableField.MAX_EFFECT];
		CEquipTableField.EffectParam = new int[CEquipTableField.MAX_EFFECT];
		CEquipTableField.SpecialEffect = new int[CEquipTableField.MAX_EFFECT];
		WDBData equip = CDataMgr.Equip;
		if (equip != null)
		{
			equip.GetFieldByName("ID", out CEquipTableField.ID);
			equip.GetFieldByName("Name", out CEquipTableField.Name);
			equip.GetFieldByName("PartID", out CEquipTableField.PartID);
			equip.GetFieldByName("Strengthen", out CEquipTableField.Strengthen);
			equip.GetFieldByName("Inlay", out CEquipTableField.Inlay);
			equip.GetFieldByName("Model", out CEquipTableField.Model);
			// MaxStrLvl reads the same "Strengthen" column as Strengthen, so both hold the same
			// result.
			equip.GetFieldByName("Strengthen", out CEquipTableField.MaxStrLvl);
			for (int i = 0; i < CEquipTableField.MAX_EFFECT; i++)
			{
				// {0:d} gives the plain decimal index, so for i = 2 the names are "Effect_2",
				// "num_2" and "SpecialEffect2". The last name has no underscore.
				equip.GetFieldByName(string.Format("Effect_{0:d}", i), out CEquipTableField.Effect[i]);
				equip.GetFieldByName(string.Format("num_{0:d}", i), out CEquipTableField.EffectParam[i]);
				equip.GetFieldByName("SpecialEffect" + i, out CEquipTableField.SpecialEffect[i]);
			}
			equip.GetFieldByName("WeaponBigICon", out CEquipTableField.WeaponBigICon);
			equip.GetFieldByName("UpStarId", out CEquipTableField.UpStarId);
			equip.GetFieldByName("RandomEffectNum", out CEquipTableField.RandomEffectNum);
			equip.GetFieldByName("AddEffectRan", out CEquipTableField.AddEffectRan);
			equip.GetFieldByName("EquiLv", out CEquipTableField.EquiLv);
			equip.GetFieldByName("UseLv", out CEquipTableField.UseLv);
		}
	}
	public CEquipTableField()
	{
	}
}
