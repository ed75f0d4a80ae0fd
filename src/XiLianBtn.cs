/*
 * Handles a click by sending SendRuneFreshAttr for Client.RuneMgr's current slot. It first asks
 * for confirmation through a MessageBox when AdvanceXiLian is 0 and any starred attribute has
 * locked other than 2, and it always goes through ClientOperator.CheckToShowPayUI with the diamond
 * cost.
 */
using UnityEngine;

public class XiLianBtn : MonoBehaviour
{
    public XiLianUI UI;

    void OnClick()
    {
        var slotInfo = Client.RuneMgr.GetSlotInfo(Client.RuneMgr.CurXiLianItemID, Client.RuneMgr.CurXiLianSlot);
        if (slotInfo == null)
            return;

        var tips = false;
        for (int i = 0; i < slotInfo.rune_attrs.Count; i++)
        {
            if (slotInfo.rune_attrs[i].isStar && slotInfo.rune_attrs[i].locked != 2)
                tips = true;
        }

        if (Client.RuneMgr.AdvanceXiLian == 0 && tips)
        {
            var box = new MessageBox();
            box.Show(CDataMgr.GetText(46012), null, () =>
            {
                SendXilianMessage();
            },null);
        }
        else
        {
            SendXilianMessage();
        }
    }

    void SendXilianMessage()
    {
        // The cost comes from the XiLianUI component two levels up the hierarchy, not from the UI
        // field, so the button must sit at that depth.
        var diamondCost = transform.parent.parent.gameObject.GetComponent<XiLianUI>().CurDiamondCost;
        ClientOperator.CheckToShowPayUI(diamondCost, () =>
        {
            // Bag mode sends the item id; any other type sends CurSelectCons in its place.
            if (Client.RuneMgr.XiLianType == Enum_XiLianType.Enum_XiLian_Bag)
            {
                CClientSendMessage.SendRuneFreshAttr(Client.RuneMgr.CurXiLianItemID, Client.RuneMgr.CurXiLianSlot, (int)Client.RuneMgr.XiLianType, Client.RuneMgr.AdvanceXiLian);
            }
            else
            {
                CClientSendMessage.SendRuneFreshAttr(Client.RuneMgr.CurSelectCons, Client.RuneMgr.CurXiLianSlot, (int)Client.RuneMgr.XiLianType, Client.RuneMgr.AdvanceXiLian);
            }
        }, false);
    }

    
}
