/*
 * One selectable fusion recipe in the fusion list, bound to a GodCraft row by
 * AngelFusionButtonCell.Init. Clicking it stores the recipe as AngelMgr's selected fusion and
 * clears any chosen input items. It then highlights only this cell among the owner's cells and
 * loads the recipe's two inputs and result into the owner's fusion view.
 */
using UnityEngine;
using System.Collections.Generic;

public class AngelFusionPowerCell : MonoBehaviour
{
    public GameObject ChooseNode;
    public UILabel Label_Name;
    /// <summary>
    /// Index is the GodCraft row number, and OnClick compares it across every group's cells, so two
    /// cells sharing an Index would both be highlighted.
    /// </summary>
    public int Index;
    public AngelBlessUI Onwer;
    public int FusionID;

    UIDragObject dragObj;

    List<AngelFusionPowerCell> cellLists = new List<AngelFusionPowerCell>();
    public GameObject RedObj;

    bool isViewRed;
    public int Quality;
    public bool IsViewRed
    {
        get
        {
            return isViewRed;
        }
        set
        {
            isViewRed = value;
            if (RedObj != null)
            {
                RedObj.SetActive(value);
                // Every set also moves the red mark to x -205 inside the cell.
                RedObj.transform.localPosition = new Vector3(-205, 0, 0);
            }
        }
    }

    public void InitData()
    {
        dragObj = GetComponent<UIDragObject>();
        if (dragObj != null && Onwer.FusionListObj != null)
        {
            dragObj.target = Onwer.FusionListObj.transform;
        }

        if (Label_Name != null)
        {
            // The shown name is the recipe's Name column read by FusionID, so FusionID must be set
            // before InitData runs.
            Label_Name.text = CDataMgr.GodCraft.GetData<string>(FusionID, WDB_GodCraft.Name);
        }
    }

    void OnClick()
    {
        if (Client.AngelMgr != null)
        {
            Client.AngelMgr.SelectFusionID = FusionID;
            // Zeroing both server IDs drops any items picked for the previous recipe.
            Client.AngelMgr.FusionBehindServerID = 0;
            Client.AngelMgr.FusionFrontServerID = 0;
        }

        cellLists = Onwer.FusionCellLists;

        if (cellLists == null)
        {
            Debug.Log("cellLists == null");
            return;
        }

        foreach (var item in cellLists)
        {
            if (item.Index == Index)
            {
                item.ChooseNode.SetActive(true);
            }
            else
            {
                item.ChooseNode.SetActive(false);
            }
        }

        SetFusionChange();
    }

    void SetFusionChange()
    {
        if (Onwer != null)
        {
            Onwer.FrontID = CDataMgr.GodCraft.GetData<int>(FusionID, WDB_GodCraft.Eff_1_1);
            Onwer.BehindID = CDataMgr.GodCraft.GetData<int>(FusionID, WDB_GodCraft.Eff_1_2);
            CItem resItem = new CItem(FusionID, 0);
            CItem fItem = new CItem(CDataMgr.GodCraft.GetData<int>(FusionID, WDB_GodCraft.Eff_1_1), 0);
            CItem lItem = new CItem(CDataMgr.GodCraft.GetData<int>(FusionID, WDB_GodCraft.Eff_1_2), 0);
            Onwer.FusionFrontItemCell.FusionPowerID = Onwer.FrontID;
            Onwer.FusionBehindItemCell.FusionPowerID = Onwer.BehindID;
            // Both input slots start empty for the new recipe, matching the zeroed server IDs in
            // AngelMgr.
            Onwer.FusionFrontItemCell.ItemServerID = 0;
            Onwer.FusionBehindItemCell.ItemServerID = 0;
            Onwer.SetFusionView(fItem, lItem, resItem, true);
            Client.DoFusionBagKindPower(FusionID);
        }
    }

    void OnEnable()
    {
    }

    void OnDisable()
    {
    }
}
