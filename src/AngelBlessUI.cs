using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The angel blessing and fusion screen. A god power dragged from a cell (the source cell) follows
/// the pointer as m_uicursor until it is dropped; the move it makes is kept in MOVE. The fusion
/// cells show a recipe's two inputs and its result. With the lock button on, a click on a bag cell
/// locks or unlocks its god power.
/// </summary>
public class AngelBlessUI : MonoBehaviour
{
    public class PowerMove
    {
        public int ifrom;
        public int ito;
        public int src_id;
        public int des_id;
        public int grp;
    }

    public PowerMove MOVE = new PowerMove();
    public UISpriteAnimation_Ex m_uicursor;
    public AngelBlessItemCell FusionFrontItemCell;
    public AngelBlessItemCell FusionBehindItemCell;
    public AngelBlessItemCell FusionItemCell;
    public GameObject FusionListObj;
    public List<AngelFusionPowerCell> FusionCellLists = new List<AngelFusionPowerCell>();
    /// <summary>
    /// The bag pages: 1 the mercenary's, 2 the god powers', 3 the fairy's.
    /// </summary>
    public GameObject[] Pages;
    public GameObject LockBtnChecked;

    public int FrontID { get; set; }
    public int BehindID { get; set; }

    private AngelBlessItemCell mSrcItemCell;
    private bool mIsCheckLock = false;

    void Update()
    {
        if (m_uicursor != null && m_uicursor.gameObject.activeSelf && UICamera.mainCamera != null)
        {
            Vector3 pos = UICamera.mainCamera.ScreenToWorldPoint(Input.mousePosition);
            pos.z = m_uicursor.transform.position.z;
            m_uicursor.transform.position = pos;
        }
    }

    void OnDisable()
    {
        ResetMouse();
        UnLockBtn();
    }

    public void SetAngelBlessItemCell(AngelBlessItemCell cell)
    {
        mSrcItemCell = cell;
    }

    public AngelBlessItemCell GetSrcItemCell()
    {
        return mSrcItemCell;
    }

    /// <summary>
    /// Drops what the pointer carries.
    /// </summary>
    public void ResetMouse()
    {
        mSrcItemCell = null;
        if (m_uicursor != null)
        {
            m_uicursor.gameObject.SetActive(false);
        }
    }

    public void TurnPage(int page)
    {
        for (int i = 0; Pages != null && i < Pages.Length; ++i)
        {
            Pages[i].SetActive(i == page - 1);
        }
    }

    public void SetFusionView(CItem front, CItem behind, CItem result, bool showName)
    {
        FusionFrontItemCell.SetItem(front);
        FusionBehindItemCell.SetItem(behind);
        FusionItemCell.SetItem(result);
        FusionFrontItemCell.Show(showName);
        FusionBehindItemCell.Show(showName);
        FusionItemCell.Show(showName);
    }

    /// <summary>
    /// True when the god power bag holds both inputs of the recipe at the level a fusion asks for.
    /// </summary>
    public bool ViewRedTips(int fusionId)
    {
        int frontId = CDataMgr.GodCraft.GetData<int>(fusionId, WDB_GodCraft.Eff_1_1);
        int behindId = CDataMgr.GodCraft.GetData<int>(fusionId, WDB_GodCraft.Eff_1_2);
        int level = CDataMgr.GameConfig.GetData<int>(318, WDB_GameConfig.Param);
        bool front = false;
        bool behind = false;
        CContainer bag = Client.Inventory != null ? Client.Inventory.GetAngleBag() : null;
        if (bag == null)
        {
            return false;
        }
        for (int i = 0; i < bag.GetCapability(); ++i)
        {
            CItem item = bag.LookItem(i);
            if (item == null || item.GodGold_Mutable == null || item.GodGold_Mutable.Level < level)
            {
                continue;
            }
            if (item.GetID() == frontId && !front)
            {
                front = true;
            }
            else if (item.GetID() == behindId)
            {
                behind = true;
            }
        }
        return front && behind;
    }

    public bool IsCheckLockBtn()
    {
        return mIsCheckLock;
    }

    public void UnLockBtn()
    {
        mIsCheckLock = false;
        GameObjectOperator.SetGameObjectUnActive(LockBtnChecked);
    }

    void OnLockBtn()
    {
        mIsCheckLock = !mIsCheckLock;
        if (mIsCheckLock)
        {
            GameObjectOperator.SetGameObjectActive(LockBtnChecked);
        }
        else
        {
            GameObjectOperator.SetGameObjectUnActive(LockBtnChecked);
        }
    }
}
