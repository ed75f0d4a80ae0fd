/*
 * Asks for a diamond payment priced from game config entry 342 and, once the check's callback
 * runs, sends the balance push add-count request.
 */
using UnityEngine;

public class UIBalanceTowerAddCount : MonoBehaviour
{
    void OnAddCount()
    {
        int buyCount = CDataMgr.GetGameConfigByIndex(342);
        string str = string.Format(CDataMgr.GetText(EClientText.E_CT_6004), buyCount);
        ClientOperator.CheckBlueAndRedDiamond(buyCount, string.Empty,
            () =>
            {
                CClientSendMessage.SendBalancePushAddCount();
            },
             true);
    }
}
