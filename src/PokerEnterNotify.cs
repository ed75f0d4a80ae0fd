/*
 * Enters the Poker scene on click. When the poker manager is initialised it loads at once;
 * otherwise it sends an enter request, and Update polls IsInit each frame and loads once when it
 * turns true.
 */
using UnityEngine;

public class PokerEnterNotify : MonoBehaviour
{
    private bool mShouldUpdate = false;
    void OnClick()
    {
        if (Client.PokerMgr.IsInit)
        {
            Singleton<Client>.Instance.AsyncLoadLevel("Poker", EClientState.E_CS_Poker);
        }
        else
        {
            Client.NetWork.SendNetEmptyMessage(NetOpcodes_C2SEnum.C2S_POKER_ENTER);
            mShouldUpdate = true;
        }
    }

    void Update()
    {
        if (!mShouldUpdate)
        {
            return;
        }
        if (Client.PokerMgr.IsInit)
        {
            mShouldUpdate = false;
            Singleton<Client>.Instance.AsyncLoadLevel("Poker", EClientState.E_CS_Poker);
        }
    }
}
