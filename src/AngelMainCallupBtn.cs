/*
 * Asks the player to confirm summoning an NPC, either free or for 200 coin, and sends the matching
 * request when confirmed.
 */
using UnityEngine;

public class AngelMainCallupBtn : MonoBehaviour {
    const int CostMoney = 200;
    public bool bFree = false;

    static MessageBox.OnOK qr;

    void OnClick()
    {
        string message = string.Empty;
        if (bFree == false)
        {
            // Too little coin opens the pay UI instead of the confirmation.
            if(Client.ClientRole.coin < CostMoney)
            {
                ClientOperator.CheckToShowPayUI(CostMoney, delegate () { }, false);
                return;
            }
            message = Client.GetText(5425);
            message = string.Format(message, CostMoney);
        }
        else
        {
            message = Client.GetText(7375);
        }
        MessageBox mb = new MessageBox();
        mb.Show(message, gameObject.transform.parent.gameObject, gameObject, -100);
    }

    void OnMessageBoxClickOK()
    {
        // The coin balance is not checked again here; bFree alone picks the free or the paid
        // request.
        if (bFree)
        {
            Client.NetWork.SendNetEmptyMessage(NetOpcodes_C2SEnum.C2S_POWER_ENABLE_NPC_FREE);
        }
        else
        {
            CClientSendMessage.SendRequestEnableNpc();
        }
    }
}
