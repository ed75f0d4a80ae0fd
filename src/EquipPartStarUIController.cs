/*
 * Drives an equipment part star-up screen. The left controller builds one cell per role equipment
 * slot and one expandable entry per battle mercenary. It tracks whether any part has quality 0 or
 * sits below a configured quality, and finds the lowest step for the resonate button. The right
 * controller listens to client events and refreshes name, costs, stars and the current and next
 * attribute panels for the selected part, then has the left controller recompute its step minimum
 * and stores the selection. EquipPartStartAttr rebuilds its labels on every SetLevel. The
 * manager's equipStarType picks role or mercenary lists and messages, and several methods set it,
 * so call order matters.
 */
using System.Collections.Generic;
using net_protocol;
using UnityEngine;
public class EquipPartStarLeftController : MonoBehaviour
{
    public UILineFlowLayout mCellParent;
    public GameObject mCellPrefab;

    public EquipStarResonateBtn esr;

    /// <summary>
    /// Role cells in slot order; the index of each cell is also the part id passed to SetPartId,
    /// GetStep_Value and GetQuality.
    /// </summary>
    private List<EquipPartStarLeftCell> equipcell = new List<EquipPartStarLeftCell>();
    /// <summary>
    /// Cells of the most recently expanded mercenary entry only; each expand or collapse clears it
    /// first.
    /// </summary>
    private List<EquipPartStarLeftCell> merEquipcell = new List<EquipPartStarLeftCell>();


    public UILineFlowLayout leftCellParent;
    public GameObject leftMerCellPerfab;
    
    
    bool isfirst;
    void Start()
    {
        Singleton<Client>.Instance.EquipPartStarMgr.equipStarType = GemEquipType.Role;
        int value = 0; //检查阶级是否存在
        this.isfirst = true;
        int colorID =0;
        GameObject o = null;
        this.equipcell.Clear();
        // FullEquip starts true and OrangeEquip false; the loop clears FullEquip when any slot's
        // quality is 0 and sets OrangeEquip when any slot's quality is below the threshold read
        // from the resonate table.
        this.esr.FullEquip = true;
        this.esr.OrangeEquip = false;
        for (int i = 0; i < EquipSlot.MAX; i++)
        {
            GameObject clone = NGUITools.AddChild(mCellParent.gameObject, this.mCellPrefab);
            this.equipcell.Add(clone.GetComponent<EquipPartStarLeftCell>());
            if (i == 0)
            {
                // The first cell is kept so that a click can be sent to it after all cells exist,
                // which selects part 0.
                o = clone;
            }
            clone.GetComponent<EquipPartStarLeftCell>().SetPartId(GemEquipType.Role, i);
            value = clone.GetComponent<EquipPartStarLeftCell>().GetStep_Value(i);
            colorID = clone.GetComponent<EquipPartStarLeftCell>().GetQuality(i);
            int oragejudge = CDataMgr.EStarResonate.GetData<int>(CDataMgr.GetGameConfig(240), WDB_EquipStarResonate.Quality);
            if (colorID < oragejudge)
            {
                this.esr.OrangeEquip = true;
            }
            if (colorID == 0)
            {
                this.esr.FullEquip = false;
            }
            clone.GetComponent<UIDragObject>().target = this.leftCellParent.transform;
            this.mCellParent.AddChild(clone, false);
        }
        mCellParent.mRefreshCount += 2;
        // RequireReceiver makes Unity log an error if nothing on the first cell handles OnClick.
        o.SendMessage("OnClick", SendMessageOptions.RequireReceiver);
        // OnCellClick toggles the active state of every role cell and restores the highlight of
        // the stored role selection.
        OnCellClick();
        CClientSendMessage.SendMerEquipList();
        // AddLeftMerEquipCell leaves equipStarType at Mercenary, which is why the next line sets
        // it back to Role.
        AddLeftMerEquipCell();
        Singleton<Client>.Instance.EquipPartStarMgr.equipStarType = GemEquipType.Role;
    }

