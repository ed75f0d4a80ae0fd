/// <summary>
/// 神灵所有能量转换表的静态字段名称
/// </summary>
public class CGodPowerTableField
{
    /// <summary>
    /// Runs once before the first use of any static member; the field initializers below run before
    /// this body, so MAX_EFFECT and both arrays are ready for the loop.
    /// </summary>
    static CGodPowerTableField()
    {
        WDBData dataBase = CDataMgr.GodPower;

        // When the table is not loaded, every index keeps its default of 0.
        if (dataBase != null)
        {
            dataBase.GetFieldByName("ID", out CGodPowerTableField.ID);
            dataBase.GetFieldByName("Name", out CGodPowerTableField.Name);
            dataBase.GetFieldByName("Exp", out CGodPowerTableField.Exp);
            dataBase.GetFieldByName("EffectName", out CGodPowerTableField.EffectName);
            dataBase.GetFieldByName("ColorSeqID", out CGodPowerTableField.ColorSeqID);
            dataBase.GetFieldByName("Speed", out CGodPowerTableField.Speed);
            dataBase.GetFieldByName("BreakID", out CGodPowerTableField.BreakID);
            dataBase.GetFieldByName("TopExpNum", out CGodPowerTableField.TopExpNum);

            for (int i = 0; i < MAX_EFFECT; i++)
            {
                // Column names are 1-based: i = 0 looks up "Effect_1".
                dataBase.GetFieldByName(string.Format("Effect_{0:d}", i + 1), out CGodPowerTableField.Effect[i]);

                for (int j = 0; j < MAX_EFFECT_PARAM_COUNT; j++)
                {
                    // For example, i = 1 and j = 0 resolve the column "Eff_2_1" into
                    // EffectParam[1, 0].
                    dataBase.GetFieldByName(string.Format("Eff_{0:d}_{1:d}", i + 1, j + 1), out CGodPowerTableField.EffectParam[i, j]);
                }
            }
        }
    }

    /// <summary>
    /// Must stay declared above Effect and EffectParam, because static initializers run in text
    /// order and both array sizes read these values.
    /// </summary>
    public static readonly int MAX_EFFECT = 3;
    public static readonly int MAX_EFFECT_PARAM_COUNT = 3;

    public static readonly int ID;
    public static readonly int Name;
    public static readonly int Exp;
    public static readonly int EffectName;
    public static readonly int ColorSeqID;
    public static readonly int Speed;
    public static readonly int BreakID;
    public static readonly int TopExpNum;
    public static readonly int[] Effect = new int[MAX_EFFECT];
    public static readonly int[,] EffectParam = new int[MAX_EFFECT, MAX_EFFECT_PARAM_COUNT];
}
