/*
 * Asks the player to confirm a paid unlock, then lets the pay check send the request that opens a
 * rune attribute.
 */
using UnityEngine;
using net_protocol;
/// <summary>
/// 解锁武魂
/// </summary>
public class XiLianActiveBtn : MonoBehaviour
{
    private int cost;
    void OnClick()
    {
        string text = Client.GetText(10007);
        // The cost is kept in a field so the OK handler charges the same amount shown in the
        // message.
        cost = CDataMgr.GetGameConfig(164);
        text = string.Format(text, cost);

        MessageBox messBox = new MessageBox();

        messBox.Show(text, gameObject.transform.parent.gameObject, this.gameObject, -100);
    }
    void OnMessageBoxClickOK()
    {
		ClientOperator.CheckToShowPayUI(cost,delegate()
			{
					// Bag mode identifies the rune by item id; otherwise the current constellation
					// is sent along with the slot.
					if (Client.RuneMgr.XiLianType == Enum_XiLianType.Enum_XiLian_Bag)
					{
						CClientSendMessage.SendRuneOpenAttr(Client.RuneMgr.CurXiLianItemID,
																Client.RuneMgr.CurXiLianSlot, (int)Client.RuneMgr.XiLianType);
					}
					else
					{
						CClientSendMessage.SendRuneOpenAttr(Client.RuneMgr.CurSelectCons,
																Client.RuneMgr.CurXiLianSlot, (int)Client.RuneMgr.XiLianType);
					}
			},false);
    }

	public XiLianAttrib Attr;
}
