/*
 * One button serves both roles in a PVP room: the room master starts the game, while other players
 * toggle their ready state. The label text is reset on each enable.
 */
using UnityEngine;

public class PVPReady : MonoBehaviour
{
	public UILabel m_Ready;
	
	void  OnEnable()
	{
	    m_Ready.text = CDataMgr.GetText(EClientText.E_CT_4016);
	}
	void  OnClick()
	{        
	    if (PVPController.mSelf.PvpMgr.IsMaster)
	    {
	        //开始游戏，
	        bool ready = true;
	        // A player with null m_Attr stops the start at once with its own message. Otherwise
	        // ready is ANDed across players, so a single unready player blocks the start.
	        foreach (PVPRoomPlayer player in PVPController.mSelf.PvpMgr.Players)
	        {
	            if (player.m_Attr == null)
	            {
                    Client.DoTishiCentre(0, CDataMgr.GetText(EClientText.E_CT_4035), 1);
	                Client.ShowUniqueSystemText(CDataMgr.GetText(EClientText.E_CT_4035), 1);
	                return;
	            }
	            ready &= player.m_bReady;
	        }
	        if (!ready)
	        {
	            Client.DoTishiCentre(0, CDataMgr.GetText(EClientText.E_CT_4036), 1);
	            Client.ShowUniqueSystemText(CDataMgr.GetText(EClientText.E_CT_4036), 1);
	            return;
	        }
	        CClientSendMessage.SendPvpPracticeStartGame();
	    }
	    else
	    {
	        // Sends the opposite of the current ready state and leaves IsReady itself unchanged
	        // here.
	        if (PVPController.mSelf.PvpMgr.IsReady)
	        {
	            CClientSendMessage.SendPvpPlayerUnready();
	        }
	        else
	        {
	            CClientSendMessage.SendPvpPlayerReady();
	        }
	    }
	}
}
