using UnityEngine;

/// <summary>
/// A player's name shown in a list: a click on it asks the server for that player's details.
/// </summary>
public class ChatShowPlayerName : MonoBehaviour
{
    public long PlayerId;

    void OnClick()
    {
        if (PlayerId > 0 && PlayerId != Client.ClientRole.role_id)
        {
            CClientSendMessage.SendGetPlayerDetail(PlayerId);
        }
    }
}
