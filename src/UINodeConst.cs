/// <summary>
/// Names of the UI nodes Client.DoUINodeShow opens.
/// </summary>
public static class UINodeConst
{
    public const string LoginAward = "LoginAward";
    public const string SkillDisplayUI = "SkillDisplayUI";
}
