/*
 * Drives the fashion screen: a left list of cells for the role's occupation and the selected type,
 * and a right panel for the selected fashion. The right panel shows the fashion's name, scale tip,
 * price or unlock requirement, action buttons and effects. Start finds the avatar through a fixed
 * parent chain and builds the cells, then a coroutine clicks the default cell one frame later,
 * which reaches OnSelectFashion and RefreshUI. Server fashion events refresh both sides, button
 * handlers send equip, unequip or buy requests, and OnDisable rebuilds the avatar from the gear
 * actually equipped.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class FashionUIController : MonoBehaviour
{
    #region 伪预制体对象
    public GameObject m_LeftCell;
    public UILineFlowLayout m_LeftLineLayout;

    public UILabel m_NameLbl;
    public UILabel m_ScaleTipsLbl;

    //右侧属性
    public UILabel m_CombatLbl;

    public UILabel m_NeedVipLbl;

    public GameObject m_CostGo;//消耗的钻石数

    public GameObject m_RightEffectCell;
    public UILineFlowLayout m_RightEffectLineLayout;
    public UILabel m_RightDescLbl;

    public UIImageButton m_RightImageBtn;
    public UILabel CountDownLbl;

    /// <summary>
    /// Set in Start. RefreshUI and OnDisable use it without a null check, so they rely on Start
    /// having found the message container.
    /// </summary>
    private RoleAvatar mRoleAvatar;
    #endregion

    /// <summary>
    /// Selected fashion. It stays null until the first selection, which makes RefreshUI and the
    /// button handlers return early.
    /// </summary>
    private FashionData mCurFashionData;
    private List<FashionLeftCell> mLeftCells = new List<FashionLeftCell>();

    #region 边框战时装
    public GameObject m_BattleFashionButtonParent;
    public UIImageButton m_BattleFashionCityBtn;
    public UIImageButton m_BattleFashionBattleBtn;
    #endregion

    /// <summary>
    /// Events are subscribed in OnEnable, so they are in place even when setup stops early.
    /// OnDisable removes them.
    /// </summary>
    private void OnEnable()
    {
        Singleton<Client>.Instance.FashionUpdateEve += FashionUpdateEve;
        Singleton<Client>.Instance.BattleFashionUpdate += BattleFashionUpdate;
    }

    private void Start()
    {
        // The container is expected exactly four levels up; without it neither the avatar nor the
        // left cells are set up.
        UIParentMessageContainer messageContainer = transform.parent.parent.parent.parent.GetComponent<UIParentMessageContainer>();
        if(messageContainer == null)
        {
            return;
        }
        mRoleAvatar = messageContainer.RefObject[0].GetComponent<RoleAvatar>();
        GameObjectOperator.SetGameObjectActive(mRoleAvatar);
        InitLeftCells();
    }

    private void OnDisable()
    {
        // Lets the equip screen restore its own fashion position when this screen closes.
        RoleEquipController equipController = FindObjectOfType<RoleEquipController>();
        if (equipController != null)
        {
            equipController.SetFashionPosition();
        }
        Singleton<Client>.Instance.FashionUpdateEve -= FashionUpdateEve;
        Singleton<Client>.Instance.BattleFashionUpdate -= BattleFashionUpdate;

        string weaponModel = string.Empty;
        string bodyModel = string.Empty;

        // Scans container 8 slot by slot. A later slot of the same part overwrites an earlier one,
        // and a part with no item leaves its model empty.
        CContainer container = Client.Inventory.GetContainerEx(8);
        for (int i = 0; i < container.GetCapability(); i++)
        {
            CItem item = container.LookItem(i);
            if (item != null && item.Const != null)
            {
                int equipSolt = item.Const.GetPartID();
                if (equipSolt == EquipSlot.WEAPON)
                {
                    weaponModel = item.Const.GetEquipModel();//武器
                }
                else if (equipSolt == EquipSlot.BODY)
                {
                    bodyModel = item.Const.GetEquipModel();//胸甲
                }
            }
        }
        // Replaces the fashion preview drawn by RefreshUI with the real weapon and body models.
        mRoleAvatar.InitRoleAvatar(Client.ClientRole, 1, bodyModel, weaponModel);
    }

    /// <summary>
    /// Both server events refresh every left cell and redraw the right panel for the current
    /// selection; the event arguments are not used.
    /// </summary>
    private void BattleFashionUpdate()
    {
        RefreshLeftCells();
        RefreshUI();
    }

    private void FashionUpdateEve(long roleId, int fashionId)
    {
        RefreshLeftCells();
        RefreshUI();
    }

    /// <summary>
    /// Adds a cell for each table row matching the occupation and CurSelectType, then picks a
    /// default. The worn fashion wins; failing that, the last owned one in table order; failing
    /// both, table index 0.
    /// </summary>
    private void InitLeftCells()
    {
        WDBData fashionData = CDataMgr.Fashion;
        int count = fashionData.GetRecordCount();
        int bestFashionIndex = 0;
        bool haveUsingFashion = false;
        for (int i = 0; i < count; i++)
        {
            FashionData data = new FashionData(CDataMgr.Fashion.GetDataByNumber(i));
            if (data.Profession != Client.ClientRole.occupation)
            {
                continue;
            }
            if (data.FashionType != FashionMainUIController.CurSelectType)
            {
                continue;
            }

            // bestFashionIndex holds the table index i, not a cell index, so it is mapped back to
            // a cell after the loop.
            if (Client.ClientRole.fashion_id == data.Id)
            {
                bestFashionIndex = i;
                haveUsingFashion = true;
            }
            else if (!haveUsingFashion && Client.ClientRole.fashion_id_list.Contains(data.Id))
            {
                bestFashionIndex = i;
            }

            GameObject cell = NGUITools.AddChildNotLoseScale(m_LeftLineLayout.gameObject, m_LeftCell);
            GameObjectOperator.SetGameObjectActive(cell);

            FashionLeftCell leftCell = cell.GetComponent<FashionLeftCell>();
            leftCell.SetFashionData(data, gameObject);
            // Each cell drags the whole layout, vertically only because the scale is (0,1,0).
            UIDragObject dragObject = GameObjectOperator.GetOrAddComponent<UIDragObject>(cell);
            dragObject.target = m_LeftLineLayout.transform;
            dragObject.scale = new Vector3(0f, 1f, 0f);
            dragObject.backTop = true;
            m_LeftLineLayout.AddChild(cell, false);
            mLeftCells.Add(leftCell);
        }
        // Reads the id at that table index and searches the cells for it. If no cell matches, for
        // example when row 0 belongs to another type, index stays 0.
        int bestId = CDataMgr.Fashion.GetDataByNumber<int>(bestFashionIndex, WDB_Fashion.Id);
        int index = 0;
        for (int i = 0; i < mLeftCells.Count; i++)
        {
            if (mLeftCells[i].mFashionData.Id == bestId)
            {
                index = i;
                break;
            }
        }
        m_LeftLineLayout.mRefreshCount += 2;
        StartCoroutine(WaitToSelectDefaultFashion(index));
    }

    /// <summary>
    /// Waits one frame, then sends OnClick to the chosen cell. The count check leaves nothing
    /// selected when no row qualified.
    /// </summary>
    private IEnumerator WaitToSelectDefaultFashion(int index)
    {
        yield return 0;
        if (mLeftCells.Count > index)
        {
            mLeftCells[index].SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
        }
    }

    /// <summary>
    /// Acts only for change-equip fashions. It unequips the city fashion with -1 when this one is
    /// worn, otherwise equips it if owned, and sends nothing for an unowned fashion.
    /// </summary>
    private void OnBattleFashionCityBtn()
    {
        if (mCurFashionData == null || !mCurFashionData.IsChangeEquip)
        {
            return;
        }
        if (Client.ClientRole.fashion_id == mCurFashionData.Id)
        {
            CClientSendMessage.SendUpdateFashionId(-1);
        }
        else if (IsHaveThisFashion(mCurFashionData.Id))
        {
            CClientSendMessage.SendUpdateFashionId(mCurFashionData.Id);
        }
    }

    /// <summary>
    /// Same toggle as the city button, but for the battle fashion slot through
    /// SendUpdateBallerFashionId.
    /// </summary>
    private void OnBattleFashionBattlerBtn()
    {
        if (mCurFashionData == null || !mCurFashionData.IsChangeEquip)
        {
            return;
        }
        if (Client.ClientRole.fashion_battle_id == mCurFashionData.Id)
        {
            CClientSendMessage.SendUpdateBallerFashionId(-1);
        }
        else if (IsHaveThisFashion(mCurFashionData.Id))
        {
            CClientSendMessage.SendUpdateBallerFashionId(mCurFashionData.Id);
        }
    }

    /// <summary>
    /// Checks run in order: worn sends -1, owned equips, otherwise it buys according to CostType.
    /// Type 0 checks blue and red diamonds, type 1 only red diamonds, and type 2 compares the bag
    /// count of a fixed item id against Expend locally. Any other cost type does nothing.
    /// </summary>
    private void OnBottomClick()
    {
        if (mCurFashionData == null)
        {
            return;
        }

        if (Client.ClientRole.fashion_id == mCurFashionData.Id)
        {
            CClientSendMessage.SendUpdateFashionId(-1);
        }
        else if (IsHaveThisFashion(mCurFashionData.Id))
        {
            CClientSendMessage.SendUpdateFashionId(mCurFashionData.Id);
        }
        else
        {
            if (mCurFashionData.CostType == 0)
            {
                // The callback reads mCurFashionData when it runs, so the purchase goes to
                // whichever fashion is selected at confirm time.
                ClientOperator.CheckBlueAndRedDiamond(mCurFashionData.Expend, CDataMgr.GetText(45105), () =>
                {
                    CClientSendMessage.SendBuyFashionId(mCurFashionData.Id);
                });
            }
            else if (mCurFashionData.CostType == 1)
            {
                ClientOperator.CheckRedDiamond(mCurFashionData.Expend, CDataMgr.GetText(45105), () =>
                {
                    CClientSendMessage.SendBuyFashionId(mCurFashionData.Id);
                });
            }
            else if (mCurFashionData.CostType == 2)
            {
                int credit = Client.Inventory.GetMainBag().GetItemCountByItemId(10235);
                if (credit >= mCurFashionData.Expend)
                {
                    CClientSendMessage.SendBuyFashionId(mCurFashionData.Id);
                }
                else
                {
                    Client.DoTishiCentreSimple(44116);
                }
            }
        }
    }

    /// <summary>
    /// Re-selecting the same instance is ignored. FashionData does not override Equals, so a new
    /// instance for the same row counts as a new selection.
    /// </summary>
    private void OnSelectFashion(FashionData fashionData)
    {
        if (mCurFashionData != null && mCurFashionData.Equals(fashionData))
        {
            return;
        }
        mCurFashionData = fashionData;
        // Stopped by name because SetCountTime starts the countdown by name.
        StopCoroutine("CountDownToEndFashion");
        RefreshUI();
    }

    /// <summary>
    /// Hides every optional widget first, then shows only those the current state needs, so the
    /// branches below never hide anything.
    /// </summary>
    private void RefreshUI()
    {
        if (mCurFashionData == null)
        {
            return;
        }
        GameObjectOperator.SetGameObjectActive(mRoleAvatar);
        mRoleAvatar.PlayFashion(mCurFashionData, false);
        GameObjectOperator.SetGameObjectUnActive(m_NeedVipLbl);
        GameObjectOperator.SetGameObjectUnActive(m_CostGo);
        GameObjectOperator.SetGameObjectUnActive(m_RightDescLbl);
        GameObjectOperator.SetGameObjectUnActive(m_RightImageBtn);
        GameObjectOperator.SetGameObjectUnActive(CountDownLbl);
        GameObjectOperator.SetGameObjectUnActive(m_BattleFashionButtonParent);

        m_RightImageBtn.enable = true;

        m_NameLbl.text = mCurFashionData.FashionName;
        // A scale of exactly 1 shows the tip only for change-equip fashions. Any other scale shows
        // the formatted value; for example, 1.2 is placed into text 45104.
        if (mCurFashionData.AvatarScale.x == 1f)
        {
            if (mCurFashionData.IsChangeEquip)
            {
                m_ScaleTipsLbl.gameObject.SetActive(true);
                m_ScaleTipsLbl.text = CDataMgr.GetText(44119);
            }
            else
            {
                m_ScaleTipsLbl.gameObject.SetActive(false);
            }
        }
        else
        {
            m_ScaleTipsLbl.gameObject.SetActive(true);
            m_ScaleTipsLbl.text = string.Format(CDataMgr.GetText(45104), mCurFashionData.AvatarScale.x);
        }

        mRoleAvatar.m_CameraTrans.GetComponent<EasyMotion2D.Camera2D>().orthographicSize = 173;
        // For types 1 and 2 the description 44117 is always shown, and the camera drops to y
        // -30.98 only for change-equip fashions. Every other type always uses the lowered camera.
        if (FashionMainUIController.CurSelectType == 1 || FashionMainUIController.CurSelectType == 2)
        {
            mRoleAvatar.m_CameraTrans.localPosition = new Vector3(0f, 0f, 0f);
            if (!mCurFashionData.IsChangeEquip)
            {
                m_RightDescLbl.text = CDataMgr.GetText(44117);
            }
            else
            {
                mRoleAvatar.m_CameraTrans.localPosition = new Vector3(0f, -30.98f, 0f);
                m_RightDescLbl.text = CDataMgr.GetText(44117);
            }
            GameObjectOperator.SetGameObjectActive(m_RightDescLbl);
        }
        else
        {
            mRoleAvatar.m_CameraTrans.localPosition = new Vector3(0f, -30.98f, 0f);
        }

        // Priority of states: VIP too low and not owned gives a disabled button with the VIP
        // requirement. Not owned gives a price or item progress. Owned ordinary fashions get an
        // equip or unequip label, and owned change-equip fashions get separate city and battle
        // buttons.
        if (Client.VipMgr.Vip.Level < mCurFashionData.VipLv && !IsHaveThisFashion(mCurFashionData.Id))
        {
            GameObjectOperator.SetGameObjectActive(m_RightImageBtn);
            GameObjectOperator.SetGameObjectActive(m_NeedVipLbl);
            m_NeedVipLbl.text = string.Format(CDataMgr.GetText(44203), mCurFashionData.VipLv);
            m_RightImageBtn.enable = false;
            m_RightImageBtn.GetComponentInChildren<UILabel>().text = CDataMgr.GetText(220);
        }
        else if (!IsHaveThisFashion(mCurFashionData.Id))
        {
            if (FashionMainUIController.CurSelectType == 0)
            {
                GameObjectOperator.SetGameObjectActive(m_RightImageBtn);
                GameObjectOperator.SetGameObjectActive(m_CostGo);
                UISprite sprite = m_CostGo.GetComponentInChildren<UISprite>();
                // Cost type 2 leaves the sprite unchanged.
                if (mCurFashionData.CostType == 0)
                {
                    sprite.spriteName = "diamond";
                }
                else if (mCurFashionData.CostType == 1)
                {
                    sprite.spriteName = "diamond_red";
                }
                m_CostGo.GetComponentInChildren<UILabel>().text = mCurFashionData.Expend.ToString();
                m_RightImageBtn.GetComponentInChildren<UILabel>().text = CDataMgr.GetText(220);
            }
            else
            {
                GameObjectOperator.SetGameObjectActive(m_RightImageBtn);
                UILabel btnLabel = m_RightImageBtn.GetComponentInChildren<UILabel>();
                if (btnLabel != null)
                {
                    btnLabel.text = CDataMgr.GetText(44115);
                }
                // CountDownLbl is reused here to show owned and required item counts, green when
                // enough and red otherwise; for example, 3/5 is red.
                GameObjectOperator.SetGameObjectActive(CountDownLbl);
                string credit;
                if (Client.Inventory.GetMainBag().GetItemCountByItemId(10235) >= mCurFashionData.Expend)
                {
                    credit = ColorOperation.MakeGreenColor(
                        Client.Inventory.GetMainBag().GetItemCountByItemId(10235) + "/" + mCurFashionData.Expend.ToString());
                }
                else
                {
                    credit = ColorOperation.MakeRedColor(
                        Client.Inventory.GetMainBag().GetItemCountByItemId(10235) + "/" + mCurFashionData.Expend.ToString());
                }
                CountDownLbl.text = CDataMgr.GetText(44114) + credit;
            }
        }
        else if (!mCurFashionData.IsChangeEquip)
        {
            GameObjectOperator.SetGameObjectActive(m_RightImageBtn);
            m_RightImageBtn.enable = true;
            if (Client.ClientRole.fashion_id != mCurFashionData.Id)
            {
                m_RightImageBtn.GetComponentInChildren<UILabel>().text = CDataMgr.GetText(44109);
            }
            else
            {
                m_RightImageBtn.GetComponentInChildren<UILabel>().text = CDataMgr.GetText(205);
            }
        }
        else
        {
            GameObjectOperator.SetGameObjectActive(m_BattleFashionButtonParent);
            if (Client.ClientRole.fashion_id != mCurFashionData.Id)
            {
                m_BattleFashionCityBtn.GetComponentInChildren<UILabel>().text = CDataMgr.GetText(46602);
            }
            else
            {
                m_BattleFashionCityBtn.GetComponentInChildren<UILabel>().text = CDataMgr.GetText(46603);
            }

            if (Client.ClientRole.fashion_battle_id != mCurFashionData.Id)
            {
                m_BattleFashionBattleBtn.GetComponentInChildren<UILabel>().text = CDataMgr.GetText(46604);
            }
            else
            {
                m_BattleFashionBattleBtn.GetComponentInChildren<UILabel>().text = CDataMgr.GetText(46605);
            }
        }
        RefreshRightEffects();
    }

    /// <summary>
    /// Remaining seconds are the stored expiry minus whole seconds since the fashion info arrived;
    /// for example, 3600 with 100 elapsed starts at 3500. A fashion not in the owned list gives -1,
    /// so the expired text appears at once.
    /// </summary>
    private void SetCountTime()
    {
        int passedTimeFromGet = (int)(Time.time - Singleton<Client>.Instance.TimeGetFashionInfo);

        int countDown = GetFashionCountDown(mCurFashionData.Id) - passedTimeFromGet;
        StartCoroutine("CountDownToEndFashion", countDown);
    }

    /// <summary>
    /// Redraws once per second with days, hours, minutes and seconds from a TimeSpan. When the
    /// count reaches zero, or starts at or below zero, text 44113 is shown and the coroutine ends.
    /// </summary>
    private IEnumerator CountDownToEndFashion(int countDown)
    {
        bool isFinish = false;
        if (countDown <= 0)
        {
            CountDownLbl.text = CDataMgr.GetText(44113);
        }
        else
        {
            while (!isFinish)
            {
                System.TimeSpan ts = new System.TimeSpan(0, 0, countDown);
                CountDownLbl.text = string.Format(CDataMgr.GetText(41703),
                ts.Days, ts.Hours, ts.Minutes, ts.Seconds);

                yield return new WaitForSeconds(1);
                --countDown;

                if (countDown <= 0)
                {
                    CountDownLbl.text = CDataMgr.GetText(44113);
                    isFinish = true;
                }
            }
        }
    }

    private void RefreshRightEffects()
    {
        // Old effect cells are removed from both the hierarchy and the layout's child list, so the
        // new cells are not appended after stale entries.
        NGUITools.RemoveChild(m_RightEffectLineLayout.transform);
        m_RightEffectLineLayout.childrens.Clear();

        List<EffectAndNum> effectList = FashionData.GetActiveEffectList(mCurFashionData);
        // Uses the same scoring as FashionData.FashionCombat, over the same filtered effect list.
        m_CombatLbl.text = "+" + EffectAndNum.GetEffectsCombat(effectList, true);

        for (int i = 0; i < effectList.Count; i++)
        {
            GameObject cell = NGUITools.AddChildNotLoseScale(m_RightEffectLineLayout.gameObject, m_RightEffectCell);
            GameObjectOperator.SetGameObjectActive(cell);
            cell.GetComponentInChildren<UILabel>().text = effectList[i].PackEffectColorString();
            m_RightEffectLineLayout.AddChild(cell, false);
        }
        m_RightEffectLineLayout.mRefreshCount += 2;
    }

    private void RefreshLeftCells()
    {
        for (int i = 0; i < mLeftCells.Count; i++)
        {
            mLeftCells[i].RefreshUI();
        }
    }

    /// <summary>
    /// Ownership means an entry with this id in fashionInfo_list, which differs from the
    /// fashion_id_list that InitLeftCells checks.
    /// </summary>
    private bool IsHaveThisFashion(int fashionId)
    {
        for (int i = 0; i < Client.ClientRole.fashionInfo_list.Count; i++)
        {
            if (Client.ClientRole.fashionInfo_list[i].id == fashionId)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Returns expired_time of the first entry with this id, or -1 when the fashion is not in the
    /// list.
    /// </summary>
    private int GetFashionCountDown(int fashionId)
    {
        for (int i = 0; i < Client.ClientRole.fashionInfo_list.Count; i++)
        {
            if (Client.ClientRole.fashionInfo_list[i].id == fashionId)
            {
                return Client.ClientRole.fashionInfo_list[i].expired_time;
            }
        }
        return -1;
    }
}
