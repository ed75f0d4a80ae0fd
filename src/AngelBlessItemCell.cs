/*
 * Shows one god-power item as an animated sprite with a name label, a lock mark and a red tip, and
 * handles click, drag and drop for that slot. The cell has three states. SetItem and Clear open
 * it, Lock locks it, and FusionLock opens it with the name shown. Dragging records the cell as the
 * source in BlessUI. The drop target then sends a move request, runs the strengthening check, or,
 * in fusion mode, swaps items between bag cells and fusion cells through SetMoveData. Clicking a
 * locked bag cell offers to buy more bag space. Clicking a filled cell either toggles its item
 * lock or opens the item tooltip.
 */
using UnityEngine;

public class AngelBlessItemCell : MonoBehaviour
{
	protected CItem m_Item = null;
	
	// 窗口组索引.
	private int mGroup = -1;
	public int Group {set  {mGroup = value;} get{ return mGroup; } }
	[SerializeField]
	private int mIndex = -1;
	public int Index {set  {mIndex = value;} get{ return mIndex; } }

	[SerializeField]
	private bool mbLeft = false;
	public bool Left {set {mbLeft = value;} get{return mbLeft;} }
	/// <summary>
	/// Set by Lock and cleared by SetItem, Clear and FusionLock. While it is set, drops are ignored
	/// and a click offers to buy bag space.
	/// </summary>
	protected bool m_bLock = true;

	public UISpriteAnimation_Ex m_SpriteAnim = null;
    public UISprite mSpriteLock = null;
	public UILabel mLblName = null;
    public UILabel m_LimitTips = null;

	/// <summary>
	/// Overwritten from game config entry 317 before each purchase offer.
	/// </summary>
	public int BagCost = 2;
	/// <summary>
	/// Chooses what a drop does. When true, it sends a move request to the server. When false, it
	/// runs the local item-ID match check.
	/// </summary>
	public bool isUseInPray = true;
   
	public AngelBlessUI BlessUI = null;

	private bool isDisplayTips = false;

    /// <summary>
    /// ID of the last item shown by SetItem or SetItemName. In OnDrop, a dragged item is accepted
    /// only if its ID equals this one.
    /// </summary>
    private int needEquipID = 0;

    /// <summary>
    /// Server ID of the item placed into a fusion cell. SetMoveData copies this value from the
    /// front and behind cells into AngelMgr.
    /// </summary>
    public long ItemServerID = 0;

    public GameObject RedTips = null;
	

	public void Awake()
	{
		Init();
	}
	
    private void Init()
    {
        // Only a cell that is still locked is reset. In fusion mode its animation is left
        // unlocked.
        if (m_bLock && m_SpriteAnim != null &&
            Client.AngelMgr != null &&
            Client.AngelMgr.AngelType != AngelType.FusionEnum)
        {
            m_SpriteAnim.Lock();
        }

        if (m_bLock && mSpriteLock != null)
        {
            mSpriteLock.gameObject.SetActive(false);
        }

        if (m_bLock && mLblName != null)
        {
            mLblName.gameObject.SetActive(false);
        }

        // Brings back the limit-tip visibility set by OpenTips or CloseTips when the cell is
        // enabled again.
        m_LimitTips.gameObject.SetActive(isDisplayTips);
    }

    public void OnEnable()
    {
        Init();
    }

    public void Show(bool bFlag)
    {
        if (mLblName != null)
        {
            mLblName.gameObject.SetActive(bFlag);
        }
        if (mSpriteLock != null)
        {
            mSpriteLock.gameObject.SetActive(false);
        }
    }

	void OnDestroy()
	{
	}

	int GetLmitLevel()
	{
		// Reads the level from the cell table row numbered mIndex+1.
		return CDataMgr.GodPowerCell.GetData<int>( mIndex+1, WDB_GodPowerCell.Lv);
	}

	public void OpenTips()
	{
		isDisplayTips = true;
		m_LimitTips.gameObject.SetActive(true);
		m_LimitTips.text = string.Format(Client.GetText(3105), GetLmitLevel());
	}

	public void CloseTips()
	{
		isDisplayTips = false;
		m_LimitTips.gameObject.SetActive( false);
	}

