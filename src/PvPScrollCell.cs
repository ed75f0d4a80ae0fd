/*
 * One row of a PvP score list showing rank, name and score, with a highlight sprite that can be
 * switched on.
 */
using UnityEngine;

public class PvPScrollCell : MonoBehaviour {
    public UILabel m_OrderNumber;
    public UILabel m_PlayerName;
    public UILabel m_scoreNumber;
    public UISprite ChooseSprite;

    public void SetData(int order, string name, int score)
    {
        m_OrderNumber.text = order.ToString();
        m_PlayerName.text = name;
        m_scoreNumber.text = score.ToString();
    }

    public void ChooseRoleCell(bool bRole)
    {
        // Sets the red point sprite and forces its scale to 20 by 20, with z at 1.
        ChooseSprite.spriteName = "point_red";
        Vector3 localScale = ChooseSprite.transform.localScale;
        localScale.x  = 20;
        localScale.y  = 20;
        localScale.z = 1;
        ChooseSprite.transform.localScale = localScale;
    }
}
