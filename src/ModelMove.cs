/// <summary>
/// Move record (Move table): the move mode (EMoveModeType), its speeds and its walk and wait times.
/// </summary>
public class ModelMove : ModelBase
{
    public int Type;
    public float MoveX_Speed;
    public float MoveY_Speed;
    public int Min_Time;
    public int Max_Time;
    public float Wait_Min_Time;
    public float Wait_Max_Time;
}
