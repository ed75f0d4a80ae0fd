/*
 * Looks up ID and six SpecialEffect_i, Bone_i and Layer_i column handles of
 * CDataMgr.MonsterParticleEffect once; all stay 0 if the table is null.
 */
using UnityEngine;

public static class WDB_MonsterParticleEffect
{
	/// <summary>
	/// Static field initializers run in textual order, so this must stay above the arrays it sizes;
	/// moved below them, they would be allocated with length 0.
	/// </summary>
	public static readonly int MaxParticleCount = 6;
    public static readonly int ID;
    public static readonly int[] SpecialEffect = new int[MaxParticleCount];
    public static readonly int[] Bone = new int[MaxParticleCount];
    public static readonly int[] Layer = new int[MaxParticleCount];
	
	static WDB_MonsterParticleEffect()
	{
		WDBData data = CDataMgr.MonsterParticleEffect;
		if( data == null )
            return;

        data.GetFieldByName("ID", out ID);
        for (int i = 0; i < MaxParticleCount; ++i)
        {
            data.GetFieldByName("SpecialEffect_" + i, out SpecialEffect[i]);
            data.GetFieldByName("Bone_" + i, out Bone[i]);
            data.GetFieldByName("Layer_" + i, out Layer[i]);
        }
	}
}
