/*
 * Shows one item as a selectable cell and keeps its highlight in step with a shared selection.
 * Clicking raises the client's skill-list refresh with this cell's item ID. The handler then shows
 * casing_03 if that ID matches the cell's own and casing_02 if it does not.
 */
using UnityEngine;

public class MercenaryLearnSkillCell : MonoBehaviour {

    public UILabel m_ItemName;
    public UILabel m_Explain;
    public UITexture m_Tex;
    public UISlicedSprite m_Background;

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
        if (m_itemID == itemID)
        {
            m_Background.spriteName = "casing_03";
        }
        else
        {
            m_Background.spriteName = "casing_02";
        }
    }

    /// <summary>
    /// A null item leaves the cell's previous contents and ID unchanged, while a new item always
    /// starts unselected.
    /// </summary>
    public void SetItem(CItem item)
    {
        if (item != null)
        {
            m_itemID = item.GetID();
            m_ItemName.text = item.GetName();
            m_Explain.text = item.GetDesc();
            string path = "Textures/UI/Icon/" + item.GetIcon();

            m_Tex.material = Singleton<TextureMgr>.Instance.GetMaterialPath(path, m_Tex);
            m_Tex.depth = 4;
            m_Background.spriteName = "casing_02";
        }
    }

    void OnClick()
    {
        Client.DoRefreshMercenarySkillList(m_itemID);
    }

}
