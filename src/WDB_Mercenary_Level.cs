/// <summary>
/// Holds the column indices of the Mercenary_Level table: id, profession, grade, and the five
/// potential columns for life, physical and magic attack, and physical and magic defence. The
/// static constructor resolves each by name on first use.
/// </summary>
public class WDB_Mercenary_Level
{
    public static readonly int ID;				                    // 每组职业培养值
    public static readonly int Profession;	                        // 职业
    public static readonly int Grade;	                            // 等级
    public static readonly int LifePotential;	    		        // 生命培养值
    public static readonly int PhysicsAttackPotential;	            // 物攻培养值
    public static readonly int MagicAttackPotential;	            // 魔攻培养值
    public static readonly int PhysicsDefencePotential;	            // 物防培养值
    public static readonly int MagicDefencePotential;	            // 魔防培养值

    static WDB_Mercenary_Level()
    {
        WDBData data = CDataMgr.Mercenary_Level;
        // A null Mercenary_Level table at first use leaves all eight indices at 0, and being
        // readonly they cannot be set later.
        if (data == null)
            return;
        data.GetFieldByName("ID", out ID);
        data.GetFieldByName("Profession", out Profession);
        data.GetFieldByName("Grade", out Grade);
        data.GetFieldByName("LifePotential", out LifePotential);
        data.GetFieldByName("PhysicsAttackPotential", out PhysicsAttackPotential);
        data.GetFieldByName("MagicAttackPotential", out MagicAttackPotential);
        data.GetFieldByName("PhysicsDefencePotential", out PhysicsDefencePotential);
        data.GetFieldByName("MagicDefencePotential", out MagicDefencePotential);
    }
}
