/*
 * Drives one rune slot in the bag grid. It shows a rune's icon along with three child objects
 * built from prefab paths: a lock marker, a star strip and a suit short-name bubble. Clicks become
 * bag-expansion purchases, lock toggles or a tooltip with inlay, refine and sell buttons. SetItem
 * and Clear build and tear down those children, and OnRuneUpdate, subscribed while the cell is
 * enabled, rebuilds the stars when the client reports a rune change. Locked cells (m_bLock) stand
 * for unopened slots and skip the base enable logic.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 符文盒子Cell(背包用)
/// </summary>
public class RuneItemCell : EquipBaseItemCell
{
    /// <summary>
    /// Created once, on the first SetItem, and after that only shown or hidden; OnClick reads its
    /// active state to choose between unlock and lock.
    /// </summary>
    private GameObject mLockSprite;   //上锁图片 
    /// <summary>
    /// Re-instantiated on every AddThreeStar call and destroyed by Clear and by a locked OnEnable,
    /// so it may be absent at any time and each use checks it for null.
    /// </summary>
    private GameObject mStars;       //星星图片
    /// <summary>
    /// Created lazily by AddSuitShortName when a suit short name exists, then only toggled.
    /// </summary>
    private GameObject mBackForShortName;//背景气泡
    /// <summary>
    /// Reset to false by SetItem and set true once SellRune has sent a sell request.
    /// </summary>
    private bool bIsThisBeenSold;
    static private MessageBox.OnOK _OnCloseDialog;
    
    private string mLockPrefabPath = "Constellation/LockForRune";
    private string mThreeStarPrefabPath = "Constellation/ThreeStar";
    private string BackgroundForShortName = "Constellation/RuneForShortName";

    /// <summary>
    /// When false, a click on an opened cell outside lock mode does nothing.
    /// </summary>
    public bool bToolTip = true;
    protected override void OnEnable()
    {
        // Subscribing before the lock check means locked cells also receive rune updates;
        // OnDisable removes the handler, so enable and disable cycles never stack subscriptions.
        Singleton<Client>.Instance.RuneUpdate += OnRuneUpdate;
        //如果是锁住的状态则销毁之并且直接返回，否则调用基类
        if (m_bLock)
        {
            if (mStars != null)
            {
                Destroy(mStars);
            }
            if (mLockSprite != null)
            {
                mLockSprite.SetActive(false);
            }
            // Returning here skips base.OnEnable, so an unopened slot shows none of the base item
            // display.
            return;
        }
        base.OnEnable();
    }

    private void OnDisable()
    {
        Singleton<Client>.Instance.RuneUpdate -= OnRuneUpdate;
    }

   /// <summary>
    /// 有符文发生变化时(特别用于获得新符文)
    /// </summary>
   private void OnRuneUpdate(int flag)
    {
       if(wk != null)
       {
           // The rune is looked up again by ID so the stars reflect the collector's current copy
           // rather than the one cached on the cell.
           CItem item = wk as CItem;

           CItem fatherItem = null;
           Client.ItemCollector.FindItem(item.m_lItemID, out fatherItem);

           if (fatherItem != null && fatherItem.Rune_slots.Count > 0)
           {
               // AddThreeStar destroys and re-creates the star object, then the star count
               // computed over all rune slots is written into its CellStars component.
               AddThreeStar(fatherItem);
               if (mStars != null)
               {
                   mStars.GetComponent<CellStars>().SetStars(Client.RuneMgr.GetEquipRuneStarNum(fatherItem, fatherItem.Rune_slots));
               }
           }
        }
    }

    /// <summary>
    /// 添加添加上锁图片
    /// </summary>
    private void AddLockSprite()
    {
        mLockSprite = NGUITools.AddChildByPath(mLockPrefabPath, this.gameObject);
        mLockSprite.transform.localPosition = new Vector3(38, 35, 0);
    }


    /// <summary>
    /// 得到图标所对应的物
    /// </summary>
    /// <returns>对应符文</returns>
    public CItem GetItem()
    {
        return wk as CItem;
    }

    /// <summary>
    /// 设置符文格子的物品
    /// </summary>
    /// <param name="item">设置在<paramref name="item"/></param>
    public override void SetItem(CItem item)
    {
        // Both overlays are hidden first so nothing from the previous item stays visible;
        // AddSuitShortName shows the bubble again only when the new rune has a suit short name.
        GameObjectOperator.SetGameObjectUnActive(m_EquipBord);
        GameObjectOperator.SetGameObjectUnActive(mBackForShortName);
        bIsThisBeenSold = false;
        base.SetItem(item);

		// The lock marker is built once and reused, so later calls only toggle it.
		if (mLockSprite == null)
		{
		    AddLockSprite();
		}

        if (item != null && item.Rune_slots != null && item.Rune_slots.Count > 0)
        {
            // Lock state is taken from the first rune slot only.
            if (item.Rune_slots[0].isLocked == true)
            {
                mLockSprite.SetActive(true);
            }
            else
            {
                mLockSprite.SetActive(false);
            }

            AddThreeStar(item);

            if (mStars != null)
            {
                mStars.GetComponent<CellStars>().SetStars(Client.RuneMgr.GetEquipRuneStarNum(item, item.Rune_slots));
            }
            AddSuitShortName(item);
        }
        else
        {
            // An empty item, or one without rune slots, hides every overlay instead of destroying
            // it.
            mLockSprite.SetActive(false);
            if (mStars != null)
            {
                GameObjectOperator.SetGameObjectUnActive(mStars);
            }
            if(mBackForShortName != null)
            {
                GameObjectOperator.SetGameObjectUnActive(mBackForShortName);
            }
        }
    }

    /// <summary>
    /// 清理该格子的数据
    /// </summary>
    public override void Clear()
    {
        base.Clear();
        GameObjectOperator.SetGameObjectUnActive(mBackForShortName);
        // Stars are destroyed rather than hidden, since SetItem always builds a fresh star object
        // anyway.
        if (mStars != null)
        {
            Destroy(mStars);
        }
        if (mLockSprite != null)
        {
            mLockSprite.SetActive(false);
        }
    }
    
    private void AddThreeStar(CItem item)
    {
        string prefab = string.Empty;
        // Without rune slots there is nothing to show, so any existing star object is destroyed.
        if (item != null && item.Rune_slots != null && item.Rune_slots.Count > 0)
        {
            prefab = mThreeStarPrefabPath;
            if (prefab != string.Empty)
            {
                if (mStars == null)
                {
                    mStars = NGUITools.AddChildByPath(prefab, this.gameObject);
                }
                else
                {
                    // An existing star object is destroyed and replaced, so each call yields a
                    // freshly instantiated prefab in its default state.
                    Destroy(mStars);
                    mStars = NGUITools.AddChildByPath(prefab, this.gameObject);
                    
                }
               
            }
            else
            {
                Destroy(mStars);
            }
        }
        else
        {
            if (mStars != null)
            {
                Destroy(mStars);
            }
        }
    }

    private void AddSuitShortName(CItem item)
    {
        string shortName = string.Empty;
        if (item != null)
        {
            // The short name is looked up by item ID; an empty result hides the bubble below.
            shortName = Client.RuneMgr.GetSuitShortName(item.GetID());

        }
        if (shortName != string.Empty)
        {
            if (mBackForShortName == null)
            {
                mBackForShortName = NGUITools.AddChildByPath(BackgroundForShortName, this.gameObject);
            }
            else
            {
                GameObjectOperator.SetGameObjectActive(mBackForShortName);
            }
            UILabel label = mBackForShortName.GetComponentInChildren<UILabel>();
            if (label != null)
            {
                label.text = shortName;
            }
            UISprite colorBack = mBackForShortName.GetComponentInChildren<UISprite>();
            if (colorBack != null)
            {
                // The bubble is tinted with the rune's quality colour; item is non-null here
                // because a null item always leaves the short name empty.
                colorBack.color = item.GetQuatityColor();
            }
        }
        else
        {
            if (mBackForShortName != null)
            {
                GameObjectOperator.SetGameObjectUnActive(mBackForShortName);
            }
        }
    }

    /// <summary>
    /// 开格子价钱的计算方式：(次数+1)*基础价格
    /// </summary>
    /// <param name="nTime"></param>
    /// <returns></returns>
    static public int CostNumber(int nTime)
    {
        int nInitCost = Singleton<CPlayerConfig>.Instance.GetInt("BagCost");
        // Cost rises linearly with the number of slots already opened: with BagCost 50 and two
        // earlier openings, nTime is 2 and the price is (2 + 1) * 50 = 150.
        return (nTime + 1) * nInitCost;
    }

    //点击功能
    protected override void OnClick()
    {
        // Checks run in priority order: an unopened slot always offers expansion, lock mode comes
        // next, and the tooltip opens only when neither applies.
        if (m_bLock)
        {
            //这里扩展背包格子用贵金属
            int nCost = CostNumber(Singleton<Client>.Instance.QueryDataCountByEnum(DataCountEnum.OPEN_RUNE_BAG));
            // The send callback runs only if the diamond check passes, so the expansion request is
            // gated by the player's currency.
            ClientOperator.CheckBlueAndRedDiamond(nCost, CDataMgr.GetText(EClientText.E_CT_309), delegate { CClientSendMessage.SendRuneIncreaseBag(); }, true);
        }
        else if (Client.RuneMgr.IsLockPress)
        {
            CItem item = GetItem();
            if (item == null)
            {
                return;
            }

            // A visible lock marker means the rune is locked, so the click unlocks it; otherwise
            // the click locks it.
            if (mLockSprite != null && mLockSprite.activeSelf)
            {
                //点击图标即解锁
                CClientSendMessage.SendRuneUnlock(item.m_lItemID);
            }
            else
            {
                CClientSendMessage.SendRuneLock(item.m_lItemID);
            }
            // After each request the scene object named ToLockBtn receives an OnClick message;
            // DontRequireReceiver keeps this silent if that object has no handler.
            GameObject.Find("ToLockBtn").SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
        }
        else if (bToolTip)
        {
            CustomToolTips(DoAddCustomToolTipsBtn());
        }
    }

    protected override System.Collections.Generic.List<ToolTipButton> DoAddCustomToolTipsBtn()
    {
        System.Collections.Generic.List<ToolTipButton> resList = new System.Collections.Generic.List<ToolTipButton>();
        // Buttons are listed in the order inlay, refine, sell; the tips button that fires each
        // callback hands it the rune's item data.
        AddTipsCustomBtn(ref resList, 46008, Inlay, string.Empty);
        AddTipsCustomBtn(ref resList, 46009, Xilian, string.Empty);
        AddTipsCustomBtn(ref resList, 202  , SellRune, string.Empty);
        return resList;
    }

    private void SellRune(CItemProto runeItemData)
    {
        // Anything that is not a CItem is ignored, since the sell message needs the item ID and
        // slot.
        if (runeItemData == null || !(runeItemData is CItem))
        {
            return;
        }

        var runeItem = runeItemData as CItem;

        var isAffirmSold = runeItem.GetData(CItemTableField.IsAffirmSold);

        // IsAffirmSold sets how many confirmations are needed: 1 asks once, 2 asks a second time
        // inside the first box's OK handler, and any other value sells at once.
        switch ((int)isAffirmSold)
        {
            case 1:
                MessageBox.JustShow(
                    CDataMgr.GetText(41401),
                        delegate
                        {
                            CClientSendMessage.SendSoldItem(runeItem.m_lItemID, runeItem.m_nSlot);
                            // The flag is set only inside the OK handler, so cancelling leaves it
                            // false.
                            bIsThisBeenSold = true; 
                        });
                break;
            case 2:
                MessageBox.JustShow(
                    CDataMgr.GetText(41401),
                    delegate
                    {
                            var messageBox = new MessageBox();
                            messageBox.Show(
                                CDataMgr.GetText(45003),
                                null,
                                null,
                                delegate
                                {
                                    // Reached only after both boxes are confirmed.
                                    CClientSendMessage.SendSoldItem(runeItem.m_lItemID, runeItem.m_nSlot);
                                    bIsThisBeenSold = true; 
                                },
                                CDataMgr.GetText(5),
                                CDataMgr.GetText(4), 
                                UIWidget.Pivot.Center, 
                                ToolTipButton.BackStyle.CommonBlack, 
                                ToolTipButton.BackStyle.CommonBlack);
                    });
                break;
            default:
                CClientSendMessage.SendSoldItem(runeItem.m_lItemID, runeItem.m_nSlot);
                bIsThisBeenSold = true;
                break;
        }
    }

    /// <summary>
    /// 洗炼功能
    /// </summary>
    /// <param name="item"></param>
    private void Xilian(CItemProto item)
    {
        CItem xiLianItem = item as CItem;
        Client.DoXiLian(xiLianItem, Enum_XiLianType.Enum_XiLian_Bag);
    }
    /// <summary>
    /// 镶嵌功能
    /// </summary>
    /// <param name="item"></param>
    private void Inlay(CItemProto item)
    {
        // Embedding requires that the currently selected constellation has been obtained;
        // otherwise a centred hint naming that constellation's battle name is shown and nothing is
        // sent.
        if (Client.RuneMgr.HaveGetThisCons(Client.RuneMgr.CurSelectCons))
        {
            CItem runeItem = item as CItem;
            CClientSendMessage.SendRuneEmbed(runeItem.m_lItemID, Client.RuneMgr.CurSelectCons, -1);
        }
        else
        {
            ConstellationData con = Client.RuneMgr.GetConsDataById(Client.RuneMgr.CurSelectCons);
            Client.DoTishiCentre(0, string.Format(CDataMgr.GetText(46010), con.GetBattleName()), 0);
        }
    }
}