    private void AddLeftMerEquipCell()
    {
        Singleton<Client>.Instance.EquipPartStarMgr.equipStarType = GemEquipType.Mercenary;
        // With no battle mercenaries no entries are added and the left layout holds only the role
        // cells.
        if (Client.MercenaryMgr.CurBattleMercenary.Count > 0)
        {
            for (int i = 0; i < Client.MercenaryMgr.CurBattleMercenary.Count; i++)
            {
            	GameObject clone = NGUITools.AddChild(this.leftCellParent.gameObject, this.leftMerCellPerfab);
                clone.GetComponent<EquipMerLeftCell>().m_dragObj.target = this.leftCellParent.transform;
                // OnLeftMerCell below treats go.transform.parent as the entry that carries
                // EquipMerLeftCell and its own layout.
                clone.GetComponent<EquipMerLeftCell>().m_msg.target = this.gameObject;
                clone.GetComponent<EquipMerLeftCell>().m_merSlotID = Client.MercenaryMgr.CurBattleMercenary[i].SlotID;
                clone.GetComponent<EquipMerLeftCell>().m_lable.text = CDataMgr.Mercenary_Rorm.GetData<string>(Client.MercenaryMgr.CurBattleMercenary[i].MercenaryID, WDB_Mercenary_Rorm.MercenaryName);
                this.leftCellParent.AddChild(clone, false);
                this.leftCellParent.mRefreshCount += 1;
            }

        }
    }
    
    /// <summary>
    /// Sets esr.stepleves to the smallest step among the cells of the list chosen by equipStarType,
    /// then calls GetMinLevel. Example: steps 3, 1, 2 give 3 first, then 1 replaces it, and 2 does
    /// not, so the result is 1. With an empty list stepleves keeps its old value and GetMinLevel
    /// still runs.
    /// </summary>
    public void RefreshStepLevel()
    {
        List<EquipPartStarLeftCell> equipstar = new List<EquipPartStarLeftCell>();
        if (Singleton<Client>.Instance.EquipPartStarMgr.equipStarType == GemEquipType.Role)
        {
            equipstar = this.equipcell;
        }
        else
        {
            equipstar = this.merEquipcell;
        }
        // This tests the role list, which is created with the object and so is not null; the loop
        // below uses the chosen list.
        if (this.equipcell != null)
        {
            for (int i = 0; i < equipstar.Count; i++)
            {
                if (i == 0)
                {
                    this.esr.stepleves = equipstar[0].GetStep_Value(0);
                }
                else
                {
                    //是否有更小 有的话赋值
                    if (equipstar[i].GetStep_Value(i) < this.esr.stepleves)
                    {
                        this.esr.stepleves = equipstar[i].GetStep_Value(i);
                    }


                }

            }



            this.esr.GetMinLevel();
        }
    }
    
    
   
    /// <summary>
    /// A click on the role header toggles each role cell between shown and hidden. Every background
    /// is turned off, and the cell whose index equals the stored part id is turned back on only
    /// when the stored selection is of Role type.
    /// </summary>
    void OnCellClick()
    {
        Singleton<Client>.Instance.EquipPartStarMgr.equipStarType = GemEquipType.Role;
        this.isfirst = true;
        for (int i = 0; i < mCellParent.childrens.Count; i++)
        {
            GameObject cell = mCellParent.childrens[i].tran.gameObject;
            cell.SetActive(!cell.activeSelf);

            cell.GetComponent<EquipPartStarLeftCell>().m_Background.enabled = false;
            if (Singleton<Client>.Instance.EquipPartStarMgr.selectedInfo.SelectedType == GemEquipType.Role)
            {
                if (Singleton<Client>.Instance.EquipPartStarMgr.selectedInfo.SelectedPartId == i)
                {
                    cell.GetComponent<EquipPartStarLeftCell>().m_Background.enabled = true;
                }
            }
        }
        mCellParent.RefreshNow(false);
        this.leftCellParent.RefreshNow(false);
    }

    

