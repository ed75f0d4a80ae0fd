/*
 * Remembers the item ID from the latest skill-list refresh event. On use it passes that ID to
 * CClientSendMessage.SendMercenarySkillUseItem and then destroys its panel. Close and cancel only
 * destroy the panel.
 */
using UnityEngine;

public class MercenaryLearnSkillUI : MonoBehaviour {

    private int m_itemID;

    void Awake()
    {
        Singleton<Client>.Instance.RefreshMercenarySkillList += HandleRefreshMercenarySkillList;
    }

    void OnDestroy()
    {
        Singleton<Client>.Instance.RefreshMercenarySkillList -= HandleRefreshMercenarySkillList;
    }

    void HandleRefreshMercenarySkillList(int itemID)
    {
        m_itemID = itemID;
    }

    void OnClose()
    {
        DestroyImmediate(this.gameObject);
    }

    void OnUse()
    {
        CClientSendMessage.SendMercenarySkillUseItem(m_itemID);
        DestroyImmediate(this.gameObject);
    }

    void OnCancel()
    {
        DestroyImmediate(this.gameObject);
    }
}
