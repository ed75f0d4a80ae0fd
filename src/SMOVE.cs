/// <summary>
/// 移动交换
/// </summary>
public class SMOVE
{
    public int ifrom;
    public int ito;
    public int src_id;
    public int des_id;
    public int grp;
    public SMOVE()
    {
        Reset();
    }

    /// <summary>
    /// Sets all five fields to -1; the constructor calls it, so a new instance starts the same way.
    /// </summary>
    public void Reset()
    {
        ifrom = -1;
        ito = -1;
        src_id = -1;
        des_id = -1;
        grp = -1;
    }
};