    /// <summary>
    /// go's parent is a mercenary entry. If its layout is empty the entry expands and gets one cell
    /// per item in GetMerEquipStarList; otherwise it collapses. Expanding another entry clears
    /// merEquipcell, so the step and quality checks only see the last expanded mercenary, while
    /// cells of earlier entries stay on screen.
    /// </summary>
    void OnLeftMerCell(GameObject go)
    {
        Singleton<Client>.Instance.EquipPartStarMgr.equipStarType = GemEquipType.Mercenary;
        if (go.transform.parent.GetComponent<UILineFlowLayout>().childrens.Count == 0)
        {
            // The viewed slot is set before cells are built, so SetPartId and the later selection
            // store use this mercenary.
            Client.MercenaryMgr.ViewMercenarySlotId = go.transform.parent.GetComponent<EquipMerLeftCell>().m_merSlotID;
            merEquipcell.Clear();
            // The flags are reset here and the loop does not update them;
            // CheckEquipFullAndOrangeEquip recomputes them from merEquipcell.
            this.esr.FullEquip = true;
            this.esr.OrangeEquip = false;
            for (int i = 0; i < Singleton<Client>.Instance.EquipPartStarMgr.GetMerEquipStarList().Count; i++)
            {
                GameObject clone = NGUITools.AddChild(go.transform.parent.gameObject, this.mCellPrefab);
                this.merEquipcell.Add(clone.GetComponent<EquipPartStarLeftCell>());
                clone.GetComponent<EquipPartStarLeftCell>().m_merSlotID = go.transform.parent.GetComponent<EquipMerLeftCell>().m_merSlotID;
                clone.GetComponent<EquipPartStarLeftCell>().SetPartId(GemEquipType.Mercenary, i);
                clone.GetComponent<UIDragObject>().target = this.leftCellParent.transform;
                go.transform.parent.GetComponent<UILineFlowLayout>().AddChild(clone, false);
                
                go.transform.parent.GetComponent<EquipMerLeftCell>().cellList.Add(clone);
                // A cell is highlighted only when the stored selection matches all three:
                // Mercenary type, this entry's slot id and the part index.
                if (Singleton<Client>.Instance.EquipPartStarMgr.selectedInfo.SelectedType == GemEquipType.Mercenary)
                {
                    if (Singleton<Client>.Instance.EquipPartStarMgr.selectedInfo.SelectedSlotId == clone.GetComponent<EquipPartStarLeftCell>().m_merSlotID)
                    {
                        if (Singleton<Client>.Instance.EquipPartStarMgr.selectedInfo.SelectedPartId == i)
                        {
                            clone.GetComponent<EquipPartStarLeftCell>().m_Background.enabled = true;
                        }
                    }
                }
            }
            
        }
        else
        {

            merEquipcell.Clear();
            // Removes the cells from the layout, then destroys every cell recorded in cellList.
            // Clearing cellList lets the next click find an empty layout and expand again.
            go.transform.parent.GetComponent<UILineFlowLayout>().RemoveAll();
            for (int i = 0 ; i <go.transform.parent.GetComponent<EquipMerLeftCell>().cellList.Count;i++)
            {
                DestroyImmediate(go.transform.parent.GetComponent<EquipMerLeftCell>().cellList[i]);
            }
            go.transform.parent.GetComponent<EquipMerLeftCell>().cellList.Clear();
        }

        go.transform.parent.GetComponent<UILineFlowLayout>().RefreshNow(false);
        this.leftCellParent.RefreshNow(false);
    }



