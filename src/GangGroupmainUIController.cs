/*
 * Holds the member selected in the member table and kicks that member with the kick button.
 */
using UnityEngine;
using net_protocol;
public class GangGroupmainUIController : MonoBehaviour {

     /// <summary>
     /// Static, so all member rows share it; -1 means nothing is selected, and a kick resets it to
     /// -1.
     /// </summary>
     public static  long ChooseId = -1;
     public GameObject BtnKick;
     void OnEnable(){
          Button.SetDelegateToButton(BtnKick, () =>
          {
               OnKickChooseOne();
          });
     }

     void OnKickChooseOne(){
          if(ChooseId ==-1){
               return;
          }
          CClientSendMessage.SendDismiss(ChooseId);
          ChooseId = -1;
          Debug.Log("set ttttttttttttttttttttttttttttt"+ChooseId);
     }
}
