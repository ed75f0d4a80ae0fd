/*
 * Fills one row of a gang member list from a PBGangMember and handles clicks on it. SetCellData
 * passes the data to SetData, which writes the labels and colours them by online state and gang
 * position, then clears the row's highlight. A click opens a small menu for the member, clears the
 * highlight on the sibling rows, then highlights this one. The menu object is held in the static
 * ChatCellController.friendMenu and reused across clicks.
 */
using UnityEngine;
using net_protocol;

public class GangMemberInfoController : BaseTableViewCell
{
    public UILabel lblname;
    public UILabel lblJob;
    public UILabel lblLevel;
    public UILabel lblContribute;
    public UILabel lblTime;
    public UILabel lblPower;
    public GameObject memberMenu;
    public GameObject SelectLight;
    
    private bool mSelected = false;
    /// <summary>
    /// Stored by SetData so a click can fill the menu, so SetData must run before OnClick.
    /// </summary>
    private PBGangMember mMember;

    Color mColorWhite = new Color32(255,248,231,255);
    Color mColorLeader = new Color32(255,210,000,255);
    Color mColorAssistant = new Color32(111,255,33,255);
    public static SmallMenuControler friendMenu=null;

    public override void SetCellData(object cellData)
    {
        base.SetCellData(cellData);
        SetData(cellData as PBGangMember);
        Selected(false);
    }

    public void SetData(PBGangMember member)
    {
        mMember = member;
        lblname.text = member.member_role_name;
        lblJob.text = GangSenceController.mSelf.GangMgr.GetJob(member.gang_position);
        lblLevel.text = "Lv" + member.member_level;
        lblContribute.text = member.gang_contribution_aggregate.ToString();
        lblPower.text = member.combat_power.ToString();

        if(member.online == 1)
        {
            lblTime.text = CDataMgr.GetText(9020);

            lblTime.color = Color.green;
            lblname.color = mColorWhite;
            int jobid = member.gang_position;
            // Online rows colour the position label: 9 gets the leader colour, 8 the assistant
            // colour, any other value white.
            if(jobid == 9)
            {
               lblJob.color = mColorLeader;
            }
            else if(jobid == 8)
            {
               lblJob.color = mColorAssistant;
            }
            else
            {
               lblJob.color = mColorWhite;
            }
            lblLevel.color = mColorWhite;
            lblContribute.color = mColorWhite;
            lblPower.color = mColorWhite;    
        }
        else
        {
            // Server milliseconds become seconds so they can be subtracted from
            // member_last_logout_time.
            long time = Client.GetServerTimeMills() / 1000L;
            long logtime = time-member.member_last_logout_time;
            long day = logtime / 86400;
            // Only a viewer whose own gang position is 8 or above sees the elapsed time; others
            // get fixed text 9021.
            if(GangSenceController.mSelf.GangMgr.Me.gang_position >= 8)
            {
                lblTime.text = day .ToString() + CDataMgr.GetText(9024);
                // Each unit is tried only when the larger one is zero. For example, logtime 5000
                // gives day 0 and hour 1, so the label is "1" plus text 9025; logtime 30 gives
                // minute 0 and is shown as 1 with text 9026.
                if(day <= 0)
                {
                    long hour = logtime / 3600;
                    lblTime.text = hour.ToString() + CDataMgr.GetText(9025);
                    if(hour <= 0)
                    {
                        long minute = logtime / 60;
                        lblTime.text = minute.ToString() + CDataMgr.GetText(9026);
                         if(minute <= 0)
                        {
                            lblTime.text = 1.ToString() + CDataMgr.GetText(9026);
                        }
                    }
                }
            }
            else
            {
                lblTime.text = CDataMgr.GetText(9021);
            }
            lblTime.color = Color.gray;
            lblname.color = Color.gray;
            lblJob.color = Color.gray;
            lblLevel.color = Color.gray;
            lblContribute.color = Color.gray;
            lblPower.color = Color.gray;
        }
        
    }

    void OnClick()
    {
        OpenGangMemberPanel();
        CancelAllSelected();
        // CancelAllSelected also clears this cell, so mSelected is false here and the toggle
        // always turns the highlight on.
        Selected(!mSelected);
    }

    private void OpenGangMemberPanel()
    {
        // No menu is shown for the viewer's own row.
        if (mMember.member_role_id == Client.ClientRole.role_id)
            return;

        // The first click creates the menu from the memberMenu prefab; later clicks move the
        // existing one onto this row and reactivate it.
        if (ChatCellController.friendMenu == null)
            ChatCellController.friendMenu = ((GameObject)Instantiate(memberMenu, transform.position, transform.rotation)).GetComponent<SmallMenuControler>();
        else
        {
             ChatCellController.friendMenu.transform.parent = transform;
             ChatCellController.friendMenu.transform.position = transform.position;
             ChatCellController.friendMenu.transform.rotation = transform.rotation;
             ChatCellController.friendMenu.gameObject.SetActive(true);
        }
        PlayerBasicInfoForShow basicinfo = new PlayerBasicInfoForShow();
        basicinfo.SetData(mMember.member_role_name, string.Empty, mMember.member_level.ToString(), string.Empty, mMember.online == 1? true : false);
        // transform.parent.parent requires the cell to sit at least two levels below another
        // object.
        ChatCellController.friendMenu.SetBasicData(SmallMenuControler.EMenuEnvType.GangUI, basicinfo, mMember.member_role_id, transform.position, transform.parent.parent);
    }

    public void Selected(bool flag)
    {
        mSelected = flag;
        SelectLight.SetActive(flag);
    }

    public void CancelAllSelected()
    {
        // GetComponentsInChildren skips inactive objects by default, so hidden rows keep their
        // selection state.
        GangMemberInfoController[] list = transform.parent.GetComponentsInChildren<GangMemberInfoController>();
        foreach(GangMemberInfoController item in list)
        {
            item.Selected(false);
        }
    }
}
