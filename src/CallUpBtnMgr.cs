/*
 * On click, reads the diamond cost from row 6 of the enchant-progress table and shows a message
 * box quoting it, passing a callback that sends the call-up request.
 */
using UnityEngine;

public class CallUpBtnMgr : MonoBehaviour
{
    void OnClick(object o)
    {
        WDBSheetLine data = CDataMgr.Enchant_Progress.GetData(6);
        int costDiamond = data.GetData<int>(WDB_Enchant_Progress.Expend_2);
        MessageBox msg = new MessageBox();
        msg.Show(string.Format(CDataMgr.GetText(10613), costDiamond), o as GameObject,
            delegate
            {
                // The coin check runs when the callback fires, not when the box opens; a role
                // short of coin gets a notice instead.
                if (Client.ClientRole.coin >= costDiamond)
                {
                    CClientSendMessage.SendCallUp();
                }
                else
                {
                    Client.DoTishiCentre(0, CDataMgr.GetText(5205), 2);
                }
            }, null);
    }
}
