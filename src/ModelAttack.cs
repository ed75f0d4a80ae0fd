/// <summary>
/// Common attack record (Attacks table): reach and size of the hit, the emitter it fires and the
/// animation state it chains from.
/// </summary>
public class ModelAttack : ModelBase
{
    public string State;
    public int MoveType;
    public float X_Dis;
    public float Attack_Width;
    public float Attack_Height;
    public int Emitter_Id;
}
