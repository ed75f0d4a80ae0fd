/*
 * One member row in the leadership-transfer table: SetCellData keeps the member's role id and
 * shows name and job, and the row's button asks for confirmation before sending the change-leader
 * request for that id.
 */
using UnityEngine;
using net_protocol;

public class GangGiveupInfoController : BaseTableViewCell{
     public UILabel lblName;
     public UILabel lblJob;
     public GameObject BtnGiveUp;

     private long mRoleId;
     private int mIndex;
     public GameObject chooseItem;

     public override void SetCellData(object cellData){
          // A null cell leaves the previous row contents in place.
          if(cellData==null){
               return;
          }
          PBGangMember member=cellData as PBGangMember;
          mRoleId=member.member_role_id;
          lblName.text = member.member_role_name;
          lblJob.text = GangSenceController.mSelf.GangMgr.GetJob(member.gang_position);
     }

     void OnEnable(){
          Button.SetDelegateToButton(BtnGiveUp, () =>
               {
                    OnChangeLeader();
               });
     }

     void OnChangeLeader(){
          MessageBox mb=new MessageBox();
          // The request is sent only from the confirm callback.
          mb.Show(string.Format(CDataMgr.GetText(9046),lblName.text),gameObject,()=>{
               CClientSendMessage.SendChangeGangLeader(mRoleId);
               Debug.Log("give up the gang to"+lblName.text);
          });
     }


}
