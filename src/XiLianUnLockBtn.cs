/*
 * Clicking sends a lock request with code 1, the counterpart of the lock button's 2, for this
 * attribute's Index; bag mode names the rune by CurXiLianItemID, other modes by CurSelectCons.
 */
using UnityEngine;

public class XiLianUnLockBtn : MonoBehaviour {

    public XiLianAttrib Attr;

    void OnClick()
    {
        if (Client.RuneMgr.XiLianType == Enum_XiLianType.Enum_XiLian_Bag)
        {
            CClientSendMessage.SendRuneLockAttr(Client.RuneMgr.CurXiLianItemID,
                Client.RuneMgr.CurXiLianSlot, Attr.Index, 1, (int)Client.RuneMgr.XiLianType);
        }
        else
        {
            CClientSendMessage.SendRuneLockAttr(Client.RuneMgr.CurSelectCons,
                Client.RuneMgr.CurXiLianSlot, Attr.Index, 1, (int)Client.RuneMgr.XiLianType);
        }
    }
}