    /// <summary>
    /// Applies the same quality rules as Start to the list chosen by equipStarType. Example:
    /// qualities 5, 0 and 3 with a threshold of 4 make FullEquip false because of the 0, and
    /// OrangeEquip true because 0 and 3 are below 4. An empty list leaves FullEquip true and
    /// OrangeEquip false.
    /// </summary>
    public void CheckEquipFullAndOrangeEquip()
    {
        List<EquipPartStarLeftCell> castlist = new List<EquipPartStarLeftCell>();
        if (Singleton<Client>.Instance.EquipPartStarMgr.equipStarType == GemEquipType.Role)
        {
            castlist = this.equipcell;
        }
        else
        {
            castlist = this.merEquipcell;
        }
        int value = 0;
        int colorID = 0;
        this.esr.OrangeEquip = false;
        this.esr.FullEquip = true;

        for (int i = 0; i < castlist.Count; i++)
        {
            value = castlist[i].GetStep_Value(i);
            colorID = castlist[i].GetQuality(i);
            int oragejudge = CDataMgr.EStarResonate.GetData<int>(CDataMgr.GetGameConfig(240), WDB_EquipStarResonate.Quality);
            if (colorID < oragejudge)
            {
                this.esr.OrangeEquip = true;
            }
            if (colorID == 0)
            {
                this.esr.FullEquip = false;
            }
        }
    }
}
public class EquipPartStarRightUIController : MonoBehaviour
{
    public UILabel m_PartEquipName;
    public UILabel m_StoneHave;
    public UILabel m_SoulHave;
    public EquipPartStartAttr m_NowAttr;
    public EquipPartStartAttr m_NextAttr;
    public UILabel m_DiamondCost;
    public UISprite m_DragonCostIcon;
    public UILabel m_DragonCost;
    public EquipPartStars m_Stars;
    public UILabel m_Desc;
    public UILabel m_AddLimite;
    public UILabel m_BtnLabel;

    public EquipPartStarLeftController elc;


    void OnEnable()
    {
        // Refresh is subscribed to two events; every subscription here is removed in OnDisable so
        // a disabled panel gets no callbacks.
        Singleton<Client>.Instance.RefreshEquipPartStar += Refresh;
        Singleton<Client>.Instance.DragonStoneChange += RefreshDragonStone;
        Singleton<Client>.Instance.InventoryChange += RefreshDragonSouleLbl;
        
        Singleton<Client>.Instance.EquipPartStarUpdateEve += Refresh;
    }

    void OnDisable()
    {
        Singleton<Client>.Instance.RefreshEquipPartStar -= Refresh;
        Singleton<Client>.Instance.DragonStoneChange -= RefreshDragonStone;
        Singleton<Client>.Instance.InventoryChange -= RefreshDragonSouleLbl;
        Singleton<Client>.Instance.EquipPartStarUpdateEve -= Refresh;
    }

