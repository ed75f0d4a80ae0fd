/// <summary>
/// Whether an actor's red equipment group keeps it from being knocked back.
/// </summary>
public enum ActionRedEquipGroupNotHitBackState
{
    RedEquipGroupNotHitBack = 1,
}
