/*
 * Button handler: once SetItem binds an item, a click sends an offload request with that item's
 * group and index.
 */
using UnityEngine;
/// <summary>
/// 小天使卸载
/// </summary>
public class AngelBlessUnload : MonoBehaviour {

    //按钮绑定Item
    private AngelBlessItemCell m_item;

    public void SetItem(AngelBlessItemCell item)
    {
        m_item = item;
    }

    private void OnClick()
    {
        if (m_item != null)
        {
            CClientSendMessage.SendRequestOffLoad(m_item.Group, m_item.Index);
        }
    }
}
