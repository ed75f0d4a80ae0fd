/*
 * Clicking only sends the PVP quit message.
 */
using UnityEngine;

public class PVPQuit : MonoBehaviour
{
	
	void  OnClick()
	{
	    //发送退出消息
	    CClientSendMessage.SendPvpQuit();
	}
}
