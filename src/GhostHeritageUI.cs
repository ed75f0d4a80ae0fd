/*
 * Drives the heritage panel that sits under a GhostInfoUI and compares two ghost items. One is the
 * viewed item, read from Client.GhostMar.GetViewGhostItem. The other is picked from a list, and
 * its ID arrives through the HeritageGhost event. RefreshUI stores the picked item and fills both
 * halves, each with its own name, level and stars plus the other item's star count beside an
 * arrow. Confirming the dialog opened by OnHeritageGhostClick passes both IDs to
 * CClientSendMessage.SendGhostHeritage. GhostHeritageSuccess then makes the parent show the
 * destination item and reloads the source, and the parent's UIClose event runs clearUI, which
 * destroys this panel.
 */
using UnityEngine;
public class GhostHeritageUI : MonoBehaviour
{
    public UIImageButton SelectedBtn;
    public UIImageButton HeritageBtn;

    public UILabel m_GhostName;
    public UILabel m_GhostLevel;
    public UILabel m_AddQuality;
    public UILabel m_GhostQuality;
    public UILabel m_ArrowLbl;

    public UILabel m_MainGhostName;
    public UILabel m_MainGhostLevel;
    public UILabel m_MainAddQuality;
    public UILabel m_MainGhostQuality;
    public UILabel m_MainArrowLbl;

    GhostInfoUI m_ParentUI;
    /// <summary>
    /// Picked item from the latest HeritageGhost event; it is null until one arrives, and the
    /// confirm callback reads it again at the moment the user confirms.
    /// </summary>
    CItem m_item;

    // for making big image
    public GameObject m_AvatarParent;
    public GameObject m_AvatarPrefab;
    GhostAvatar avatar;

    void Start()
    {
        Singleton<Client>.Instance.HeritageGhost += new Client.OnHeritageGhost(RefreshUI);
        Singleton<Client>.Instance.GhostHeritageSuccess += new Client.OnGhostHeritageSuccess(ChangeGhost);
        // OnEnable runs before Start, so m_ParentUI is already set when the panel is created under
        // a GhostInfoUI; without a parent no close hook is added.
        if (m_ParentUI != null)
        {
            m_ParentUI.UIClose += new GhostInfoUI.OnUIClose(clearUI);
        }
    }
    void OnDestroy()
    {
        // A new delegate over the same target and method compares equal, so these lines remove the
        // handlers added in Start.
        Singleton<Client>.Instance.HeritageGhost -= new Client.OnHeritageGhost(RefreshUI);
        Singleton<Client>.Instance.GhostHeritageSuccess -= new Client.OnGhostHeritageSuccess(ChangeGhost);
        if (m_ParentUI != null)
        {
            m_ParentUI.UIClose -= new GhostInfoUI.OnUIClose(clearUI);
        }
        m_item = null;
    }
    void OnEnable()
    {
        if (transform.parent != null)
        {
            // Both halves start from placeholders each time the panel is enabled; the picked half
            // stays that way until a HeritageGhost event arrives.
            SetGhostInfo(null);
            SetGhostInfoFromBag(null);
            m_ParentUI = transform.parent.GetComponent<GhostInfoUI>();
            m_ParentUI.SetTitle(CDataMgr.GetText(7104));
        }
    }

    public void RefreshUI(long itemID)
    {
        // The out parameter always overwrites m_item; if no item has this ID, m_item becomes
        // whatever FindItem returns and the labels keep their previous text.
        Client.ItemCollector.FindItem(itemID, out m_item);
        GameObjectOperator.SetGameObjectUnActive(m_ArrowLbl);

        if (m_item != null)
        {
            SetGhostInfo(m_item);
            SetGhostInfoFromBag(m_item);
        }
    }

    // 圣物传承界面点击选择灵魂后.  这里显示灵魂圣物的星级信息等
    private void SetGhostInfo(CItem m_item)
    {
        // The parameter hides the field of the same name. A null item shows placeholders and hides
        // the arrow.
        if (m_item == null)
        {
            m_GhostName.text = "???";
            m_GhostLevel.text = "???";

            m_GhostQuality.text = "???";
            m_AddQuality.text = string.Empty;
            GameObjectOperator.SetGameObjectUnActive(m_ArrowLbl);
        }
        else
        {
            int nStar = m_item.ConstGhost.GetStarNum();
            int nLevel = m_item.MutableGhost.Level;
            Color nColor = ColorOperation.GetNameColorByQuality(m_item.ConstGhost.GetQualityLevel());

            m_GhostName.text = m_item.ConstGhost.GetName(m_item.MutableGhost.BreakLevel);
            m_GhostName.color = nColor;
            m_GhostLevel.text = nLevel.ToString();
            m_GhostQuality.text = string.Format(CDataMgr.GetText(46518), nStar);

            // Any picked item enables the heritage button here, even when no viewed item exists.
            this.HeritageBtn.enable = true;

            CItem mainItem = Client.GhostMar.GetViewGhostItem();
            if (mainItem != null)
            {
                GameObjectOperator.SetGameObjectActive(m_ArrowLbl);
                // The add label carries the viewed item's stars, so a picked item with 3 stars and
                // a viewed item with 5 reads 3, arrow, 5.
                m_AddQuality.text = string.Format(CDataMgr.GetText(46518), mainItem.ConstGhost.GetStarNum());
            }
            else
            {
                m_AddQuality.text = string.Empty;
            }
        }
    }

