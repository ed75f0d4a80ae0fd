/*
 * Handles the PvS button. With bOpen set it asks the server to enter. Otherwise, while bAtPvsRoom
 * is set, it cancels score matching or ranking readiness according to CurPvsState, and sends quit
 * when the flag is clear. OnClose runs the same choice.
 */
using UnityEngine;

public class PvStrideNotify : MonoBehaviour 
{
    public bool bOpen;

    void OnClick()
    {
        if (bOpen)
        {
            Client.NetWork.SendNetEmptyMessage(NetOpcodes_C2SEnum.C2S_WORLDWAR_ENTER);
        }
        else
        {
            if (Client.PvStrideMgr.bAtPvsRoom)
            {
                if (Client.PvStrideMgr.CurPvsState == PVS_State.Pvs_IntegralBattle)
                {
                    Client.NetWork.SendNetEmptyMessage(NetOpcodes_C2SEnum.C2S_WORLDWAR_SCOREGAME_MATCH_CANCEL);
                }
                else
                {
                    Client.NetWork.SendNetEmptyMessage(NetOpcodes_C2SEnum.C2S_WORLDWAR_RANKINGGAME_READY_CANCEL);
                }
            }
            else
            {
                Client.NetWork.SendNetEmptyMessage(NetOpcodes_C2SEnum.C2S_WORLDWAR_QUIT);
            }
        }
    }

    void OnClose()
    {
        OnClick();
    }
}
