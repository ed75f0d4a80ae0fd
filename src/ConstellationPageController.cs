/*
 * Drives one page of the constellation pager: the rune cells that stand on the constellation's
 * holes, its name and picture, the resonance text and the red rune button. SetCellData binds the
 * page to a constellation id and then runs the refreshes in order. While the page is enabled,
 * client and rune manager events call the refreshes again. Most handlers act only when this page's
 * id equals the rune manager's CurSelectCons, so pages that are off screen leave their state
 * alone. Lock overlays and the red rune popup are objects this page creates itself, and it
 * destroys them before it makes new ones.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Collections;
using net_protocol;

//page 里的单个阵法页面
public class ConstellationPageController : BasePageViewCell
{
    public RuneLayInItemCell[] AllCells;
    public UILabel ConstellationNameLbl;
    public UITexture ConstellationTexture;
    public GameObject RedRuneBtn;
    public GameObject RedRuneTip;
    public UILabel ResonateLbl;
    public GameObject LockSpritePrefab;
    public GameObject RedRuneUIPrefab;

    private GameObject mRedRuneUI;
    private List<GameObject> mLockSprites = new List<GameObject>();

    /// <summary>
    /// Stays at -1 until SetCellData runs. A real id is never -1, so events that come earlier match
    /// no selection.
    /// </summary>
    private int mConstellationID = -1;
    /// <summary>
    /// Holds only the cells on real holes, in hole order. Each cell's index in this list becomes
    /// its Slot number.
    /// </summary>
    private List<RuneLayInItemCell> mNowUseCells = new List<RuneLayInItemCell>();

    void OnEnable()
    {
        Client.Instance.RuneUpdate += OnRuneUpdate;
        Client.Instance.ResonanceLevel += OnResonanceLevel;
        // InventoryChange reuses the resonance handler, so inventory changes also redraw the
        // resonance label.
        Client.Instance.InventoryChange += OnResonanceLevel;
        Client.RuneMgr.RedRuneOpenEve += RefreshRedRuneCondition;
        Client.RuneMgr.RedRuneQueryAttrEve += RedRuneQueryAttrEve;
    }

    void OnDisable()
    {
        Client.Instance.RuneUpdate -= OnRuneUpdate;
        Client.Instance.ResonanceLevel -= OnResonanceLevel;
        Client.Instance.InventoryChange -= OnResonanceLevel;
        Client.RuneMgr.RedRuneOpenEve -= RefreshRedRuneCondition;
        Client.RuneMgr.RedRuneQueryAttrEve -= RedRuneQueryAttrEve;
    }


    void OnResonanceLevel()
    {
        if (mConstellationID == Client.RuneMgr.CurSelectCons)
        {
            RefreshStar();
        }
    }

    /// <summary>
    /// The flag argument is not read. Any rune update on the selected page redraws its cells, its
    /// resonance text and its red rune state.
    /// </summary>
    void OnRuneUpdate(int flag)
    {
        if (mConstellationID == Client.RuneMgr.CurSelectCons)
        {
            RefreshCell();
            RefreshStar();
            RefreshRedRuneCondition(0);
        }
    }

    public override void SetCellData(object cellData)
    {
        base.SetCellData(cellData);
        // cellData must be a boxed int, because the cast throws for any other type.
        mConstellationID = (int)cellData;
        ConstellationData data = Client.RuneMgr.GetConsDataById(mConstellationID);
        if(data == null)
        {
            return;
        }

        mNowUseCells.Clear();
        var vect = data.GetHolePos();
        int [] type = data.GetHoleType();

        // Reads AllCells by the same index as vect, so AllCells must hold at least as many cells
        // as the hole array. A zero position marks an unused hole. For example, holes [p, zero, q]
        // enable cells 0 and 2, which then get slots 0 and 1.
        for (int i = 0;i < vect.Length; i++)
        {
            if(vect[i] == Vector3.zero)
            {
                AllCells[i].gameObject.SetActive(false);
            }
            else
            {
                AllCells[i].gameObject.SetActive(true);
                mNowUseCells.Add(AllCells[i]);
                AllCells[i].SetRuneCellType(type[i]);
            }
        }
           

        ConstellationNameLbl.text = data.GetName();
        ConstellationTexture.material = StarMainUIController.GetMiddleTexture(mConstellationID,ConstellationTexture);
        RefreshStar();
        RefreshCell();

        // Order matters here: RefreshCell must run after mNowUseCells is rebuilt so that slot
        // numbers match this constellation.
        RefreshRedRuneCondition(mConstellationID);
    }

    /// <summary>
    /// The argument is ignored, and the state is always read for mConstellationID. This lets event
    /// handlers with any id share this method.
    /// </summary>
    void RefreshRedRuneCondition(int id)
    {
        ConstellationData constellationData = Client.RuneMgr.GetConsDataById(mConstellationID);
        if (constellationData == null)
            return;

        //激活
        if (constellationData.IsOpenRedRune)
        {
            GameObjectOperator.SetGameObjectActive(RedRuneBtn);
            RedRuneBtn.GetComponentInChildren<UILabel>().text = CDataMgr.GetText(47279);
            GameObjectOperator.SetGameObjectUnActive(RedRuneTip);
        }
        else
        {
            GameObjectOperator.SetGameObjectUnActive(RedRuneBtn);
            GameObjectOperator.SetGameObjectActive(RedRuneTip);
        }

        //拥有
        if (constellationData.IsConHaveOpenRedRune)
        {            
            LockRuneItemCell();
            RedRuneBtn.GetComponentInChildren<UILabel>().text = Client.RuneMgr.GetRedRuneNameByConId(mConstellationID);
        }
        else
        {
            UnluckRunItemCell();
            if(constellationData.IsFitRedRuneOpenCondition)
            {
                RedRuneBtn.GetComponentInChildren<UILabel>().text = CDataMgr.GetText(47279);
            }
        }
    }

    /// <summary>
    /// 这个阵法的符石 不可用
    /// </summary>
    void LockRuneItemCell()
    {
        // Clears the old overlays first, so calling this again does not stack lock sprites. The
        // overlays go on every cell in AllCells, hidden ones included.
        UnluckRunItemCell();
        for (int i = 0; i < AllCells.Length; i++)
        {
            GameObject obj = NGUITools.AddChild(AllCells[i].gameObject, LockSpritePrefab);
            obj.transform.localScale = new Vector3(87, 87, 1);
            mLockSprites.Add(obj);
        }
    }

    void UnluckRunItemCell()
    {
        for (int i = 0; i < mLockSprites.Count; i++)
        {
            Destroy(mLockSprites[i]);
        }
        mLockSprites.Clear();
    }

    void RedRuneQueryAttrEve(PBRedRuneSlot slot)
    {
        // Shows the popup only while a ConstellationUIController exists and the slot belongs to
        // this page. Any popup that is already open is destroyed, so only one exists at a time.
        var constUIController = FindObjectOfType<ConstellationUIController>();
        if (constUIController == null)
        {
            return;
        }

        if (slot.id != mConstellationID)
        {
            return;
        }

        if (mRedRuneUI != null)
        {
            Destroy(mRedRuneUI);
        }

        mRedRuneUI = NGUITools.AddChild(constUIController.gameObject, RedRuneUIPrefab);
        mRedRuneUI.transform.localPosition = new Vector3(0, 0, -20);

        mRedRuneUI.GetComponent<RedRuneUIController>().SetQueryAttr(slot);
    }


    void OnRedRuneBtn()
    {
        ConstellationData constellationData = Client.RuneMgr.GetConsDataById(mConstellationID);
        if (constellationData == null)
            return;

        // Goes through three cases. With no red rune owned and the open condition not met, a tip
        // is shown. With red rune data present, the popup opens locally when all 3 attributes are
        // known, and otherwise the attributes are asked for from the server. With no data at all,
        // the player confirms and an open request is sent.
        if (!constellationData.IsConHaveOpenRedRune && !constellationData.IsFitRedRuneOpenCondition)
        {
            Client.DoTishiCentreSimple(47295, 1);
        }
        else if (Client.RuneMgr.RedRuneDataMap.ContainsKey(mConstellationID))
        {
            var data = Client.RuneMgr.RedRuneDataMap[mConstellationID];
            if (data.red_rune_attrs.Count == 3)
            {
                // A slot that carries only the id is enough, because RedRuneQueryAttrEve checks
                // just the id before it builds the popup.
                var slot = new PBRedRuneSlot();
                slot.id = mConstellationID;
                RedRuneQueryAttrEve(slot);
            }
            else
            {
                CClientSendMessage.SendRedRuneQueryAttr(mConstellationID);
            }
        }
        else
        {
            var msg = CDataMgr.GetText(47280);
            MessageBox.JustShow(msg, () =>
            {
                CClientSendMessage.SendRedRuneOpen(mConstellationID);
            }, null);
        }
    }


    void RefreshCell()
    {        
        //设置槽的编号
        for (int i = 0; i < mNowUseCells.Count; i++)
        {
            mNowUseCells[i].Slot = i;
        }

        List<PBRuneSlot> equipRuneList = null;
        // When the constellation has no equipped rune list, every used cell is emptied and shows
        // its lock image.
        Client.RuneMgr.RuneDataMap.TryGetValue(mConstellationID, out equipRuneList);

        if (equipRuneList == null)
        {
            for (int i = 0; i < mNowUseCells.Count; i++)
            {
                mNowUseCells[i].SetItem(null);
                mNowUseCells[i].GetImage().Lock();
            }

            return;
        }

        for (int i = 0; i < mNowUseCells.Count; i++ )
        {
            bool hadSet = false;
            // Scans every equipped entry. If two entries share a slot, the later one wins, because
            // each match sets the item on the cell again.
            for (int j = 0; j < equipRuneList.Count; j++)
            {
                if (equipRuneList[j].slot == mNowUseCells[i].Slot)
                {
                    SetRuneEquipItem(mNowUseCells[i],equipRuneList[j]);
                    hadSet = true;
                }
            }

            if (!hadSet)
            {
                mNowUseCells[i].SetItem(null);
            }
        }
    }

    void SetRuneEquipItem(RuneLayInItemCell cell, PBRuneSlot Runeslot)
    {
        RuneCItem item = new RuneCItem();
        // Builds a display-only item for the tooltip: it has the rune id and this constellation,
        // and its slot list holds just the one equipped slot.
        item.Init(Runeslot.rune_id,0,0,String.Empty,mConstellationID,null);

        var slots = new List<PBRuneSlot>();
        slots.Add(Runeslot);
        item.Rune_slots = slots;

        item.MutableRune.TooltipType = EnumRune_ToolTip.EnmRune_ToolTip_Equip;
        item.MutableRune.RuneType = 1;

        cell.SetItem(item);
        cell.SetStar(mConstellationID);
    }


    void RefreshStar()
    {
        // A constellation the player does not have shows the text with its battle name. An owned
        // one shows its resonance id, or another text when that id is 0 or below.
        if (!Client.RuneMgr.HaveGetThisCons(mConstellationID))
        {
            ConstellationData consData = Client.RuneMgr.GetConsDataById(mConstellationID);
            ResonateLbl.text = string.Format(CDataMgr.GetText(46019),consData.GetBattleName());
            
        }
        else
        {
            String activ = Client.GetText(47241);
            int id = Client.RuneMgr.GetConsResonacel(mConstellationID);
            if (id > 0)
            {
                ResonateLbl.text = string.Format(activ,id);
            }
            else
            {
                ResonateLbl.text = CDataMgr.GetText(46002);
            }
        }

        // Having red rune data overrides whatever resonance text was chosen above.
        if (Client.RuneMgr.RedRuneDataMap.ContainsKey(mConstellationID))
        {
            ResonateLbl.text = CDataMgr.GetText(47300);
        }
    }

    void SetLockSprite()
    {
        List<PBRuneSlot> equipRuneList = null;
        Client.RuneMgr.RuneDataMap.TryGetValue(mConstellationID, out equipRuneList);

        if (equipRuneList == null)
        {
            for (int i = 0; i < mNowUseCells.Count; i++)
            {
                mNowUseCells[i].GetImage().Lock();
            }
        }
    }




    void CellStartMove()
    {
        for (int i = 0; i < mNowUseCells.Count; i++)
        {
            // Tooltips are turned off while the pager is moving, so a drag does not open them.
            mNowUseCells[i].bToolTip = false;
        }
    }

    void CellEndMove()
    {
        // Started by name, so it could also be stopped by name.
        StartCoroutine("WaitToActiveTooltip");
    }

    IEnumerator WaitToActiveTooltip()
    {
        int count = 2;
        // Yielding a plain int makes Unity resume on the next frame. Tooltips come back one frame
        // after the move ends.
        yield return count;

        for (int i = 0; i < mNowUseCells.Count; i++)
        {
            mNowUseCells[i].bToolTip = true;
        }
    }
}
