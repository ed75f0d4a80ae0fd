/// <summary>
/// Battle area record (BattleAreas table): a rectangle, a sector or a centred rectangle, with the
/// height band it covers.
/// </summary>
public class ModelArea : ModelBase
{
    public int Type;
    public float Width;
    public float Height;
    public float Radius;
    public float Angle;
    public float HeightMin;
    public float HeightMax;
}
