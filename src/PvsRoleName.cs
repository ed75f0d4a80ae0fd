/*
 * Fills a head-up name plate. Without a name it shows a fallback title text and clears both
 * labels; otherwise it raises itself and shows the server and name.
 */
using UnityEngine;

public class PvsRoleName : MonoBehaviour
{
    public UILabel Lbl_Name;
    public UILabel Lbl_Server;
    public HeadUpTitle HeadUpTitleComp;
    private bool m_HasBaseY;
    private float m_BaseY;

    public void SetData(int title, string server, string name)
    {
        // Null and empty names both take this branch, which does not move the object back down
        // after an earlier raise.
        if (string.IsNullOrEmpty(name)) {
            HeadUpTitleComp.SetTitle(title, true);
            HeadUpTitleComp.TitleName.text = CDataMgr.GetText(EClientText.E_CT_7189);
            Lbl_Server.text = string.Empty;
            Lbl_Name.text = string.Empty;
        }
        else {
            
            // Raises this object by 60 units above its original height. Repeated calls keep the
            // same offset.
            if (!m_HasBaseY) { m_BaseY = transform.localPosition.y; m_HasBaseY = true; }
            transform.localPosition = new Vector3(transform.localPosition.x,m_BaseY + 60f,transform.localPosition.z);
            HeadUpTitleComp.SetTitle(title, true);
            Lbl_Server.text = server;
            Lbl_Name.text = name;
        }
    }
}
