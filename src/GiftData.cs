/// <summary>
/// Holds one gift entry. The constructor used decides which fields are filled: fromType defaults to
/// 0 for the activity/code form and to 1 for the server-id form.
/// </summary>
public class GiftCellData
{
    public long activity_id;
    public string item_code;
    public int item_num;
    public GiftType m_Type;


    public int serverId;
    public int itemId;
    public int itemType;
    public int fromType;

    public GiftCellData(long activityId, string code, int num, GiftType m_type, int fromType = 0)
    {
        activity_id = activityId;
        item_code = code;
        item_num = num;
        m_Type = m_type;
        this.fromType = fromType;
    }

    /// <summary>
    /// This form leaves activity_id, item_code and m_Type at their default values.
    /// </summary>
    public GiftCellData(int severId, int itemId, int itemNum, int itemType, int fromType = 1)
    {
        this.serverId = severId;
        this.itemId = itemId;
        this.item_num = itemNum;
        this.itemType = itemType;
        this.fromType = fromType;
    }
}
