/// <summary>
/// Scene object kinds (the Cross table's CrossType).
/// </summary>
public enum ObjectCrossType
{
    TYPE_JI_GUAN_AN_OBJECT = ECrossType.E_BUILD,
}
