/*
 * Shows one soul (ghost) card in a grid, with its name tinted by quality, head texture, stars and
 * an on-fight badge. Clicks and selection limits depend on Client.CurrentScene.OpenSoulListType.
 * From the main list, a click opens the detail view. From a door list, the cell works out a
 * SelectType from shared state in Client.GhostMar, and clicks toggle the card in or out of that
 * door's selection. Client events subscribed in Start and removed in OnDestroy re-run SetItem,
 * which is the one path that rebuilds the visuals. So a subscribed cell keeps listening while it
 * is disabled.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GhostItemCell : EquipBaseItemCell
{
    private CItem m_Item;
    private const int mSoulPointNum = 3;
    public UILabel m_NameLabel;
    public UnityEngine.GameObject m_GhostUI;
    /// <summary>
    /// Parent object for the on-fight badge that AddFightSprite creates from mFightPrefabPath.
    /// </summary>
    public UnityEngine.GameObject OnTheFightSigh;
    public UITexture HeadIcon;
    public GhostStar stars;
    private string mFightPrefabPath = "Ghost/IsOnTheFight";
    private string mSelectPrefabPath = "Ghost/OutLight";

    private string mSoulCollectSelectPath = "Soul/Select";
    /// <summary>
    /// The three sign objects below are created on first need and then only shown or hidden, so
    /// each cell has at most one of each.
    /// </summary>
    private GameObject mOnTheFightSigh;
    private GameObject mSelectSigh;
    private GameObject mSoulCollectSign;
    /// <summary>
    /// True when game config 297 is 0. Cards whose ID is in limitIdList then become LimitSoul in
    /// door mode.
    /// </summary>
    private bool limitSpecialSoul;
    private List<int> limitIdList;
    /// <summary>
    /// Static, so it is shared by every GhostItemCell: one set of item IDs already added to
    /// mTotalGuardSoulNum for the current list.
    /// </summary>
    private static HashSet<long> mCountedGuardSoulIds = new HashSet<long>();
    /// <summary>
    /// Filled once, from the first non-null item's image scale, while it is 0. Later items reuse
    /// that same scale.
    /// </summary>
    float headScale;

    /// <summary>
    /// SelectType starts as NoneSelect. These subscriptions live until OnDestroy, not
    /// OnEnable/OnDisable.
    /// </summary>
    void Start()
    {
        selectTy = SelectType.NoneSelect;
        Singleton<Client>.Instance.ItemDataChanged += OnItemDataChanged;
        Singleton<Client>.Instance.EquipGhost += EquipGhost;
        Singleton<Client>.Instance.GhostHeritageSuccess += ChangeGhost;
        Singleton<Client>.Instance.EquipPartStarUpdateEve += RefreshUI;
        Singleton<Client>.Instance.EquipGhostSelectChange += EquipGhostSelectChange;
    }

    bool curHasInitiate = false;
    protected override void OnEnable()
    {
        {
            stars.ClearStars();
            curHasInitiate = false;

            // Re-read on every enable, so a config change applies the next time the cell is shown.
            int config = CDataMgr.GameConfig.GetData<int>(297, WDB_GameConfig.Param);
            limitSpecialSoul = config == 0 ? true : false;
            limitIdList = new List<int>();
            limitIdList.Add(61050);
            limitIdList.Add(62050);
            limitIdList.Add(63050);
            limitIdList.Add(64050);
            limitIdList.Add(65050);
            limitIdList.Add(66050);
        }
        
        // Both branches hand m_Item to SetItem. A null item clears the cell, a non-null one is
        // redrawn in full.
        if (m_Item != null)
        {
            SetItem(m_Item);
        }
        else
        {
            SetItem(null);
        }
        // Shows or hides the outline for the item currently in Client.GhostMar.ViewItemID.
        EquipGhostSelectChange(0);
    }


    void OnDestroy() 
    {
       
        Singleton<Client>.Instance.ItemDataChanged -= OnItemDataChanged;
        Singleton<Client>.Instance.EquipGhost -= EquipGhost;
        Singleton<Client>.Instance.GhostHeritageSuccess -= ChangeGhost;
        Singleton<Client>.Instance.EquipPartStarUpdateEve -= RefreshUI;
        Singleton<Client>.Instance.EquipGhostSelectChange -= EquipGhostSelectChange;

    }

    /// <summary>
    /// Hides the badge first, then shows it again only when MutableGhost.Equip is 1. With
    /// BreakLevel 2, the badge's mAdd label reads "+2". With 0, the label is hidden.
    /// </summary>
    private void SetStars()
    {
        GameObjectOperator.SetGameObjectUnActive(mOnTheFightSigh);
        if (m_Item != null)
        {
            if (m_Item.MutableGhost.Equip == 1)
            {
                GameObjectOperator.SetGameObjectActive(mOnTheFightSigh);
                if (mOnTheFightSigh == null)
                {
                    AddFightSprite();
                }
                if (m_Item.MutableGhost.BreakLevel > 0)
                {
                    Onfight fighLabel = mOnTheFightSigh.GetComponent<Onfight>();
                    fighLabel.mAdd.text = "+" + m_Item.MutableGhost.BreakLevel;
                    GameObjectOperator.SetGameObjectActive(fighLabel.mAdd);
                }
                else
                {
                    Onfight fighLabel = mOnTheFightSigh.GetComponent<Onfight>();
                    GameObjectOperator.SetGameObjectUnActive(fighLabel.mAdd);
                }

                GameObjectOperator.SetGameObjectActive(mOnTheFightSigh);
            }
            else
            {
                // A card that is not equipped also loses its selection outline here.
                GameObjectOperator.SetGameObjectUnActive(mOnTheFightSigh);
                if (mSelectSigh != null)
                {
                    GameObjectOperator.SetGameObjectUnActive(mSelectSigh);
                }
            }
        }

    }

    /// <summary>
    /// Ignores which item changed and re-fetches this cell's own item by ID from
    /// Client.ItemCollector, then redraws it. If the lookup yields null, SetItem clears the cell.
    /// </summary>
    private void EquipGhost(long itemId, bool IsEquipOn)
    {
        if (m_Item == null)
        {
            GameObjectOperator.SetGameObjectUnActive(mOnTheFightSigh);
            return;
        }

        CItem item;
        Client.ItemCollector.FindItem(m_Item.m_lItemID, out item);
        SetItem(item);


    }

    /// <summary>
    /// The badge becomes a child of OnTheFightSigh at a fixed local offset of (-37, 20, 0).
    /// </summary>
    private void AddFightSprite()
    {
        mOnTheFightSigh = NGUITools.AddChildByPath(mFightPrefabPath, OnTheFightSigh);
        mOnTheFightSigh.transform.localPosition = new Vector3(-37, 20, 0);
    }

    public CItem GetItem()
    {
        return m_Item;
    }

    /// <summary>
    /// Hides the signs but keeps them, so a later SetItem can show them again without creating them
    /// anew.
    /// </summary>
    public void Clear()
    {
        m_Item = null;
        GameObjectOperator.SetGameObjectUnActive(mOnTheFightSigh);
        if (mSelectSigh != null)
        {
            mSelectSigh.SetActive(false);
        }

        if (mSoulCollectSign != null)
        {
            mSoulCollectSign.SetActive(false);
        }

        m_NameLabel.text = string.Empty;
        HeadIcon.material = null;
        stars.ClearStars();
    }

    /// <summary>
    /// Result of the door-mode checks. OnClick rejects CannotSelect, OtherSelect and LimitSoul,
    /// each with its own message. SelfSelect and NoneSelect may be toggled.
    /// </summary>
    public enum SelectType
    {
        CannotSelect,
        OtherSelect,
        SelfSelect,
        LimitSoul,
        NoneSelect,
    }
    SelectType selectTy;




    /// <summary>
    /// 刷新UI
    /// </summary>
    private void RefreshUI()
    {
        if (m_Item != null)
        {
            SetItem(m_Item);
        }
    }

    /// <summary>
    /// A null item goes to Clear. Otherwise the name, colour, stars, badge, head texture and, in
    /// door mode, the select state and guard-soul count are rebuilt from the item.
    /// </summary>
    public void SetItem(CItem item)
    {
        m_Item = item;
        if (item != null)
        {
            if (headScale == 0)
            {
                headScale = m_Item.ConstGhost.GetImageScale();
            }
            
            // The scale is reset to one before headScale is applied, so repeated SetItem calls
            // don't multiply the scale again.
            HeadIcon.transform.localScale = Vector3.one;
            Color qualityCol = ColorOperation.GetNameColorByQuality(item.ConstGhost.GetQualityLevel());
            m_NameLabel.text = item.ConstGhost.GetName(item.MutableGhost.BreakLevel);
            m_NameLabel.color = qualityCol;
            HeadIcon.color = Color.white;
            // Reset here, so a state from the last item never carries over. The door-mode checks
            // below may set it again.
            selectTy = SelectType.NoneSelect;
            SetStars();
            bool isScale = false;
            // The callback sets isScale. If it runs during GetMonsterMaterial, the check below
            // sees true and does not apply headScale a second time.
            HeadIcon.material = Singleton<TextureMgr>.Instance.GetMonsterMaterial(item.ConstGhost.GetImageString(), HeadIcon, TextureMgr.TextureResizeType.ResizeBasedOnOrigin,
                () =>
                {
                    if(m_Item != null)
                    {
                        HeadIcon.transform.localScale *= headScale;
                        isScale = true;
                    }
                });
            if(!isScale)
            {
                HeadIcon.transform.localScale *= headScale;
            }
            
            stars.SetStar(m_Item.ConstGhost.GetStarNum());
            EquipGhostSelectChange(0);
            // JudgeSoulState runs first, and the checks after it can overwrite its result. A card
            // that another door selected but whose quality is below config 290 ends up
            // CannotSelect, not OtherSelect.
            if(Client.CurrentScene.OpenSoulListType == (int)WanbaoItem.OpenSoulListType.FromDoor)
            {
                JudgeSoulState(item);
               
                int itemId = item.ConstGhost.GetID();
               
                // Cards below the quality threshold are greyed. Among them, listed IDs become
                // LimitSoul when limitSpecialSoul is set, and all others become CannotSelect.
                if (item.ConstGhost.GetQualityLevel() < CDataMgr.GameConfig.GetData<int>(290, WDB_GameConfig.Param))
                {
                    HeadIcon.color = Color.gray;
                    if(limitSpecialSoul && limitIdList.Contains(itemId))
                    {
                        selectTy = SelectType.LimitSoul;
                    }
                    else
                    {
                        selectTy = SelectType.CannotSelect;
                    }
                }
                else if(limitSpecialSoul && limitIdList.Contains(itemId))
                {
                    // Cards of sufficient quality whose ID is listed are still blocked while the
                    // limit is on.
                    HeadIcon.color = Color.gray;
                    selectTy = SelectType.LimitSoul;
                }
                else if (!Client.GhostMar.SoulItemIdList.Contains(item.m_lItemID))
                {
                    // Counts each eligible card not in SoulItemIdList once per list: redraws and
                    // refills, the hidden template row's included, do not count it again. A door's
                    // tap resets the count to 0, which starts a new list.
                    if (Client.GhostMar.mTotalGuardSoulNum == 0)
                    {
                        mCountedGuardSoulIds.Clear();
                    }
                    if (mCountedGuardSoulIds.Add(item.m_lItemID))
                    {
                        Client.GhostMar.mTotalGuardSoulNum++;
                    }
                }
                
            }
            
        }
        else
        {
            Clear();
        }
    }

    /// <summary>
    /// Walks every door's list in Client.GhostMar.SoulPointDic and sets HasSelect if the card
    /// appears in any of them. If the list is null, it returns before HasSelect is reset.
    /// </summary>
    private void JudgeSoulState(CItem curItem)
    {
        long itemID = curItem.m_lItemID;//卡片ID
        Dictionary<int, List<CItem>> idDic = Client.GhostMar.SoulPointDic;
        int cueentDoorIndex = Client.GhostMar.mCurDoorIndex;
        if (idDic == null)
        {
            return;
        }
        
        HasSelect = false;
        foreach (int door in idDic.Keys)
        {
            for (int j = 0; j < idDic[door].Count; j++)
            {
                if (idDic[door][j].m_lItemID == itemID)//被选择过
                {
                    HasSelect = true;
                    // A card in the current door's list stays selectable. Only a card in a
                    // different door's list is greyed and marked OtherSelect.
                    if (door != cueentDoorIndex)
                    {
                        selectTy = SelectType.OtherSelect;
                        HeadIcon.color = Color.gray;
                    }
                }
            }

        }
        // A card in the current pending selection becomes SelfSelect, shows the collect sign and
        // is reported to the collect panel as selected. The loop stops at the first match.
        for (int i = 0; i < Client.GhostMar.CurSelectItemIdList.Count; i++)
        {
            if (Client.GhostMar.CurSelectItemIdList[i] == itemID)
            {
                selectTy = SelectType.SelfSelect;
                HeadIcon.color = Color.white;
                if (mSoulCollectSign == null)
                {
                    mSoulCollectSign = NGUITools.AddChildByPath(mSoulCollectSelectPath, this.gameObject);
                }
                mSoulCollectSign.SetActive(true);
                Client.DoSoulCollectPanelClick(curItem, true);
                break;
            }
        }
    }
    private bool hasSelect = false;
    public bool HasSelect 
    {
        set
        {
            hasSelect = value;
        }
        get
        {
            return hasSelect;
        }
    }

    /// <summary>
    /// Main-list mode records the item as ViewItemID and opens the detail view through the GhostUI
    /// on m_GhostUI. Door mode checks selectTy, then the selection count, then toggles.
    /// </summary>
    protected override void OnClick()
    {
        if (Client.CurrentScene.OpenSoulListType == (int)WanbaoItem.OpenSoulListType.FromMain)
        {            
            if (m_GhostUI != null && m_Item != null)
            {

                Client.GhostMar.ViewItemID = m_Item.m_lItemID;
                GhostUI ghostUi = m_GhostUI.GetComponent<GhostUI>();
                ghostUi.OpenGhostDetailUIFromCell();
            }
        }
        else if(Client.CurrentScene.OpenSoulListType == (int)WanbaoItem.OpenSoulListType.FromDoor)
        {
            //选择灵魂 过滤
            if (m_Item == null)
            {
                return;
            }
            
            // These checks run in order and each returns after showing its message, so a blocked
            // card never changes HasSelect.
            if (selectTy == SelectType.CannotSelect)
            {
                Client.DoTishiCentre(0, CDataMgr.GetText(47461));
                return;
            }
            if (selectTy == SelectType.OtherSelect)
            {
                Client.DoTishiCentre(0, CDataMgr.GetText(47458));
                return;
            }
            if (selectTy == SelectType.LimitSoul)
            {
                Client.DoTishiCentre(0, CDataMgr.GetText(47487));
                return;
            }
            // The count limit applies only when adding a card. Deselecting always works, even at
            // the limit: 3 of 3 chosen still lets any chosen card be removed.
            if (!HasSelect)
            {
                if(Client.GhostMar.mCurHasSelectNum >= Client.GhostMar.mCurCanSelectNum)
                {
                    string content = string.Format(CDataMgr.GetText(47459), Client.GhostMar.mCurCanSelectNum);
                    Client.DoTishiCentre(0, content);
                    return;
                }
            }

            // Flips the selection, shows the collect sign to match, creating it if needed, and
            // reports the new state to the collect panel.
            HasSelect = !HasSelect;
            if (mSoulCollectSign == null)
            {
                mSoulCollectSign = NGUITools.AddChildByPath(mSoulCollectSelectPath, this.gameObject);
            }
            mSoulCollectSign.SetActive(HasSelect);
            
            Client.DoSoulCollectPanelClick(m_Item, HasSelect);
        }
    }

    /// <summary>
    /// Only swaps in the new item object when its ID matches. Nothing is redrawn here.
    /// </summary>
    private void OnItemDataChanged(CItem item)
    {
        if (m_Item != null && item.m_lItemID == m_Item.m_lItemID)
        {
            m_Item = item;
        }
    }

    /// <summary>
    /// Fires for either side of a heritage transfer, so both the source and the destination card
    /// re-fetch their item and redraw.
    /// </summary>
    private void ChangeGhost(long srcID, long destID, int srcSoulID, int destSoulID)
    {

        if (m_Item != null)
        {
            if (m_Item.m_lItemID == srcID || m_Item.m_lItemID == destID)
            {
                Client.ItemCollector.FindItem(m_Item.m_lItemID, out m_Item);
                SetItem(m_Item);
            }

        }

    }


    /// <summary>
    /// Matches the cell's item against Client.GhostMar.ViewItemID. On a match, the outline is
    /// created on first need or shown again. On no match, it is hidden.
    /// </summary>
    void EquipGhostSelectChange(long ghostLongId)
    {
        if (m_Item != null)
        {
            if (m_Item.m_lItemID == Client.GhostMar.ViewItemID)
            {
                // In door mode the outline is never created or shown, so it cannot clash with the
                // collect sign.
                if (Client.CurrentScene.OpenSoulListType != (int)WanbaoItem.OpenSoulListType.FromDoor)
                {
                    if (mSelectSigh == null)
                    {
                        mSelectSigh = NGUITools.AddChildByPath(mSelectPrefabPath, this.gameObject);
                    }
                    else
                    {
                        GameObjectOperator.SetGameObjectActive(mSelectSigh);
                    }
                }
            }
            else
            {

                if (mSelectSigh != null)
                {
                    GameObjectOperator.SetGameObjectUnActive(mSelectSigh);
                }
            }
        }
    }
}
