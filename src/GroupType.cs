/// <summary>
/// Actor groups as the AI events compare them.
/// </summary>
public enum GroupType
{
    Monster = (int)ECharaterType.EnumCharaterGroup.Demon,
}
