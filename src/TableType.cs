/// <summary>
/// Kinds of table view.
/// </summary>
public enum TableType
{
    Normal = 0,
    Advance = 1,
}
