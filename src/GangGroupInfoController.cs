/*
 * One member row in the gang member table. It stores the member's role id and position, shows up
 * or down buttons only when the viewing player is the master, and highlights itself when its id
 * equals the shared selection in GangGroupmainUIController.ChooseId. Clicking the row changes that
 * selection and repaints the highlight on its sibling rows.
 */
using UnityEngine;
using net_protocol;

public class GangGroupInfoController : BaseTableViewCell {

     public enum GangPosition{
        Master=9,Master_Son=8,p7=9,p6,p5,p4,p3,p2,p1,Member=0
     }

     public UILabel lblName;
     public UILabel lblJob;
     public GameObject BtnUp;
     public GameObject BtnDown;
     public GameObject chooseItem;

     public long mRoleId;
     private int mRolePosition;
     /// <summary>
     /// Set once cell data is applied, so OnEnable recomputes button visibility only for rows that
     /// already hold a member.
     /// </summary>
     private bool mInit = false;

     public int Index{
          set{
          }
     }

     public override void SetCellData(object cellData){
          if(cellData==null){
               return;
          }
          PBGangMember member=cellData as PBGangMember;
          mRoleId=member.member_role_id;
          lblName.text = member.member_role_name;
          lblJob.text = GangSenceController.mSelf.GangMgr.GetJob(member.gang_position);
          mRolePosition = member.gang_position;
          Helper.SetGameObjVisible(BtnUp, false);
          Helper.SetGameObjVisible(BtnDown, false);
          SetButsVis();
          mInit = true;
          RefreshChooseState();

     }

     void OnClick(){
          GangGroupmainUIController.ChooseId = mRoleId;
          RefreshChooseState();
     }

     void RefreshChooseState(){
          // Only rows under the same parent are repainted.
          GangGroupInfoController[] infos=transform.parent.GetComponentsInChildren<GangGroupInfoController>();
          foreach(GangGroupInfoController info in infos){
               if(info.mRoleId!=GangGroupmainUIController.ChooseId){
                    GameObjectOperator.SetGameObjectUnActive(info.chooseItem);
               }
               else{
                    GameObjectOperator.SetGameObjectActive(info.chooseItem);
               }
          }
     }

     void OnEnable(){
          Button.SetDelegateToButton(BtnUp, () =>
          {
               OnUp();
          });
          Button.SetDelegateToButton(BtnDown, () =>
          {
               OnDown();
          });
          if (mInit)
          {
               SetButsVis();
          }   
     }

     void OnUp(){
          // Promotion always targets Master_Son, so rows at 8 or above are refused.
          if(mRolePosition>=(int)GangPosition.Master_Son){
               Debug.Log("cant not UPUPUPUPUPUPUPUPUP");
               return ;
          }
          CClientSendMessage.SendGangApoint(new C2SGangAppoint(){
               position=(int)GangPosition.Master_Son,
          role_id=mRoleId});
     }
     void OnDown(){
          // Member (0) and Master (9) are not demoted; any other position is set to Member.
          if(mRolePosition==(int)GangPosition.Member||mRolePosition==(int)GangPosition.Master){
               Debug.Log(CDataMgr.GetText(9014));
               return;
          }
          CClientSendMessage.SendGangApoint(new C2SGangAppoint(){position=(int)GangPosition.Member,role_id=mRoleId,gang_id=GangSenceController.mSelf.GangMgr.CurGang.gang_id});
     }

     void SetButsVis(){
          Helper.SetGameObjVisible(BtnUp, false);
          Helper.SetGameObjVisible(BtnDown, false);
          if (GangSenceController.mSelf.GangMgr.Me == null){
               return;
          }
          // Example: for a master viewer, a row at position 0 shows Up and a row at 8 shows Down;
          // the viewer's own row at 9 also shows Down, which OnDown then refuses.
          if (GangSenceController.mSelf.GangMgr.Me.gang_position ==(int)GangPosition.Master){
               if(mRolePosition<(int)GangPosition.Master_Son){
                    Helper.SetGameObjVisible(BtnUp, true);
               }
               else{
                    Helper.SetGameObjVisible(BtnDown, true);
               }
          }
     }

}
