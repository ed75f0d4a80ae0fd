/// <summary>
/// Item quality of blue equipment.
/// </summary>
public static class ColorType
{
    public const int TYPE_BLUE = 4;
}
