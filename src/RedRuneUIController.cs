/*
 * Panel for one red rune under a con id. OnEnable subscribes to RuneSwallow and
 * RedRunePickUpAttrEve and tops mAttrCells up to three cells. SetQueryAttr must then be given the
 * offered slot; it stores mConId and looks up the held data in RedRuneDataMap. RefreshUI gives
 * each held attribute a cell and fills the remaining cells with the offered slot for choosing. If
 * the map has no entry, the panel destroys itself.
 */
using System;
using net_protocol;
using System.Collections.Generic;
using UnityEngine;

public class RedRuneUIController : MonoBehaviour
{
    public ItemCellData mRedRuneItem;
    public UILabel mRedRuneName;
    public UILineFlowLayout mAttrParent;
    public GameObject mAttrCellPrefab;
    public UILabel mStarPowerLbl;
    public UILabel mWashDiamondCostLbl;
    private int mConId;
    private PBRedRuneSlot mQueryAttr;
    private PBRedRuneSlot mNowAttr;
    /// <summary>
    /// Cells persist across disable and enable, and the creation loop starts at Count, so
    /// re-enabling never adds more than three in total.
    /// </summary>
    private List<RedRuneAttrCell> mAttrCells = new List<RedRuneAttrCell>();
    void OnEnable()
    {
        Singleton<Client>.Instance.RuneSwallow += RefreshStarPower;
        Client.RuneMgr.RedRunePickUpAttrEve += RedRunePickUpAttrEve;
        //创建attr cell
        for (int i = mAttrCells.Count; i < 3; i++)
        {
            GameObject obj = NGUITools.AddChild(mAttrParent.gameObject,mAttrCellPrefab);
            GameObjectOperator.SetGameObjectActive(obj);
            mAttrCells.Add(obj.GetComponent<RedRuneAttrCell>());
            mAttrParent.AddChild(obj, false);
        }
        
        mAttrParent.mRefreshCount++;
    }

    void OnDisable()
    {
        Singleton<Client>.Instance.RuneSwallow -= RefreshStarPower;
        Client.RuneMgr.RedRunePickUpAttrEve -= RedRunePickUpAttrEve;
    }

    private void RedRunePickUpAttrEve(PBRedRuneSlot slot)
    {
        // Events for other con ids are ignored. For this one, mNowAttr is reloaded from the map
        // before the refresh.
        if (slot.id != mConId) return;
        if(!Client.RuneMgr.RedRuneDataMap.TryGetValue(slot.id , out mNowAttr))
        {
            Destroy(gameObject);
            return;
        }
        RefreshUI();
    }

    public void SetQueryAttr(PBRedRuneSlot slot)
    {
        if (!Client.RuneMgr.RedRuneDataMap.TryGetValue(slot.id, out mNowAttr))
        {
            Destroy(gameObject);
            return;
        }
        mQueryAttr = slot;
        mConId = slot.id;
        RefreshUI();
    }

    private bool ShouldIndexOpenLock(int index , PBRedRuneSlot slot)
    {
        int lockSlotCount = 0;
        int lcokIndex = 0;
        for (int i = 0; i < slot.red_rune_attrs.Count; i++)
        {
            if (slot.red_rune_attrs[i].isLocked) lockSlotCount++;
            else lcokIndex = i;
        }
        // The lock button shows on every cell unless exactly two attributes are locked. In that
        // case only the last unlocked index hides it. For example, with locks at 0 and 2,
        // lcokIndex is 1, so cells 0 and 2 show the button and cell 1 does not.
        if (lockSlotCount != 2) return true;

        return index != lcokIndex;
    }

    private void RefreshUI()
    {
        // A null attribute list counts as 0, so all three cells go into choose mode with the
        // offered slot.
        int count = mNowAttr.red_rune_attrs == null ? 0 : mNowAttr.red_rune_attrs.Count;
        for (int i = 0; i < count; i++)
        {
            mAttrCells[i].SetRuneCellAttr(mNowAttr.red_rune_attrs[i], mNowAttr.id, ShouldIndexOpenLock(i, mNowAttr));
        }
        if(count<3)
        {
            for(int i= count;i < 3;i++)
            {
                mAttrCells[i].SetRedRuneSlot(mQueryAttr, mConId);
            }
        }
        int redId = Client.RuneMgr.GetRedRuneIdByConId(mConId);
        string redName = Client.RuneMgr.GetRedRuneNameByConId(mConId);
        mRedRuneItem.SetItemData(new CItem(redId, 0));
        mRedRuneName.text = Client.RuneMgr.GetConRedRuneColorName(mConId , redName);
        mWashDiamondCostLbl.text = GetWashCost().ToString();
        RefreshStarPower();
        mAttrParent.mRefreshCount++;
        
    }

    private void RefreshStarPower()
    {
        int needPower = Client.RuneMgr.GetConRedRuneLevelUpCost(mConId);
        // The text is shown in red when the needed power exceeds the current star power and in
        // green otherwise, for example "120/200".
        if(needPower > Client.RuneMgr.RuneStarPower)
        {
            mStarPowerLbl.text = ColorOperation.MakeRedColor(Client.RuneMgr.RuneStarPower + "/" + needPower);
        }
        else
        {
            mStarPowerLbl.text = ColorOperation.MakeGreenColor(Client.RuneMgr.RuneStarPower + "/" + needPower);
        }
    }

    private int GetWashCost()
    {
        int lockCount = 0;
        // Locks are counted only when three attributes are held; otherwise lockCount stays 0. The
        // Runecord row is matched on Quality 7 and that lock count, and a missing row gives a cost
        // of 0.
        if (mNowAttr.red_rune_attrs != null && mNowAttr.red_rune_attrs.Count == 3)
        {
            for (int i = 0; i < mNowAttr.red_rune_attrs.Count; i++)
            {
                if (mNowAttr.red_rune_attrs[i].isLocked)
                {
                    lockCount++;
                }
            }
        }
        WDBSheetLine line = CDataMgr.GetMatchTwoConditionLine(CDataMgr.Runecord, CRunecordTableField.Quality, 7, CRunecordTableField.LockNum, lockCount);
        if(line == null) return 0;
        return line.GetData<int>(CRunecordTableField.Diamond);
    }

    void OnSwallowBtn()
    {
        string path = "NewUI/NewUIPrefabs/Rune/RuneEatUI";
		GameObject prefab = Resources.Load(path, typeof(GameObject)) as GameObject;
		// The swallow UI is added under this panel's grandparent at a fixed local position.
		GameObject eatUI = NGUITools.AddChild(transform.parent.parent.gameObject, prefab);
        eatUI.transform.localPosition = new Vector3(0, -33.8f, -50);
    }

    void OnLevelUpBtn()
    {
        // With fewer than three held attributes, notice 47285 is shown and nothing is sent; wash
        // uses the same check.
        if(mNowAttr.red_rune_attrs == null || mNowAttr.red_rune_attrs.Count < 3)
        {
            Client.DoTishiCentreSimple(47285, 1);
            return;
        }
        CClientSendMessage.SendRedRuneLevelUp(mConId);
    }

    void OnWashBtn()
    {
        if (mNowAttr.red_rune_attrs == null || mNowAttr.red_rune_attrs.Count < 3)
        {
            Client.DoTishiCentreSimple(47285, 1);
            return;
        }
        CClientSendMessage.SendRedRuneWash(mConId);
    }

    void OnClose()
    {
        Destroy(gameObject);
    }
}
