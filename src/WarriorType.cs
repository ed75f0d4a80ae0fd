/// <summary>
/// The professions (the EPlayerProfession numbers) as the relive screen compares them.
/// </summary>
public enum WarriorType
{
    Magic = EPlayerProfession.E_GUNNER,
}
