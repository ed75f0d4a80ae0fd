/// <summary>
/// Indexes of the defence values: physical and magic.
/// </summary>
public enum DefenceType
{
    Arrt = 0,
    Magic = 1,
}
