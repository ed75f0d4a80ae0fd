using UnityEngine;

public class PvsRoleName : MonoBehaviour
{
    public UILabel Lbl_Name;
    public UILabel Lbl_Server;
    public HeadUpTitle HeadUpTitleComp;

    public void SetData(int title, string server, string name)
    {
        // An empty name means the seat is vacant, so placeholder text replaces the name and the
        // server and name labels are cleared.
        if (string.IsNullOrEmpty(name)) {
            HeadUpTitleComp.SetTitle(title, true);
            HeadUpTitleComp.TitleName.text = CDataMgr.GetText(EClientText.E_CT_7189);
            Lbl_Server.text = string.Empty;
            Lbl_Name.text = string.Empty;
        }
        else {
            
            // Raises this object by 60 units from where it is now. Each call adds to the previous
            // offset.
            transform.localPosition = new Vector3(transform.localPosition.x,transform.localPosition.y + 60f,transform.localPosition.z);
            HeadUpTitleComp.SetTitle(title, true);
            Lbl_Server.text = server;
            Lbl_Name.text = name;
        }
    }
}
