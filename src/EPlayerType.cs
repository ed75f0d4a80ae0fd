/// <summary>
/// Model type (ModelPlayer.Type) of an NPC.
/// </summary>
public enum EPlayerType
{
    NPC = 2,
}
