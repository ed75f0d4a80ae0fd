/// <summary>
/// Groups of the hero screen's god power slots: the role (page 0), the fairy (1) and the bag (2)
/// pages, the left and right mercenaries, and the groups from the fifth to the tenth.
/// </summary>
public enum HeroGrid
{
    general = 0,
    fairy = 1,
    equip = 2,
    MerLeft = 3,
    MerRight = 4,
    fiveMer = 5,
    tenMer = 10,
}
