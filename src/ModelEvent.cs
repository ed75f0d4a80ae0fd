/// <summary>
/// AI event record (Events table). Each condition is -1 when the event does not use it.
/// </summary>
public class ModelEvent : ModelBase
{
    public int Under_Attack = -1;
    public int Life = -1;
    public int View = -1;
    public int Fell_Down = -1;
    public int Friend_Death = -1;
    public int Attack_Count = -1;
}
