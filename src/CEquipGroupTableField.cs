/// <summary>
/// Looks up the named columns of the equipment group table in CDataMgr.EquipGroup once, when the
/// type is first used, and stores what GetFieldByName reports for each in static readonly ints. The
/// array sizes are set before the table check, so the arrays always exist. If the table is null,
/// every scalar field and every array element stays 0. Per-slot columns are resolved by loops that
/// build each name from a prefix and the slot index.
/// </summary>
public class CEquipGroupTableField
{
	public static readonly int MaxEffectNum;
	public static readonly int ID;
	public static readonly int GroupDesc;
	public static readonly int UseProfession;
	public static readonly int Level;
	public static readonly int EquipQuality;
	public static readonly int PrefixLevel;
	public static readonly int[] Effect;
	public static readonly int[] EffectNum;
	public static readonly int[] Part;
	public static readonly int GroupEffect;
	public static readonly int Num;
	public static readonly int Weight;
	public static readonly int MaxSpecialEffectNum;
	public static readonly int[,] SpecialEffects;
	static CEquipGroupTableField()
	{
		CEquipGroupTableField.MaxEffectNum = 4;
		// Effect and EffectNum share the literal length 4, which matches MaxEffectNum, so slot i
		// of one pairs with slot i of the other. The literal is separate from MaxEffectNum and
		// does not change with it.
		CEquipGroupTableField.Effect = new int[4];
		CEquipGroupTableField.EffectNum = new int[4];
		CEquipGroupTableField.Part = new int[8];
		CEquipGroupTableField.MaxSpecialEffectNum = 3;
		// Each row is one special slot with three lookups: column 0 from SpecialEffect_, column 1
		// from Special_, and column 2 from SpecialDesc_.
		CEquipGroupTableField.SpecialEffects = new int[CEquipGroupTableField.MaxSpecialEffectNum, 3];
		WDBData equipGroup = CDataMgr.EquipGroup;
		if (equipGroup != null)
		{
			equipGroup.GetFieldByName("ID", out CEquipGroupTableField.ID);
			equipGroup.GetFieldByName("Level", out CEquipGroupTableField.Level);
			equipGroup.GetFieldByName("PreFixLevel", out CEquipGroupTableField.PrefixLevel);
			equipGroup.GetFieldByName("Num", out CEquipGroupTableField.Num);
			equipGroup.GetFieldByName("GroupDesc", out CEquipGroupTableField.GroupDesc);
			equipGroup.GetFieldByName("UseProfession", out CEquipGroupTableField.UseProfession);
			equipGroup.GetFieldByName("EquipQuality", out CEquipGroupTableField.EquipQuality);
			equipGroup.GetFieldByName("GroupEffect", out CEquipGroupTableField.GroupEffect);
			equipGroup.GetFieldByName("Weight", out CEquipGroupTableField.Weight);
			// Names come from the slot index, so Effect[2] reads "Effect_2". The matching counts
			// in the next loop read columns with a lowercase "num_" prefix.
			for (int i = 0; i < CEquipGroupTableField.Effect.Length; i++)
			{
				equipGroup.GetFieldByName("Effect_" + i.ToString(), out CEquipGroupTableField.Effect[i]);
			}
			for (int j = 0; j < CEquipGroupTableField.EffectNum.Length; j++)
			{
				equipGroup.GetFieldByName("num_" + j.ToString(), out CEquipGroupTableField.EffectNum[j]);
			}
			for (int k = 0; k < CEquipGroupTableField.Part.Length; k++)
			{
				equipGroup.GetFieldByName("Part_" + k.ToString(), out CEquipGroupTableField.Part[k]);
			}
			for (int l = 0; l < CEquipGroupTableField.MaxSpecialEffectNum; l++)
			{
				// For l = 1 this fills row 1 from SpecialEffect_1, Special_1 and SpecialDesc_1.
				equipGroup.GetFieldByName("SpecialEffect_" + l, out CEquipGroupTableField.SpecialEffects[l, 0]);
				equipGroup.GetFieldByName("Special_" + l, out CEquipGroupTableField.SpecialEffects[l, 1]);
				equipGroup.GetFieldByName("SpecialDesc_" + l, out CEquipGroupTableField.SpecialEffects[l, 2]);
			}
		}
	}
	public CEquipGroupTableField()
	{
	}
}