    // 显示控制.
    public void SetItem(CItem item)
    {
        // Any call opens the cell, even a call with null, which shows an empty open slot.
        m_bLock = false;
        m_Item = item;
        mSpriteLock.gameObject.SetActive(false);

        if (item == null)
		{
            m_SpriteAnim.Clear();
			mLblName.gameObject.SetActive( false);
            if (RedTips != null)
            { 
                RedTips.SetActive(false);
            }
        }
		else
		{
            string effectName = item.GodPowerData.GetEffectName();
            int quality = item.GodPowerData.GetColorSeq();
            int speed = item.GodPowerData.GetSpeed();

            // The animation is rebuilt only when the effect name changes, so repeated refreshes of
            // the same item keep their current animation.
            if (m_SpriteAnim.namePrefix != effectName)               // 优化uv图片的原始创建.
            { 
			    m_SpriteAnim.SetAnim(effectName, quality, speed);
            } // if.

            // The lock mark and name are turned on only while the parent object is active. The
            // name text and colour are still updated either way.
            if (base.transform.parent.gameObject.active)
            {
                if (item.GodGold_Mutable.Lock == 1)
                {
                    mSpriteLock.gameObject.SetActive(true);
                }
                mLblName.gameObject.SetActive( true);			
            } // if.

			mLblName.text = item.GetName();
			mLblName.color = item.GetQuatityColor();
			needEquipID = item.GetID();

            //天使是否开启和突破
            if (WDB_GodLvExp.GetUpLvExp(m_Item.GetQuality(), item.GodGold_Mutable.Level) == -1 &&
                !Client.AwardBtnsVisiableStatus[14] &&
                GetPowerBreak(item.GodGold_Mutable.PowerID) != -1 && 
                item.GodGold_Mutable.InBag && !item.GodGold_Mutable.IsEqip && RedTips != null)
            {
                RedTips.SetActive(true);
                if (Client.AngelMgr != null)
                {
                    if (Client.AngelMgr.AngelType == AngelType.FusionEnum)
                    {
                        RedTips.SetActive(false);
                    }
                }
            }
            else if(RedTips != null)
            {
                RedTips.SetActive(false);
            }
        } // else.
    }

    /// <summary>
    /// 获取天使突破.
    /// </summary>
    /// <param name="id">天使id.</param>
    /// <returns>天使突破.</returns>
    private int GetPowerBreak(int id)
    {
        int breakid = CDataMgr.GodPower.GetData<int>(id, CGodPowerTableField.BreakID);
        return breakid;
    }

    /// <summary>
	/// 只码类名刷新.
    /// </summary>
    public void SetItemName(CItem item)
    {       
        // Shows only the coloured name on an emptied cell, with no animation, and records the ID
        // for the drop check.
        Clear();
        if( null != item)
        {
            needEquipID = item.GetID();
            mLblName.gameObject.SetActive(true);
		    mLblName.text = item.GetColorName();
        }
    }
	
	public void SetSlot(int Slot)
	{
		// Overwrites Index directly. The bag control passes encoded inventory slots here.
		mIndex = Slot;
	}



	public CItem GetItem()
	{
		return m_Item;
	}
	
	public void Clear()
	{
		m_bLock = false;
		m_Item = null;
        m_SpriteAnim.Clear();
        if (mLblName == null)
        {
            // The label is looked up once from the children if no label was assigned.
            mLblName = this.GetComponentInChildren<UILabel>();
        }
		mLblName.gameObject.SetActive(false);
        mSpriteLock.gameObject.SetActive(false);
	}
	
	public void Lock()
	{
		m_bLock = true;
		m_Item = null;
        // Unlike Clear, the item and animation are locked instead of cleared, and m_bLock stays
        // set until the next SetItem or Clear.
        m_SpriteAnim.Lock();
        if (mLblName == null)
        {
            mLblName = this.GetComponentInChildren<UILabel>();
        }
		mLblName.gameObject.SetActive(false);
        mSpriteLock.gameObject.SetActive(false);
	}

    /// <summary>
    /// Item ID that this fusion cell accepts. SetMoveData rejects any other ID.
    /// </summary>
    public int FusionPowerID { get; set; }

    public bool IsFusionMove { set { isFusionMove = value; } get { return isFusionMove; } }
    /// <summary>
    /// Both cells of a fusion move must allow it, or SetMoveData does nothing.
    /// </summary>
    private bool isFusionMove = true;

    /// <summary>
    /// 融合使用所有天使都转置时调用
    /// </summary>
    public void FusionLock()
    {
        // Opens the cell and empties it, but leaves the animation untouched and shows the name
        // label.
        m_bLock = false;
        m_Item = null;
        if (mLblName == null)
        {
            mLblName = this.GetComponentInChildren<UILabel>();
        }
        mLblName.gameObject.SetActive(true);
        mSpriteLock.gameObject.SetActive(false);
    }

