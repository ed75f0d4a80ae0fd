/*
 * On click, sends a power-sell and then a power-collect request, each with -1, and each goes
 * through its own VIP privilege check.
 */
using UnityEngine;

public class AngelmainPickupBtn : MonoBehaviour
{

    void OnClick()
    {
		Client.VipMgr.DoPrivilegeAction(WDB_VipField.AutoPowerSell, delegate { CClientSendMessage.SendRequestPowerSell(-1); });
		Client.VipMgr.DoPrivilegeAction(WDB_VipField.AutoPowerCollect, delegate { CClientSendMessage.SendRequestPowerCollect(-1)  ;    });
   }
}
