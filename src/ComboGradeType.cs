/// <summary>
/// The combo levels that have a grade letter.
/// </summary>
public enum ComboGradeType
{
    ComboGrade_A = 1,
    ComboGrade_S = 2,
    ComboGrade_SS = 3,
}
