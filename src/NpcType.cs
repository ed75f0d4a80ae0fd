/// <summary>
/// NPC table types, after NPCTypes.
/// </summary>
public enum NpcType
{
    RandomNpc = 8,
    MonsterNpc = 9,
}
