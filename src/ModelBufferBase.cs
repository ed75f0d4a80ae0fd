/// <summary>
/// Record that carries up to three buffers: each slot names a buffer id and its five parameters.
/// </summary>
public class ModelBufferBase : SkillModelBase
{
    public const int MaxBufferCount = 3;

    public int Buffer_1;
    public int Param_1_1;
    public int Param_1_2;
    public int Param_1_3;
    public int Param_1_4;
    public int Param_1_5;
    public int Buffer_2;
    public int Param_2_1;
    public int Param_2_2;
    public int Param_2_3;
    public int Param_2_4;
    public int Param_2_5;
    public int Buffer_3;
    public int Param_3_1;
    public int Param_3_2;
    public int Param_3_3;
    public int Param_3_4;
    public int Param_3_5;
}
