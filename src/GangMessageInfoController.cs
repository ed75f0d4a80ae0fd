/*
 * Table cell for one pending gang join request: SetCellData stores the member's role id and fills
 * name and level, and the buttons send approve (after a confirmation box) or reject for that id,
 * each hiding its own button once sent.
 */
using UnityEngine;

public class GangMessageInfoController : BaseTableViewCell
{
    public GameObject BtnOk;
    public GameObject BtnReject;
    public UILabel lblname;
    public UILabel lblLevel;
    /// <summary>
    /// Role id from the last SetCellData; both button handlers send it.
    /// </summary>
    long mID;

    void OnEnable()
    {
        Button.SetDelegateToButton(BtnOk, () =>
        {
            OnclickOk();
        });
        Button.SetDelegateToButton(BtnReject, () =>
        {
            OnReject();
        });

    }

    public override void SetCellData(object cellData)
    {
        if (cellData == null)
            return;
        net_protocol.PBGangMember Info = (net_protocol.PBGangMember)cellData;
        mID = Info.member_role_id;
        // Both buttons are re-shown because an earlier approve or reject on this cell hides one.
        Helper.SetGameObjVisible(BtnOk, true);
        Helper.SetGameObjVisible(BtnReject, true);
        lblname.text = Info.member_role_name;
        lblLevel.text = "Lv" + Info.member_level.ToString();
    }

    void OnclickOk()
    {
        MessageBox MsgBox = new MessageBox();
        MsgBox.Show(CDataMgr.GetText(EClientText.E_CT_7223), gameObject, () =>
        {
            CClientSendMessage.SendGangApprove(mID);
            Helper.SetGameObjVisible(BtnOk, false);
        }, null);
    }

    void OnReject()
    {
        CClientSendMessage.SendReject(mID);
        Helper.SetGameObjVisible(BtnReject, false);
    }

}
