/*
 * On click, asks the server for a summon when either the VIP privilege or the role level allows
 * it. Otherwise it shows a text with both requirements.
 */
using UnityEngine;

public class AngelMainLowbierBtn : MonoBehaviour
{
	
	void OnClick ()
	{
		// Either condition is enough, because the two are joined with OR.
		if (Client.VipMgr.Vip.CanSummon || Client.ClientRole.level >= CPlayerConfig.SummonPlayerLevel)
			CClientSendMessage.SendRequestGeneratePatch();
		else
		{
			Client.ShowSystemText(EClientText.E_CT_10006,CPlayerConfig.SummonPlayerLevel,Client.VipMgr.GetVipPrivilegeLevel(WDB_VipField.Summon));
		}
	}
}
