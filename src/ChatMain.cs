using UnityEngine;
using net_protocol;

/// <summary>
/// The chat window: the page (channel) it shows, and the item a chat line carries.
/// </summary>
public class ChatMain : MonoBehaviour
{
    public EChannel CurrentChannel;

    /// <summary>
    /// The item shown with a chat line, built from the item data the message carries; null when it
    /// carries none.
    /// </summary>
    public static CItem InitShowItem(S2CChatMessage chat)
    {
        if (chat == null || chat.item_data == null)
        {
            return null;
        }
        CItem item = new CItem();
        item.Init(chat.item_data, chat.item_id);
        return item;
    }

    /// <summary>
    /// Called on logout. The chat lines themselves live in Client.chatList; the window keeps no
    /// new-message effect of its own between logins, so there is nothing more to drop here.
    /// </summary>
    public static void ClearMessageEffect()
    {
    }
}