    /// <summary>
    /// 显示tooltips.
    /// </summary>
    void OnClick()
    {
        ToolTips();
    } // OnClick

    void OnDrag()
    {
		// Only a filled cell in pray mode starts a drag. BlessUI keeps it as the source, and the
		// cursor copies its animation.
		if( m_Item != null && isUseInPray == true)
        {
            BlessUI.SetAngelBlessItemCell(this);
            BlessUI.m_uicursor.gameObject.SetActive(true);
            BlessUI.m_uicursor.SetAnim(m_Item.GodPowerData.GetEffectName(), m_Item.GodPowerData.GetColorSeq(), m_Item.GodPowerData.GetSpeed());
		} // if.
    } // OnDrag

    /// <summary>
    /// 天使验证与转移处理.
    /// </summary>
    void OnDrop()
    {
        // 检查格子是否锁定.
        if (m_bLock)
            return;

        // In fusion mode the move is handled locally by SetMoveData, and the ifrom/ito check below
        // is skipped.
        AngelBlessItemCell src_cell = BlessUI.GetSrcItemCell();
        //天使融合的时候不用验证
		if( Client.AngelMgr != null && Client.AngelMgr.AngelType == AngelType.FusionEnum)
        {
            SetMoveData(src_cell);
            return;
        }
        // 验证源有效性.
        if (src_cell != null)
        {
			// 强化时允许有错误的消息.
			if( this.isUseInPray == true)
			{
	            // In the move record, 1 means a left-side cell and 0 a right-side one. The record
	            // is filled with sides, indexes and group, then sent as a power-move request.
	            if (src_cell.Left == true)
	            {
	                BlessUI.MOVE.ifrom = 1;
	            }
	            else
	            {
	                BlessUI.MOVE.ifrom = 0;
	            }
	            if (Left == true)
	            {
	                BlessUI.MOVE.ito = 1;
	            }
	            else
	            {
	                BlessUI.MOVE.ito = 0;
	            }
	            BlessUI.MOVE.src_id = src_cell.Index;
	            BlessUI.MOVE.des_id = Index;
				BlessUI.MOVE.grp = Client.AngelMgr.GetGroup();
				CClientSendMessage.SendRequestPowerMove( BlessUI.MOVE.ifrom, BlessUI.MOVE.ito,
														 BlessUI.MOVE.src_id, BlessUI.MOVE.des_id,
														 BlessUI.MOVE.grp);
			} else
			{
	            if (Index >= 0)
	            {
	                // The cloned source item is shown here only if it is unlocked and its ID
	                // equals needEquipID. Its slot is set to INVAILD_SLOT, so it is detached from
	                // any bag slot.
	                CItem item = src_cell.GetItem().Clone();

	                if (item.GodGold_Mutable.Lock == 1)
	                {
	                    // 道具已锁定.
	                    Client.ShowSystemText(EClientText.E_CT_3238);
	                }
	                else
	                {
	                    if (needEquipID == item.GetID())
	                    {
	                        item.m_nSlot = CContainer.INVAILD_SLOT;		// 強化成功.
	                        SetItem(item);
	                    }
	                    else
	                    {
	                        Client.ShowSystemText(EClientText.E_CT_3236);	// 强化失败.
	                    }
	                } // else.
	            } // if.
			}
            // The mouse is reset only when a source cell existed. A drop with no source leaves the
            // cursor as it is.
            BlessUI.ResetMouse();
        }  // if.
    } // OnDrop.