    /// <summary>
    /// Rebuilds the right panel for the manager's CurPartSelect.
    /// </summary>
    void Refresh()
    {
        int id = Singleton<Client>.Instance.EquipPartStarMgr.CurPartSelect;
        CItem partEquip = Singleton<Client>.Instance.EquipPartStarMgr.GetEquipByPartId(id);
        if (partEquip == null)
        {
            // An empty part shows only the part name from the icon table.
            m_PartEquipName.text = CDataMgr.EquipMasterICON.GetData(id, WDB_MasterIconField.PartName).ToString();
        }
        else
        {
            CEquipItem equip = partEquip as CEquipItem;
            float addRate = equip.GetPartStarAddRate();
            // The add rate is shown as a whole percentage rounded up, e.g. 0.123 gives 12.3 and is
            // shown as 13.
            m_PartEquipName.text = partEquip.GetColorName() +
                string.Format(CDataMgr.GetText(47229), (int)Mathf.Ceil(addRate*100));
        }

        m_Desc.text = Singleton<Client>.Instance.EquipPartStarMgr.GetCurPartAddDesc();

        m_AddLimite.text = Singleton<Client>.Instance.EquipPartStarMgr.GetCurPartAddLimite();
        RefreshDragonStone();
        RefreshDragonSouleLbl();
        m_DiamondCost.text = "x" + Singleton<Client>.Instance.EquipPartStarMgr.GetGoldCost();
        m_DragonCostIcon.spriteName = Singleton<Client>.Instance.EquipPartStarMgr.GetCostSpriteName();
        // The button caption depends on which cost sprite the manager returns.
        if (m_DragonCostIcon.spriteName == "dragonsoul")
        {
            m_BtnLabel.text = CDataMgr.GetText(8319);
        }
        else
        {
            m_BtnLabel.text = CDataMgr.GetText(7100);
        }
        m_DragonCost.text = "x" + Singleton<Client>.Instance.EquipPartStarMgr.GetDragonCostCount();
        // The star count and max step both come from the EquipPartStar row keyed by the current
        // level. The next panel asks for level + 1, and SetLevel blanks it when that row does not
        // exist.
        int nowlevel = Singleton<Client>.Instance.EquipPartStarMgr.GetEquipPartStarLevel(Singleton<Client>.Instance.EquipPartStarMgr.CurPartSelect);
        int maxLevel = CDataMgr.EquipPartStar.GetData<int>(nowlevel, WDB_EquipPartStar.Step);
        m_Stars.SetStartCount(CDataMgr.EquipPartStar.GetData<int>(nowlevel, WDB_EquipPartStar.StarNum), maxLevel);
        m_NowAttr.SetLevel(nowlevel);
        m_NextAttr.SetLevel(nowlevel + 1);

        // After the display is updated, the left side recomputes its step minimum and the part,
        // type and viewed mercenary slot are stored, so expanded cells can restore their
        // highlight.
        elc.RefreshStepLevel();
        SetSelectedLeftCellInfo();
    }
    private void SetSelectedLeftCellInfo()
    {
        Singleton<Client>.Instance.EquipPartStarMgr.selectedInfo.SelectedPartId = Singleton<Client>.Instance.EquipPartStarMgr.CurPartSelect;
        Singleton<Client>.Instance.EquipPartStarMgr.selectedInfo.SelectedType = Singleton<Client>.Instance.EquipPartStarMgr.equipStarType;
        Singleton<Client>.Instance.EquipPartStarMgr.selectedInfo.SelectedSlotId = Client.MercenaryMgr.ViewMercenarySlotId;
        
    }

    public void RefreshDragonStone()
    {
        m_StoneHave.text = Client.ClientRole.dragon_stone.ToString();
    }

    void RefreshDragonSouleLbl()
    {
        // Unity's overloaded == makes a destroyed component compare equal to null, so an inventory
        // event that arrives after destruction returns here.
        if (this == null || gameObject == null)
        {
            return;
        }

        int soulHave = Client.Inventory.GetMainBag().GetItemCountByItemId(170000);
        m_SoulHave.text = soulHave.ToString();
    }

    /// <summary>
    /// The request is sent only when IsUpgradeEnough passes; equipStarType picks the role or
    /// mercenary message, and CurPartSelect is sent either way.
    /// </summary>
    void OnUpstarBtn()
    {
        if (Singleton<Client>.Instance.EquipPartStarMgr.IsUpgradeEnough())
        {
            if (Singleton<Client>.Instance.EquipPartStarMgr.equipStarType == GemEquipType.Role)
            {
                CClientSendMessage.SendEquipPartUpStar(Singleton<Client>.Instance.EquipPartStarMgr.CurPartSelect);
            }
            else
            {
                CClientSendMessage.SendMerEquipUpStar(Singleton<Client>.Instance.EquipPartStarMgr.CurPartSelect);
            }

        }
    }

    private void OnQuestionTip()
    {
        int title = 47227;
        List<int> linetips = new List<int>();
        linetips.Add(47228);
        linetips.Add(47230);
        Client.DoOpenQuestionTips(title, linetips);
    }
}

