/// <summary>
/// Plain data holders: PayConfig carries one payment product's fields, while PaymentType and
/// PayDoubleType hold integer codes for product kind and double-bonus state.
/// </summary>
public class PayConfig
{
    public int Id;
    public int Type;
    public int Price;
    public int Number;
    public string Pid;
    public string Icon;
    public int award_amount;
    public bool isOpen;
    public int addPrecent;
}
public class PaymentType
{
    public const int RedDiamond = 1;
    public const int MonthCard = 2;
}
public class PayDoubleType
{
    public const int None_Double = 0;
    public const int Has_Double = 1;
}
