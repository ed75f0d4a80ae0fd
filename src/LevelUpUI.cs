/*
 * Fills the level-up banner each time it is enabled, using the role's level for both the
 * congratulation text and the hint lookup.
 */
using UnityEngine;

public class LevelUpUI : MonoBehaviour
{
    public UILabel m_Congratulations;
    public UILabel m_Desc;

    void OnEnable()
    {
        m_Congratulations.text = string.Format(CDataMgr.GetText(EClientText.E_CT_13), Client.ClientRole.level);
        object val = CDataMgr.Hint.GetData(Client.ClientRole.level, WDB_HintField.Desc);
        // Levels without a hint get an empty description.
        if (val != null)
        {
            m_Desc.text = (string)val;
        }
        else
        {
            m_Desc.text = string.Empty;
        }
    }
}
