/*
 * Runs the equipment wash panel, which rerolls an equipment's random attributes and lets the
 * player keep or discard the result. Placing equipment rebuilds an EquipWashManager in RefreshUI,
 * which shows the costs and the current attributes. The wash button sends a normal or advanced
 * request and sets IsWashing. EquipWashResult animates random rows for about half a second, then
 * shows the new attributes and the rate change, and swaps the wash button for save and cancel.
 * Save sends operation 1 and EquipWashOperationResult restores the normal view; cancel restores it
 * locally. The static advanced-wash flag switches the cost mode from 1 to 2.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using net_protocol;

public class EquipWashFunctionUIController : MonoBehaviour 
{
    /// <summary>
    /// Rows per attribute column. Attributes are written into rows by index, so an equipment's
    /// attribute count must not exceed this.
    /// </summary>
    public const int MaxRandomAttrCount = 4;

    /// <summary>
    /// Bag number compared with InventoryFormula.GetBag to choose the treasure flag when rates are
    /// computed.
    /// </summary>
    private const int TreasureBag = 8;

    /// <summary>
    /// Prefab path, resolved through UIPrefabDummy, that is cloned once for each attribute row.
    /// </summary>
    public string AttrLabelCellPath = "HeroEquipUI/EquipWashAttr";

    public GameObject WashBtn;

    public GameObject SaveBtn;

    public GameObject CancleBtn;

    public EquipBaseItemCell EquipCell;

    public EquipBaseItemCell CostItemCell;

    public UILabel CostItemLabel;
    
    public GameObject NewAttrParent;

    public GameObject OriginalAttrParent;

    public UILabel GoldCost;

    public UILabel ImproveLbl;

    /// <summary>
    /// True from sending a wash request until a save, cancel, operation result, cancel-wash event
    /// or re-enable. It blocks new placements and a second wash press.
    /// </summary>
    private bool mIsWashing = false;

    public bool IsWashing
    {
        get
        {
            return this.mIsWashing;
        }
        set
        {
            this.mIsWashing = value;
        }
    }

    private List<UILabel> OriginalAttrLabels = new List<UILabel>();
    private List<UILabel> NewAttrLabels = new List<UILabel>();

    private EquipWashManager m_EquipWashManager;

    private CItem m_Equip;

    /// <summary>
    /// Static and shared by every instance. OnEnable resets it to false only when the VIP allows
    /// advanced wash.
    /// </summary>
    private static bool mIsAdvanceWash = false;
    public UISprite AdvanceWashSprite;
    public UILabel  AdvanceWashLbl;
    public UILabel WashBtnTips;

    /// <summary>
    /// Set in OnEnable and cleared in OnDisable, so it is non-null only while a panel is enabled.
    /// </summary>
    private static EquipWashFunctionUIController _Instance = null;
    public static EquipWashFunctionUIController Instance
    {
        get
        {
            return _Instance;
        }
    }

    void PutWashItem(CItem equip)
    {
        // Placement is refused while a wash is pending, while the wash button is hidden because
        // save or cancel is awaited, and for the equipment already shown.
        if (IsWashing)
        {
            return;
        }
        if (!WashBtn.activeInHierarchy)
        {
            return;
        }

        if (equip == m_Equip)
        {
            return;
        }

        m_Equip = equip;
        ClearUI();
        RefreshUI();
    }

    void OnEnable()
    {
        _Instance = this;
        Singleton<Client>.Instance.PutWashItem += new Client.OnPutWashItem(PutWashItem);
        Singleton<Client>.Instance.EquipWashResult += new Client.OnEquipWashResult(EquipWashResult);
        Singleton<Client>.Instance.EquipWashOperationResult += new Client.OnEquipWashOperationResult(EquipWashOperationResult);
        Singleton<Client>.Instance.CancleWashEquip += new Client.OnCancleWashEquip(CancleWashEquip);
        Singleton<Client>.Instance.InventoryChange += new Client.OnInventoryChange(RefreshUI);
       
        // A reroll animation stopped by closing the panel never re-enables the button or ends the reroll.
        WashBtn.collider.enabled = true;
        IsWashing = false;
        this.InitLabels();
        ClearUI();
        SetBotttomLabel();
        // With advanced wash allowed, the wash button moves to make room and the advanced toggle
        // appears in its normal state.
        if (Client.VipMgr.Vip.CanEquipAdvanceWash == true)
        {
            WashBtn.transform.localPosition = new Vector3(-330.6f, -271.9f, 0);
            SetAdvanceBtnActive(true);
            SetAdvanceBtnState(false);
        }
    }

    void OnDisable()
    {
        _Instance = null;
        Singleton<Client>.Instance.PutWashItem -= new Client.OnPutWashItem(PutWashItem);
        Singleton<Client>.Instance.EquipWashResult -= new Client.OnEquipWashResult(EquipWashResult);
        Singleton<Client>.Instance.EquipWashOperationResult -= new Client.OnEquipWashOperationResult(EquipWashOperationResult);
        Singleton<Client>.Instance.CancleWashEquip -= new Client.OnCancleWashEquip(CancleWashEquip);
        Singleton<Client>.Instance.InventoryChange -= new Client.OnInventoryChange(RefreshUI);
    }

    #region UI界面初始化
    void EquipSetUIOpenData(object para)
    {
        if (para != null)
        {
            PutWashItem(para as CItem);
        }
    }
    void CancleWashEquip(CItem equip)
    {
        // The washing flag clears even when the cancelled item is not the shown one.
        IsWashing = false;
        if (equip == m_Equip)
        {
            m_Equip = null;
            ClearUI();
        }

    }

    /// <summary>
    /// 初始化属性列表
    /// </summary>
    private void InitLabels()
    {
        // Rows are created once; later enables reuse them.
        if (OriginalAttrLabels.Count > 0)
        {
            return;
        }
        // Both columns are built from this one prefab, each with four rows stacked by a vertical
        // flow layout.
        GameObject goOriCellRes = (GameObject)Resources.Load(UIPrefabDummy.GetUIPrefabPath(AttrLabelCellPath), typeof(GameObject));

        //添加原始属性labels
        UILineFlowLayout originalTableFlowLayout = GetUITableFlowLayout(OriginalAttrParent);
        originalTableFlowLayout.childrens = new List<UILineFlowLayoutChild>();
        originalTableFlowLayout.mStyle = LineFlowLayoutStyle.Vertical;

        for (int i = 0; i < MaxRandomAttrCount; i++)
        {
            GameObject goEquipWash = NGUITools.AddChildNotLoseScale(OriginalAttrParent, goOriCellRes, null);
            originalTableFlowLayout.childrens.Add(new UILineFlowLayoutChild(goEquipWash.transform, false));
            OriginalAttrLabels.Add(goEquipWash.GetComponentInChildren<UILabel>());
        }

        //添加洗练属性labels
        UILineFlowLayout newAttrTableFlowLayout = GetUITableFlowLayout(NewAttrParent);
        newAttrTableFlowLayout.mStyle = LineFlowLayoutStyle.Vertical;

        newAttrTableFlowLayout.childrens = new List<UILineFlowLayoutChild>();
        for (int i = 0; i < MaxRandomAttrCount; i++)
        {
            GameObject goEquipWash = NGUITools.AddChildNotLoseScale(NewAttrParent, goOriCellRes, null);
            newAttrTableFlowLayout.childrens.Add(new UILineFlowLayoutChild(goEquipWash.transform, false));
            NewAttrLabels.Add(goEquipWash.GetComponentInChildren<UILabel>());
        }

        originalTableFlowLayout.IsNeedRefresh = true;
        newAttrTableFlowLayout.IsNeedRefresh = true;

        // Marks both layouts for refresh and raises the shared UILineFlowLayout.RefreshCount by
        // 10.
        UILineFlowLayout.RefreshCount += 10;

    }

    UILineFlowLayout GetUITableFlowLayout(GameObject go)
    {
        // Reuses an existing layout component, adding one only when the object has none.
        UILineFlowLayout originalAttrTableFlowLayout1 = go.GetComponent<UILineFlowLayout>();
        if (originalAttrTableFlowLayout1 == null)
        {
            originalAttrTableFlowLayout1 = go.AddComponent<UILineFlowLayout>();
        }
        return originalAttrTableFlowLayout1;
    }
    #endregion

    private void EquipWashResult(long itemId, List<PBEquipAttr> attrList)
    {
        if (m_Equip == null)
        {
            return;
        }

        // Results for any other item are ignored.
        if (itemId != m_Equip.m_lItemID)
        {
            return;
        }
        // The wash button stays unclickable while the animation plays. The callback re-enables it,
        // redraws the original column through RefreshUI, fills the new column and toggles the
        // buttons.
        WashBtn.collider.enabled = false;
        StartCoroutine(EquipWashAnimation(new RandomEquipAttr(attrList, m_Equip.Const.GetEquipLevel()), (x) => 
        {

            if (x == null)
            {
                return;
            }

            WashBtn.collider.enabled = true;
            RandomEquipAttr randomAttr = x as RandomEquipAttr;
            RefreshUI();
            MakeAttrLabels(randomAttr, true);

            ChangeBtnState();
            SetBotttomLabel();
            SetBotttomLabel(randomAttr);
        }
        ));
    }

    private void SetBotttomLabel(RandomEquipAttr randAttr=null)
    {
        if (randAttr == null)
        {
            GameObjectOperator.SetGameObjectActive(GoldCost.transform.parent);
            GameObjectOperator.SetGameObjectUnActive(ImproveLbl.transform.parent);
        }
        else
        {
            GameObjectOperator.SetGameObjectUnActive(GoldCost.transform.parent);
            GameObjectOperator.SetGameObjectActive(ImproveLbl.transform.parent);
            int bag = InventoryFormula.GetBag(m_Equip.m_nSlot);
            // Compares the effect rates of the current and new attributes. For example, 120 to 150
            // shows green "+30", 120 to 100 shows red "-20", and equal rates show green "+0".
            int originalRate = m_Equip.EquipRandom
                .GetRadomEffectRate(bag == TreasureBag);
            int newRate = randAttr.GetRadomEffectRate(bag == TreasureBag);

            if (newRate >= originalRate)
            {
                ImproveLbl.text = ColorOperation.MakeGreenColor("+" + (newRate - originalRate));
            }
            else
            {
                ImproveLbl.text = ColorOperation.MakeRedColor("-" + (originalRate - newRate));
            }
        }
    }
    IEnumerator EquipWashAnimation(RandomEquipAttr randomAttr, CommonEndCallBack cb)
    {
        // Five rounds 0.1 s apart fill each new-attribute row with a random table entry. The value
        // falls between the first and last percent parameter (upper bound exclusive), and the
        // color index falls in 3..6. The real attributes are handed to the callback only after the
        // fifth round.
        int attrCount = randomAttr.RandomAttrs.Count;
        int recordCount = CDataMgr.EquipRandomAttr.GetRecordCount();
        RandomEquipAttrOne randomAttrOne = null;

        for (int index = 0; index < 5; index++)
        {
            for (int i = 0; i < attrCount; i++)
            {
                int line = UnityEngine.Random.Range(0, recordCount);
                int effect = CDataMgr.EquipRandomAttr.GetData<int>(line, CEquipRandomTableField.Effect);
                int minValue = CDataMgr.EquipRandomAttr.GetData<int>(line, CEquipRandomTableField.PercentParam[0, 0]);
                int maxValue = CDataMgr.EquipRandomAttr.GetData<int>(line, CEquipRandomTableField.PercentParam[CEquipRandomTableField.MAX_PARAM_COUNT - 1, 0]);


                int effectCount = UnityEngine.Random.Range(minValue, maxValue);
                int colorIndex = UnityEngine.Random.Range(3, 7);
                randomAttrOne = new RandomEquipAttrOne(effect, effectCount, 0, colorIndex);

                var attrLabel = NewAttrLabels[i];
                attrLabel.text = randomAttrOne.PackDisplayString();
                attrLabel.color = randomAttrOne.GetColor(m_Equip.GetUseLevel());
            }
            yield return new WaitForSeconds(0.1f);
        }

        if (cb != null)
        {
            cb.Invoke(randomAttr);
        }
    }

    private void EquipWashOperationResult()
    {
        IsWashing = false;
        // Plays the combine effect, returns the bottom area to the gold cost, redraws the saved
        // attributes and empties the new column before the buttons toggle back.
        GameObjectOperator.PlayGemCombineEffect(EquipCell.gameObject, Vector2.one);
        SetBotttomLabel();
        RefreshUI();
        ClearLabels(NewAttrLabels);
        ChangeBtnState();
    }

    private void ClearUI()
    {
        EquipCell.SetItem(null);
        CostItemLabel.text = string.Empty;
        ClearLabels(OriginalAttrLabels);
        ClearLabels(NewAttrLabels);
        // The cost-item cell is left as it was; RefreshUI sets it again.
        GoldCost.text = "0";
    }
    private void RefreshUI()
    {
        if (m_Equip == null)
        {
            return;
        }
        m_EquipWashManager = new EquipWashManager(m_Equip);
        if (EquipCell != null)
            EquipCell.SetItem(m_Equip);
        // Mode 2 is advanced and 1 is normal. The same mode is passed to the gold cost, the
        // cost-item count and DoWashOperator's check.
        int mode = mIsAdvanceWash ? 2 : 1;
        GoldCost.text = m_EquipWashManager.GetGoldCostCount(mode, m_Equip.GetQuality()).ToString();
        int costItemId = m_EquipWashManager.GetCostItemId();
        // A cost item id of 0 or below means none, so the cell is emptied.
        if (costItemId > 0)
        {
            CostItemCell.SetItem(new CItem(costItemId));
            CostItemCell.SetItemCountStr(m_EquipWashManager.GetCostCountColorStr(mode, m_Equip.GetQuality()));
        }
        else
        {
            CostItemCell.SetItem(null);
        }
         
        MakeAttrLabels(m_Equip.EquipRandom,false);
    }

    private void MakeAttrLabels(RandomEquipAttr randomAttrs, bool isNew)
    {
        // The target column is cleared first, so with 3 attributes rows 0 to 2 are filled and row
        // 3 stays empty.
        if (isNew)
        {
            ClearLabels(NewAttrLabels);
        }
        else
        {
            ClearLabels(OriginalAttrLabels);
        }
        if (randomAttrs == null || randomAttrs.RandomAttrs == null)
        {
            return;
        }
        List<RandomEquipAttrOne> attrs = randomAttrs.RandomAttrs;
        for (int index = 0; index < attrs.Count; index++)
        {
            RandomEquipAttrOne attr = attrs[index];
            if (isNew)
            {
                NewAttrLabels[index].text = attr.PackDisplayString();
                NewAttrLabels[index].color = attr.GetColor(m_Equip.GetUseLevel());
            }
            else
            {
                OriginalAttrLabels[index].text = attr.PackDisplayString();
                OriginalAttrLabels[index].color = attr.GetColor(m_Equip.GetUseLevel());
            }
        }
    }

    private void ClearLabels(List<UILabel> labelList)
    {
        for (int index = 0; index < labelList.Count; index++)
        {
            // Null rows are skipped, so clearing works before InitLabels has run or after a row is
            // destroyed.
            if (labelList[index] != null)
            {
                labelList[index].text = string.Empty;
            }
        }
    }

    private void OnWashBtn()
    {
        if (IsWashing)
        {
            return;
        }

        if (m_Equip != null)
        {
            // Bound equipment washes directly. Unbound equipment goes through CheckIfItemIsBind
            // with text 15034 and DoWashOperator as the continuation. Tip -202011 is shown when
            // nothing is placed.
            if (m_Equip.m_bBind == true)
            {
                DoWashOperator(null);
            }
            else
            {
                ClientOperator.CheckIfItemIsBind(m_Equip, DoWashOperator, 15034);
            }
        }
        else
        {
            Client.DoTishiCentreSimple(-202011);
        }
    }

    private void DoWashOperator(CItemProto item)
    {
        int mode = mIsAdvanceWash ? 2 : 1;
        // Uses the manager from the last RefreshUI. If the check fails, nothing is sent and
        // IsWashing stays false.
        if (m_EquipWashManager.CheckEquipCanWash(mode, m_Equip.GetQuality()))
        {
            if (mIsAdvanceWash)
            {
                CClientSendMessage.SendEquipWash(m_Equip.m_lItemID, WashMode.ADVANCE_MODE);
            }
            else
            {
                CClientSendMessage.SendEquipWash(m_Equip.m_lItemID, WashMode.NORMAL_MODE);
            }
            IsWashing = true;
        }
    }

    private void OnCancleBtn()
    {
        //这种情况Cancle为保持原先属性
        ChangeBtnState();
        // No message is sent here; only the buttons, the new column and the bottom label return to
        // their pre-wash state.
        ClearLabels(NewAttrLabels);
        SetBotttomLabel();
        IsWashing = false;
    }

    private void OnSaveBtn()
    {
        if (m_Equip == null)
        {
            return;
        }
        //Save按钮为保存刷新后的属性
        CClientSendMessage.SendEquipWashOperation(m_Equip.m_lItemID, 1);
        IsWashing = false;
    }

    private void ChangeBtnState()
    {
        // Each control flips: one that is active in the hierarchy is hidden, otherwise it is
        // shown. The advanced toggle, keyed off its label, flips only when the VIP allows advanced
        // wash.
        if (Client.VipMgr.Vip.CanEquipAdvanceWash == true)
        {
            SetAdvanceBtnActive(!(AdvanceWashLbl.gameObject.activeSelf && AdvanceWashLbl.gameObject.activeInHierarchy));
            WashBtn.SetActive(!(WashBtn.activeSelf && WashBtn.activeInHierarchy));
            CancleBtn.SetActive(!(CancleBtn.activeSelf && CancleBtn.activeInHierarchy));
            SaveBtn.SetActive(!(SaveBtn.activeSelf && SaveBtn.activeInHierarchy));
        }
        else 
        {
            WashBtn.SetActive(!(WashBtn.activeSelf && WashBtn.activeInHierarchy));
            CancleBtn.SetActive(!(CancleBtn.activeSelf && CancleBtn.activeInHierarchy));
            SaveBtn.SetActive(!(SaveBtn.activeSelf && SaveBtn.activeInHierarchy));
        }

    }
    
    private void DoAdvanceWash()
    {
        SetAdvanceBtnState(!mIsAdvanceWash);
    }

    private void SetAdvanceBtnState(bool IsSetAdvance)
    {        
        // Turning advanced mode on waits for the single-button box with text 8026, and the flag is
        // set only in its callback. Turning it off is immediate. Both paths refresh so the costs
        // match the mode.
        if (IsSetAdvance == true)
        {
            MessageBox mb = new MessageBox();
            string message = CDataMgr.GetText(8026);
            mb.ShowSingleBtn(message, this.transform.parent.gameObject, () =>
            {
                mIsAdvanceWash = true;
                AdvanceWashLbl.text = CDataMgr.GetText(8024);
                WashBtnTips.text = CDataMgr.GetText(EClientText.E_CT_3090);
                AdvanceWashSprite.spriteName = "button_yel_big_light";
                RefreshUI();
            });
        }
        else
        {
            AdvanceWashLbl.text = CDataMgr.GetText(8023);
            WashBtnTips.text = CDataMgr.GetText(218);
            AdvanceWashSprite.spriteName = "button_yel_big";                    
            mIsAdvanceWash = false;
            RefreshUI();
        }
    }

    private void SetAdvanceBtnActive(bool isActive)
    {
        // Shows or hides the label's parent, which holds the advanced toggle.
        AdvanceWashLbl.transform.parent.gameObject.SetActive(isActive);
    }

   
}