public class EquipPartStartAttr : MonoBehaviour
{
    public UILabel m_LevelLbl;
    public UILineFlowLayout mCellParent;
    public GameObject mAttrPrefab;
    private List<GameObject> m_AttrCells = new List<GameObject>();
    
    /// <summary>
    /// Destroys the labels made by the previous call and clears the layout's child list before
    /// anything else. A level with no table row therefore leaves an empty panel and a blank level
    /// label.
    /// </summary>
    public void SetLevel(int level)
    {
        for (int i = 0; i < m_AttrCells.Count; i++)
        {
            Destroy(m_AttrCells[i]);
        }

        mCellParent.childrens.Clear();
        if (CDataMgr.EquipPartStar.GetData(level) == null)
        {
            m_LevelLbl.text = string.Empty;
            return;
        }
        int partId = Singleton<Client>.Instance.EquipPartStarMgr.CurPartSelect;
        m_LevelLbl.text = CDataMgr.EquipPartStar.GetData<string>(level, WDB_EquipPartStar.Star);


        CItem item = Singleton<Client>.Instance.EquipPartStarMgr.GetEquipByPartId(partId);
        if (item != null && item is CEquipItem)
        {
            CEquipItem equip = item as CEquipItem;
            // Every base, extra and random value is scaled by (1 + addRate) and truncated, e.g.
            // 100 at 0.15 gives 115, and 7 at 0.15 gives 8.05, shown as 8.
            float addRate = equip.GetPartStarAddRate(level);
            List<EffectAndNum> attrlist = equip.GetBaseAttr();
            // The base header is always added, and the extra and random headers only when those
            // lists are not empty.
            AddAttrLabel(ColorOperation.MakeOrangeColor(CDataMgr.GetText(12064)));
            for (int i = 0; i < attrlist.Count; i++)
            {
                EffectAndNum scaledAttr = new EffectAndNum(attrlist[i].EffectId, (int)((1f + addRate) * attrlist[i].EffectNum));
                AddAttrLabel(scaledAttr.PackEffectColorEasyString());
            }

            attrlist = equip.ExtraEffects;
            if (attrlist.Count > 0)
            {
                AddAttrLabel(ColorOperation.MakeOrangeColor(CDataMgr.GetText(40307)));
                for (int i = 0; i < attrlist.Count; i++)
                {
                    EffectAndNum scaledAttr = new EffectAndNum(attrlist[i].EffectId, (int)((1f + addRate) * attrlist[i].EffectNum));
                    AddAttrLabel(scaledAttr.PackEffectColorEasyString());
                }
            }
            attrlist = equip.GetRandomAttrs();
            if (attrlist.Count > 0)
            {
                AddAttrLabel(ColorOperation.MakeOrangeColor(CDataMgr.GetText(20001)));
                for (int i = 0; i < attrlist.Count; i++)
                {
                    EffectAndNum scaledAttr = new EffectAndNum(attrlist[i].EffectId, (int)((1f + addRate) * attrlist[i].EffectNum));
                    AddAttrLabel(scaledAttr.PackEffectColorEasyString());
                }
            }
            mCellParent.mRefreshCount++;
        }
    }
    /// <summary>
    /// Each label is registered both with the layout and in m_AttrCells, so the next SetLevel can
    /// destroy it.
    /// </summary>
    public void AddAttrLabel( string msg)
    {
        GameObject clone = NGUITools.AddChild(mCellParent.gameObject, mAttrPrefab);
        mCellParent.AddChild(clone, false);
        
        m_AttrCells.Add(clone);
        GameObjectOperator.SetGameObjectActive(clone);
        clone.GetComponent<UILabel>().text = msg;
        clone.GetComponent<UILabel>().transform.localScale = new Vector3(24, 24, 1);
    }

}
