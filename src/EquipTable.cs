/// <summary>
/// Bags of the mercenary bag window.
/// </summary>
public class EquipTable
{
    public enum EBagTypeNew
    {
        HireList = 1,
    }
}
