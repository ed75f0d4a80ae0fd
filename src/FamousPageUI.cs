/*
 * Writes a season number and date into the page's formatted season label.
 */
using UnityEngine;

public class FamousPageUI : MonoBehaviour {
    public UILabel m_SeasonInfo;
    public void SetData(int seasonNum, string date)
    {
        m_SeasonInfo.text = string.Format(CDataMgr.GetText((int)EClientText.E_CT_3240), seasonNum, date);
    }
}
