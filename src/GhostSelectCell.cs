/*
 * One cell of the ghost selection list, whose behaviour depends on Client.GhostMar.m_selectType.
 * In merge mode it shows merge experience and a click toggles it. In heritage mode it shows stars
 * and a click makes it the only selected cell. After each click it calls the Client hook for the
 * current mode, while GetItemID and IsSelected expose the cell's state.
 */
using UnityEngine;

public class GhostSelectCell : MonoBehaviour
{
    CItem m_Item;

    public UILabel m_NameLabel;
    public UILabel m_LevelLabel;
    public UILabel m_ExpLabel;
    public GameObject m_OkSprite;
    public GameObject m_CheckBack;
    public GameObject m_SelectSprite;
    

    public GhostStar Stars;

    /// <summary>
    /// Mirrors the check and highlight sprites; it changes only through SelectedGhost and Clear.
    /// </summary>
    bool m_Selected;

    public void Clear()
    {
        m_Item = null;
        m_LevelLabel.text = string.Empty;
        m_NameLabel.text = string.Empty;
        m_ExpLabel.text = string.Empty;
        m_OkSprite.active = false;
        m_SelectSprite.SetActive(false);
        m_CheckBack.SetActive(false);
        m_Selected = false;
    }
    public void SetItem(CItem item)
    {
        if (item != null)
        {
            m_Item = item;

            Color nameColor = ColorOperation.GetNameColorByQuality(item.ConstGhost.GetQualityLevel());
            m_LevelLabel.text = item.MutableGhost.Level.ToString();
            m_NameLabel.text = item.ConstGhost.GetName(item.MutableGhost.BreakLevel);
            m_NameLabel.color = nameColor;

            int abID = item.ConstGhost.GetAbilityID();
            int lv = item.MutableGhost.Level;
            int exp = Client.GhostMar.GetGhostMergeExp(abID, lv);

            m_CheckBack.SetActive(true);

            if (Client.GhostMar.m_selectType == GS_Type.merge_sel)
            {
                m_ExpLabel.text = exp.ToString();
                m_ExpLabel.color = nameColor;
            }
            else
            {
                Stars.SetStar(item.ConstGhost.GetStarNum());
            }
        }
        else
        {
           Clear();
        }
    }

    void OnClick()
    {
        if (m_Item != null)
        {
            if (Client.GhostMar.m_selectType == GS_Type.heritage_sel)
            {
                // 传承选择灵魂圣物时,只能选择一个
                CancelAllSelected();
            }
            // In heritage mode CancelAllSelected has just cleared this cell too, so m_Selected is
            // false and the click always selects; only merge mode toggles off again.
            SelectedGhost(!m_Selected);
            if (Client.GhostMar.m_selectType == GS_Type.merge_sel)
            {
                Client.DoGhostSelectMerge();
            }
            else if (Client.GhostMar.m_selectType == GS_Type.heritage_sel)
            {
                Client.DoGhostSelectHeritage();
            }
        }
    }

    public void SelectedGhost(bool flag)
    {
        m_Selected = flag;
        m_OkSprite.SetActive(flag);
        m_SelectSprite.SetActive(flag);
    }

    public void CancelAllSelected()
    {
        // The parent's children include this cell, so it is cleared as well.
        GhostSelectCell[] array = transform.parent.GetComponentsInChildren<GhostSelectCell>();
        foreach (GhostSelectCell cell in array)
        {
            cell.SelectedGhost(false);
        }
    }

    public long GetItemID()
    {
        // Requires an item set through SetItem, since a cleared cell holds null.
        return m_Item.m_lItemID;
    }

    public bool IsPurpleUp()
    {
        // True once the star count reaches game config value 198; a count exactly equal to that
        // value also counts.
        return m_Item.ConstGhost.GetStarNum() >= CDataMgr.GetGameConfig(198);
    }

    public bool IsSelected()
    {
        return m_Selected;
    }
}
