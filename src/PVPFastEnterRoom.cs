/*
 * Sends a fast room-entry request for the current PVP room type when clicked.
 */
using UnityEngine;

/// <summary>
/// 跳转到之上房间
/// </summary>
public class PVPFastEnterRoom : MonoBehaviour
{
    void OnClick()
    {
       
        CClientSendMessage.SendPvpFastEnterRoom(Client.Pvp.RoomTP);
    }
}
