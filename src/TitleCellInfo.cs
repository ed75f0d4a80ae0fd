/// <summary>
/// 称号表格单元数据格式
/// </summary>
public class TitleCellInfo
{
    public CTitle Title;
    public bool IsHave;
    public bool IsUse;

    /// <summary>
    /// Stores a title together with whether it is owned and whether it is in use, exactly as
    /// passed.
    /// </summary>
    public TitleCellInfo(CTitle title, bool isHave, bool isUse)
    {
        Title = title;
        IsHave = isHave;
        IsUse = isUse;
    }
}
