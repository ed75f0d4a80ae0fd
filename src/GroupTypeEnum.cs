/// <summary>
/// Actor groups as the bullets compare them.
/// </summary>
public enum GroupTypeEnum
{
    GT_Invader = (int)ECharaterType.EnumCharaterGroup.Angle,
}
