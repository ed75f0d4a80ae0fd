/// <summary>
/// Values of the attack configuration: professions and how bullets are made.
/// </summary>
public class Config_Data
{
    public enum ProfessionType
    {
        Archer = 3,
    }

    public enum GenerateType
    {
        SearchTargetGenerateTarget = 1,
        SearchTargetUniform = 2,
    }
}
