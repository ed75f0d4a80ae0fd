/*
 * Holds inspector-assigned labels for one fight entry: its order, awards, name and experience.
 */
using UnityEngine;

public class FightInfoCellController : MonoBehaviour {

    public UILabel m_LabelFightOrder;
    public UILabel m_LabelAwardSomeThing;
    public UILabel m_LabelAwardItem;
    public UILabel m_LabelFightName;
    public UILabel m_LabelExp;
}
