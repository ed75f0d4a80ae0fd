/*
 * A page-view cell that shows one ghost item, given its item ID as cell data. SetCellData resolves
 * the ID to m_Item through Client.ItemCollector. RefreshUI then draws the name, stars, display
 * button and avatar animation, or clears the cell when there is no item. Heritage, merge,
 * star-update and display events re-resolve or redraw the current item. SetGhostShow supplies the
 * shared avatar and GhostUI, and a click stores the item ID in GhostMar.ViewItemID before opening
 * the detail view.
 */
using UnityEngine;

public class GhostEquipPageController : BasePageViewCell
{
    public UILabel m_GhostName;
    public UITexture m_texture;
    public GameObject DisplaySoul;
    public GhostStar stars;

    /// <summary>
    /// Null for an empty cell; RefreshUI then clears the display.
    /// </summary>
    private CItem m_Item;

    public GhostAvatar m_GhostAvatar;
    public GhostUI m_GhostUI;

    // Use this for initialization
    void Start()
    {
        Singleton<Client>.Instance.SoulDisplay += new Client.OnSoulDisplay(OnSoulDisplay);
        Singleton<Client>.Instance.GhostHeritageSuccess += new Client.OnGhostHeritageSuccess(ChangeGhost);
        Singleton<Client>.Instance.GhostTameSuccess += new Client.OnGhostTameSuccess(OnGhostTameSuccess);
        Singleton<Client>.Instance.GhostMerge += new Client.OnGhostMerge(GhostMergeSuccess);

        // Star updates reuse GhostMergeSuccess, which re-fetches the item and redraws.
        Singleton<Client>.Instance.EquipPartStarUpdateEve += new Client.OnEquipPartStarUpdate(GhostMergeSuccess);
    }

    void OnDestroy()
    {
        Singleton<Client>.Instance.SoulDisplay -= new Client.OnSoulDisplay(OnSoulDisplay);
        Singleton<Client>.Instance.GhostHeritageSuccess -= new Client.OnGhostHeritageSuccess(ChangeGhost);
        Singleton<Client>.Instance.GhostTameSuccess -= new Client.OnGhostTameSuccess(OnGhostTameSuccess);
        Singleton<Client>.Instance.GhostMerge -= new Client.OnGhostMerge(GhostMergeSuccess);
        Singleton<Client>.Instance.EquipPartStarUpdateEve -= new Client.OnEquipPartStarUpdate(GhostMergeSuccess);
    }

    void OnEnable()
    {
        // Redraws on every enable, which also clears an empty cell.
        RefreshUI(m_Item);
    }

    public override void SetCellData(object cellData)
    {
        base.SetCellData(cellData);
        // Cell data must be a boxed long item ID; any other type makes this cast throw.
        long itemid = (long)cellData;
        Client.ItemCollector.FindItem(itemid, out m_Item);
        RefreshUI(m_Item);
    }

    private void RefreshUI(CItem item)
    {
        // Callers pass m_Item itself, so both checks come down to whether m_Item is set.
        if (item != null && m_Item != null)
        {
            m_Item = item;
            stars.SetStar(m_Item.ConstGhost.GetStarNum());
            Color color = ColorOperation.GetNameColorByQuality(item.ConstGhost.GetQualityLevel());

            m_GhostName.text = string.Format(CDataMgr.GetText(46527), item.MutableGhost.Level) + item.ConstGhost.GetName(item.MutableGhost.BreakLevel);
            this.m_GhostName.color = color;

            // Hidden first, and shown again only when the VIP level reaches game config 210.
            DisplaySoul.SetActive(false);
            //显示武魂
            if (Client.VipMgr.Vip.Level >= CDataMgr.GetGameConfig(210))
            {
                SetDisPlayBtn(Client.GhostMar.ShowSoulId == item.m_lItemID);
            }

            //武魂显示
            if (m_GhostAvatar != null)
            {
                // If GetMonsterModel returns null, the avatar stays active but no new animation is
                // started.
                GameObjectOperator.SetGameObjectActive(m_GhostAvatar);
                int monsterId = item.ConstGhost.GetMonsterID();
                ModelPlayer mp = Client.GhostMar.GetMonsterModel(monsterId);
                if (mp != null)
                {
                    string ActorClip = Client.GhostMar.GetActorClipByID(mp.Actor);
                    if (m_GhostAvatar != null)
                        m_GhostAvatar.m_avatarTexture = m_texture;
                  
                    m_GhostAvatar.PlayAnimation(item.ConstGhost.GetID(), ActorClip, mp.Before, mp.After, item.ConstGhost.GetShow());
                }
            }
        }
        else
        {
            ClearUI();
        }
    }

