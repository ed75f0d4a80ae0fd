/// <summary>
/// Where an effect is drawn against the actor it belongs to (the Effects table's DepthType): at
/// its depth, in front of it or behind it.
/// </summary>
public static class EffectDepthTypeDefine
{
    public const int Same = 0;
    public const int Front = 1;
    public const int Behind = 2;

    public static int GetDepthWithTypeId(int typeId, int depth)
    {
        if (typeId == Front)
        {
            return depth + DepthRangeDefine.FrontDepthOffset;
        }
        if (typeId == Behind)
        {
            return depth + DepthRangeDefine.BehindDepthOffset;
        }
        return depth;
    }

    public static int GetDepthWithEffectId(int effectId, int depth)
    {
        if (CDataMgr.Effects != null && CDataMgr.Effects.HasIndex(effectId))
        {
            return GetDepthWithTypeId(CDataMgr.Effects.GetData<int>(effectId, WDB_Effects.DepthType), depth);
        }
        return depth;
    }
}
