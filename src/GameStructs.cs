/// <summary>
/// Plain field-only value types; a default instance has zero ids and Open set to false.
/// </summary>
public struct STR_SLOT_INFO
{
    public int slot;
    public bool Open;
    public int ItemID;
}

public struct St_CastleMoster
{
    public int MonsterID;
    public int Probility;
}
