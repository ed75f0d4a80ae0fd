/*
 * Fills one row of a merge list with a ghost item's level, its name by break level, and the merge
 * experience value from Client.GhostMar.GetGhostMergeExp for its ability ID and level. The name
 * and the experience share the quality color.
 */
using UnityEngine;

public class GhostMergeCell : MonoBehaviour
{
    public UILabel m_NameLabel;
    public UILabel m_LevelLabel;
    public UILabel m_ExpLabel;

    void Start()
    {
    }
    void Update()
    {
    }
    public void Clear()
    {
        m_LevelLabel.text = string.Empty;
        m_NameLabel.text = string.Empty;
        m_ExpLabel.text = string.Empty;
    }
    public void SetItem(CItem item)
    {
        // A null item blanks all three labels rather than leaving the previous row's text in
        // place.
        if (item != null)
        {
            Color nameColor = ColorOperation.GetNameColorByQuality(item.ConstGhost.GetQualityLevel());

            m_LevelLabel.text = item.MutableGhost.Level.ToString();
            m_NameLabel.text = item.ConstGhost.GetName(item.MutableGhost.BreakLevel);
            m_NameLabel.color = nameColor;

            int abID = item.ConstGhost.GetAbilityID();
            int lv = item.MutableGhost.Level;
            int exp = Client.GhostMar.GetGhostMergeExp(abID, lv);
            m_ExpLabel.text = exp.ToString();
            m_ExpLabel.color = nameColor;
        }
        else
        {
            Clear();
        }
    }
}
