/// <summary>
/// Gem types (the Gem table's Type column) and the count of professions.
/// </summary>
public class Def
{
    public const int PROFESSION_MAX = EPlayerProfession.E_MAX;

    public enum GEM_TYPE
    {
        E_EquipGemB = 2,
        E_EquipGemC = 3,
    }
}
