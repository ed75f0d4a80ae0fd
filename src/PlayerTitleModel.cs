/// <summary>
/// Holds a title's id and the order value that PlayerTitleComparer sorts by.
/// </summary>
public class PlayerTitleModel
{
    public int m_titleID;
    public int m_titleOrder;

    public PlayerTitleModel(int titleid, int order)
    {
        this.m_titleID = titleid;
        this.m_titleOrder = order;
    }
}
