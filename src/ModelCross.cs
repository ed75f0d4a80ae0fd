/// <summary>
/// Scene object record (Cross table): what it is, its look and move, what touching it does, and
/// up to three things it leaves behind.
/// </summary>
public class ModelCross : ModelBase
{
    public int CrossType;
    public int Model;
    public string Before;
    public string After;
    public int Move;
    public int How;
    public int Effect;
    public int OutType_1;
    public int Out_1;
    public int Probability_1;
    public int OutType_2;
    public int Out_2;
    public int Probability_2;
    public int OutType_3;
    public int Out_3;
    public int Probability_3;
}
