/*
 * One row of a cross-server ranking showing order, name, server and value, with a selection marker
 * whose sprite depends on whether the row is chosen.
 */
using UnityEngine;

public class PvPStrideRankCell : MonoBehaviour {
    public UISprite ChooseSprite;
    public UILabel m_OrderLable;
    public UILabel m_NameLable;
    public UILabel m_ServerNameLable;
    public UILabel m_NumLable;

    public void InitItemCellInfo(int rankOrder, string rankName, string rankServerName, float rankNum)
    {
        m_OrderLable.text = rankOrder.ToString();
        m_NameLable.text = rankName;
        m_ServerNameLable.text = rankServerName;
        // Uses the float's default formatting, so 12.5 shows as "12.5" and 12 shows as "12".
        m_NumLable.text = string.Format("{0}", rankNum); 
    }

    public void ChooseRoleCell(bool bRole)
    {
        if (bRole)
        {
            ChooseSprite.spriteName = "crystal_red_small";
        }
        else
        {
            ChooseSprite.spriteName = "crystal";
        }
        // Both sprites get the same 20 by 20 scale, so switching between them keeps the marker the
        // same size.
        Vector3 localScale = ChooseSprite.transform.localScale;
        localScale.x = 20;
        localScale.y = 20;
        localScale.z = 1;
        ChooseSprite.transform.localScale = localScale;

    }
}