    private void SetMoveData(AngelBlessItemCell cell)
    {
        CItem citem = null;
        if (cell != null)
        {
            // Moves are only between a bag side and a fusion side. A drop on the same side does
            // nothing.
            if (Left == cell.Left)
            {
                return;
            }
            CItem item = cell.GetItem().Clone();

            if (item.GodGold_Mutable.Lock == 1)
            {
                // 道具已锁定.
                Client.ShowSystemText(EClientText.E_CT_3238);
                return;
            }
            else
            {
                if (cell.IsFusionMove && IsFusionMove==true)
                {
                    // Source on the left: the fusion item goes back to the bag. The refresh is
                    // sent with this cell's Index, the source Index and the source item. The
                    // source cell is then emptied, its Index set to -2 and its server ID reset.
                    // After that, AngelMgr takes the current front and behind server IDs.
                    if (cell.Left)
                    {
                        BlessUI.MOVE.ifrom = 1;
                        citem = cell.GetItem();
                        Client.DoFusionMoveRefreshBag(Index, cell.Index, citem, cell.Left);
                        cell.Clear();
                        cell.Index = -2;
                        cell.ItemServerID = 0;
                        Client.AngelMgr.FusionFrontServerID = BlessUI.FusionFrontItemCell.ItemServerID;
                        Client.AngelMgr.FusionBehindServerID = BlessUI.FusionBehindItemCell.ItemServerID;
                    }
                    else
                    {
                        CItem setItem = cell.GetItem();
                        if (setItem.GetID() == FusionPowerID)
                        {
                            // Source on the right: the item must match FusionPowerID and reach the
                            // level in game config entry 318, otherwise a centre tip is shown. If
                            // it passes, this cell's old item is passed in the refresh, and this
                            // cell takes the new item, the source Index and the server ID.
                            if (setItem.GodGold_Mutable.Level < CDataMgr.GameConfig.GetData<int>(318, WDB_GameConfig.Param))
                            {
                                Client.DoTishiCentreSimple(-201564, 1);
                            }
                            else
                            {
                                BlessUI.MOVE.ifrom = 0;
                                citem = GetItem();
                                Client.DoFusionMoveRefreshBag(cell.Index, Index, citem, cell.Left);
                                SetItem(setItem);
                                Index = cell.Index;
                                ItemServerID = setItem.m_lItemID;
                                Client.AngelMgr.FusionFrontServerID = BlessUI.FusionFrontItemCell.ItemServerID;
                                Client.AngelMgr.FusionBehindServerID = BlessUI.FusionBehindItemCell.ItemServerID;
                            }
                        }
                        else
                        {
                            Client.DoTishiCentreSimple(47595, 1);
                        }
                    }
                    // These move fields are written after either branch, even when the right-side
                    // checks showed a tip and moved nothing.
                    BlessUI.MOVE.ito = 1;
                    BlessUI.MOVE.src_id = cell.Index;
                    BlessUI.MOVE.des_id = Index;
                    BlessUI.MOVE.grp = Client.AngelMgr.GetGroup();
                }
            }
        }
        // Runs on every path that reaches this point, including a null source cell, so the three
        // fusion cells always end with their names visible.
        BlessUI.FusionFrontItemCell.mLblName.gameObject.SetActive(true);
        BlessUI.FusionBehindItemCell.mLblName.gameObject.SetActive(true);
        BlessUI.FusionItemCell.mLblName.gameObject.SetActive(true);
        
    }

    /// <summary>
    /// 物品tips.
    /// </summary>
    /// <returns></returns>
    protected bool ToolTips()
    {
        // 快速购买.
		int count = 0;
        // A locked bag-side cell offers an expansion. The price comes from config entry 317, and
        // the increase request is sent only after the diamond check succeeds.
        if( mbLeft == false && m_bLock == true)
        {
			foreach( net_protocol.PBCount data in Client.Instance.mDataCountList)
			{
				if( data.id == InventoryFormula.BAG_GODPOWER)
				{
					count = data.count;
					break;
				}
			} // foreach.

			BagCost = CDataMgr.GameConfig.GetData<int>( 317, WDB_GameConfig.Param);
			ClientOperator.CheckBlueAndRedDiamond(BagCost,
                                    CDataMgr.GetText(EClientText.E_CT_309),
                                    (MessageBox.OnOK)delegate()
                                    {
                                        CClientSendMessage.SendIncreaseAngelBag();
                                        return;
                                    }, true);
        } // mbLeft.

        if (m_Item == null)
            return false;

        // 天使锁定处理.
        if( this.BlessUI.IsCheckLockBtn() == true && this.mbLeft == false)
        {
            if (mSpriteLock.gameObject.active == true)
            {
                // 已锁定直接解锁.
                CClientSendMessage.SendRequestUnLock(this.Index);
                this.BlessUI.UnLockBtn();
                return true;
            } else
            {
                if (mSpriteLock.gameObject.active == false)
                {
                    // 锁定行为.
                    CClientSendMessage.SendRequestLock(this.Index);
                    this.BlessUI.UnLockBtn();
                    return true;
                }
            }
        }
        Client.DoItemTooltips(m_Item, gameObject);
        return true;
    }


} // class AngelBlessItemCell