    private void ClearUI()
    {
        if (m_GhostAvatar != null)
        {
            m_GhostAvatar.ClearAnimation();
            GameObjectOperator.SetGameObjectUnActive(m_GhostAvatar);
        }
        m_GhostName.text = CDataMgr.GetText(7139);
        stars.ClearStars();
        DisplaySoul.SetActive(false);
    }

    private void SetDisPlayBtn(bool display)
    {
        GameObjectOperator.SetGameObjectActive(DisplaySoul);

        UILabel label = DisplaySoul.GetComponentInChildren<UILabel>();
        UISlicedSprite sprite = DisplaySoul.GetComponentInChildren<UISlicedSprite>();

        // True means this item is the displayed soul; the label text and the sprite name differ
        // between the two states.
        if (display)
        {
            if (label != null)
            {
                label.text = CDataMgr.GetText(EClientText.E_CT_10329);
                sprite.spriteName = "yincang_icon";
            }
        }
        else
        {
            if (label != null)
            {
                label.text = CDataMgr.GetText(EClientText.E_CT_10328);
                sprite.spriteName = "xianshi_icon";
            }
        }
    }

    public void SetGhostShow(GhostAvatar gAvatar, GhostUI ghostUI)
    {
        m_GhostAvatar = gAvatar;
        m_GhostUI = ghostUI;
        GameObjectOperator.SetGameObjectActive(m_GhostAvatar);
        // Redraws right away so the newly supplied avatar shows this cell's ghost.
        RefreshUI(m_Item);
    }

    //查看武魂详细信息
    void OnClick()
    {
        if (m_Item != null && m_GhostUI!=null)
        {
            // ViewItemID is where GhostBreakUI reads, in its Start, which ghost to show.
            Client.GhostMar.ViewItemID = m_Item.m_lItemID;
            m_GhostUI.OpenGhostDetailUI();
        }
    }

    //显示武魂
    void OnGhostDisPlay()
    {
        if (m_Item != null)
        {
            // Only ghosts whose star count reaches game config 197 can be displayed; others get
            // tip 46516.
            if (m_Item.ConstGhost.GetStarNum() >= CDataMgr.GetGameConfig(197))
            {
                // Toggles the display: sends 0 when this item is already displayed, otherwise this
                // item's ID.
                if (Client.GhostMar.ShowSoulId == m_Item.m_lItemID)
                {
                    CClientSendMessage.SendSoulDisplay(0);
                }
                else
                {
                    CClientSendMessage.SendSoulDisplay(m_Item.m_lItemID);
                }
            }
            else
            {
                Client.DoTishiCentreSimple(46516, 1);
            }
        }
    }

    void OnSoulDisplay(long showSoulId)
    {
        // The passed ID is not used; the button is recomputed from GhostMar.ShowSoulId.
        if (m_Item != null)
            SetDisPlayBtn(Client.GhostMar.ShowSoulId == m_Item.m_lItemID);
    }

    void ChangeGhost(long srcID, long destID, int srcSoulID, int destSoulID)
    {
        if (m_Item != null)
        {
            // Only a cell whose item is the heritage source or destination redraws.
            if (m_Item.m_lItemID == srcID || m_Item.m_lItemID == destID)
            {
                // Re-resolving by ID makes RefreshUI read the object that ItemCollector now holds
                // for this ID.
                Client.ItemCollector.FindItem(m_Item.m_lItemID, out m_Item);
                RefreshUI(m_Item);
            }
        }
    }

    void OnGhostTameSuccess(CItem item)
    {
        if (m_Item != null && item.m_lItemID == m_Item.m_lItemID)
        {
        }
    }

    void GhostMergeSuccess()
    {
        if (m_Item != null)
        {
            Client.ItemCollector.FindItem(m_Item.m_lItemID, out m_Item);
            RefreshUI(m_Item);
        }
    }
}
