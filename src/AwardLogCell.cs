/*
 * Fills the two labels of one award log row from an item, from a name and count, or from a play
 * count shown with a localized daily or other template.
 */
using UnityEngine;

public class AwardLogCell : MonoBehaviour
{

    public UILabel m_name;
    public UILabel m_count;

    // Use this for initialization
    void Start()
    {

    }

    public void SetItemData(int itemID, int itemCount)
    {
        // An item ID of zero or less leaves both labels as they are.
        if (itemID > 0)
        {
            CItem item = new CItem();
            item.Init(itemID, 0, 0, "", null);
            m_name.text = item.GetColorName();
            m_count.text = string.Format("{0:d}", itemCount);
        }
    }

    public void SetData(string awardName, long awardCount, long playCount, int type)
    {
        // A negative playCount means there is no play count, so the row shows the award name and
        // count; otherwise the name is cleared.
        if (playCount < 0)
        {
            m_name.text = awardName;
            m_count.text = string.Format("{0:d}", awardCount);
        }
        else
        {
            m_name.text = string.Empty;
            if (type == (int)EnumTimeCountType.ENUM_TIME_TYPE_DAY)
            {

                m_count.text = string.Format(CDataMgr.GetText(3074), playCount);
            }
            else
            {

                m_count.text = string.Format(CDataMgr.GetText(3092), playCount);
            }
        }
    }
    /// <summary>
    /// 直接输入text
    /// </summary>
    public void SetData(string content, int type)
    {
        this.m_count.text = string.Empty;
        this.m_name.text = content;
    }

}
