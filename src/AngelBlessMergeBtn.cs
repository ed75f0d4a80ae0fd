/*
 * The merge button sends an automatic god-power merge request through the VIP privilege gate.
 */
using UnityEngine;

public class AngelBlessMergeBtn : MonoBehaviour 
{
	void OnClick()
	{
		CContainer angle_bag = Client.Inventory.GetAngleBag();
        if (angle_bag == null)
            return;

        Client.VipMgr.DoPrivilegeAction(WDB_VipField.AutoPowerMerge, () => {
            int godpower_count = 0;
            for (int i = 0, item_count = angle_bag.GetCapability() - 1; i <= item_count; i++)
            {
                CItem item = angle_bag.LookItem(i);
                if (null != item && null != item.GodGold_Mutable && item.GodGold_Mutable.Lock != 1 && item.GetQuality() >= (int)item_operator.E_Quality.E_ORANGE)
                { 
                    godpower_count++;
                } // if.
            } // for
            // Two or more unlocked items of orange quality or better trigger a confirmation box
            // before the request is sent. Otherwise the request is sent right away, with every
            // argument set to -1.
            if (godpower_count >= 2)
            {
                MessageBox mb = new MessageBox();
                mb.Show(string.Format(CDataMgr.GetText(10503)), gameObject, () => {
                    CClientSendMessage.SendRequestPowerMerge(-1, -1, -1, -1, -1);
                }, null);
            }
            else
            {
                CClientSendMessage.SendRequestPowerMerge(-1, -1, -1, -1, -1);
            }           
        }); // DoPrivilegeAction.


	}

} // class AngelBlessMergeBtn
