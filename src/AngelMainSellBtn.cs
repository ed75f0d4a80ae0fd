/*
 * On click, sends a power-sell request with argument -1 through a VIP privilege check.
 */
using UnityEngine;

public class AngelMainSellBtn : MonoBehaviour
{

    void OnClick()
    {
		Client.VipMgr.DoPrivilegeAction(WDB_VipField.AutoPowerSell, delegate { CClientSendMessage.SendRequestPowerSell(-1); });
    }
}