    // 左侧灵魂圣物的星级信息等
    private void SetGhostInfoFromBag(CItem ItemFormSelect)
    {
        // Mirrors SetGhostInfo for the viewed item; ItemFormSelect only supplies the star count
        // beside the arrow, and passing null clears the arrow and add label.
        CItem mainItem = Client.GhostMar.GetViewGhostItem();
        if (mainItem != null)
        {
            int nStar = mainItem.ConstGhost.GetStarNum();
            int nLevel = mainItem.MutableGhost.Level;
            Color nColor = ColorOperation.GetNameColorByQuality(mainItem.ConstGhost.GetQualityLevel());

            m_MainGhostName.text = mainItem.ConstGhost.GetName(mainItem.MutableGhost.BreakLevel);
            m_MainGhostName.color = nColor;
            m_MainGhostLevel.text = nLevel.ToString();

            m_MainGhostQuality.text = string.Format(CDataMgr.GetText(46518), nStar);
            if (ItemFormSelect != null)
            {
                this.HeritageBtn.enable = true;
                GameObjectOperator.SetGameObjectActive(m_MainArrowLbl);
                m_MainAddQuality.text = string.Format(CDataMgr.GetText(46518), ItemFormSelect.ConstGhost.GetStarNum());
            }
            else
            {
                GameObjectOperator.SetGameObjectUnActive(m_MainArrowLbl);
                m_MainAddQuality.text = string.Empty;
            }
        }
        else
        {
            m_MainGhostName.text = "???";
            m_MainGhostLevel.text = "???";

            m_MainGhostQuality.text = "???";
            m_MainAddQuality.text = string.Empty;
            GameObjectOperator.SetGameObjectUnActive(m_MainArrowLbl);
        }
    }

    private void clearUI()
    {
        // Runs from the parent's UIClose event. It hides the select list found by its scene name,
        // clears the parent's pending star text and destroys this panel, which fires OnDestroy and
        // drops the Client handlers.
        GameObject ghostSelUI = GameObject.Find("GhostSelectUI");
        if (ghostSelUI != null)
        { ghostSelUI.SetActive(false); }

        if (m_ParentUI != null)
        {
            m_ParentUI.unChangeQuality();
        }
        Destroy(gameObject);
        return;
    }

    private void OnHeritageGhostClick()
    {
        CItem item = Client.GhostMar.GetViewGhostItem();
        // Both the viewed and the picked item must be present, otherwise the click does nothing.
        if (item == null || m_item == null)
        {
            return;
        }
        MessageBox messageBox = new MessageBox();
        int column = 0;
        // The cost comes from row 0 of the ChangeCord column; if that column is missing, no dialog
        // is shown at all.
        if (CDataMgr.GhostConfig.GetFieldByName("ChangeCord", out column))
        {
            int nNeedRmb = CDataMgr.GhostConfig.GetDataByNumber<int>(0, column);

            string mess = string.Format(CDataMgr.GetText(EClientText.E_CT_3157), item.ConstGhost.GetName(), this.m_GhostName.text, nNeedRmb);
            messageBox.Show(mess, gameObject,
                () =>
                {
                    // The viewed item is captured when the dialog opens, but m_item is read only
                    // when the user confirms.
                    CClientSendMessage.SendGhostHeritage(item.m_lItemID, m_item.m_lItemID);
                },
                null);
        }
    }
    // 传承界面 按OK 后. 显示新界面
    private void ChangeGhost(long srcID, long destID, int srcSoulID, int destSoulID)
    {
        // The destination becomes the viewed item only when a parent exists; the source ID then
        // refills the picked half.
        if (m_ParentUI != null)
        {
            Client.GhostMar.ViewItemID = destID;
            m_ParentUI.RefreshUI();
        }
        RefreshUI(srcID);
    }
    private void OnCancle()
    {
        // Only the parent is refreshed; this panel's labels are left as they are.
        if (m_ParentUI != null)
        {
            m_ParentUI.RefreshUI();
        }
    }
}
