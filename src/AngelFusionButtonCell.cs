/*
 * A quality group button in the fusion list that expands and collapses its recipe cells. Init
 * binds each AngelFusionPowerCell it creates to a GodCraft row: the result item, its two input
 * items, its name, its red mark and its quality. On Start, a hidden cell bound to row 0 is made
 * only to push that recipe into the owner's fusion view; it is destroyed on the first click. A
 * click either creates the group's cells under this object's UILineFlowLayout and registers them
 * in both the owner's list and its own, or, if cells are already shown, removes them. The parent
 * layout is refreshed either way.
 */
using UnityEngine;
using System.Collections.Generic;

public class AngelFusionButtonCell : MonoBehaviour
{
    public int ButtonIndex = -1;
    public int Quality = -1;
    public GameObject RedObj;
    public UILabel Label_Name;

    GameObject prefab;
    public AngelBlessUI Onwer;
    List<AngelFusionPowerCell> fusionCellLists;
    CItem frontItem;
    CItem BehindItem;
    CItem ResItem;
    GameObject clickDestroy;

    string path = "Prefab/UI/AngelFusionPowerCell";

    public List<AngelFusionPowerCell> FusionCellLists
    {
        get
        {
            return fusionCellLists;
        }
    }

    void Start()
    {
        if (prefab == null)
        {
            prefab = Resources.Load(path, typeof(GameObject)) as GameObject;
        }

        GameObject chlidObj = NGUITools.AddChild(this.gameObject, prefab);
        AngelFusionPowerCell script = chlidObj.GetComponent<AngelFusionPowerCell>();
        if (script != null)
        {
            script.Onwer = Onwer;
            Init(script, 0, false);
        }

        chlidObj.SetActive(false);
        clickDestroy = chlidObj;
    }

    /// <summary>
    /// Binds the cell to GodCraft row index. Only when isMove is false does it write that recipe's
    /// two input IDs into the owner and redraw the fusion view; the cells of an expanded group leave
    /// the chosen recipe's FrontID and BehindID as they are.
    /// </summary>
    public void Init(AngelFusionPowerCell cell, int index, bool isMove = true)
    {
        // Refreshes this group button's own red mark each time a cell is bound.
        SetRedTips(Quality);
        cell.Index = index;
        // index is a row number in GodCraft; the row's ID is the result item, and Eff_1_1 and
        // Eff_1_2 are the front and behind inputs.
        int id = CDataMgr.GodCraft.GetDataByNumber<int>(index, WDB_GodCraft.ID);
        ResItem = new CItem(id, 0);
        frontItem = new CItem(CDataMgr.GodCraft.GetData<int>(id, WDB_GodCraft.Eff_1_1), 0);
        BehindItem = new CItem(CDataMgr.GodCraft.GetData<int>(id, WDB_GodCraft.Eff_1_2), 0);
        if (!isMove)
        {
            Onwer.FrontID = CDataMgr.GodCraft.GetData<int>(id, WDB_GodCraft.Eff_1_1);
            Onwer.BehindID = CDataMgr.GodCraft.GetData<int>(id, WDB_GodCraft.Eff_1_2);
            Onwer.FusionFrontItemCell.FusionPowerID = Onwer.FrontID;
            Onwer.FusionBehindItemCell.FusionPowerID = Onwer.BehindID;
            Onwer.SetFusionView(frontItem, BehindItem, ResItem, true);
        }
        cell.ChooseNode.SetActive(false);
        cell.FusionID = id;
        cell.InitData();
        cell.IsViewRed = Onwer.ViewRedTips(id);
        cell.Quality = Quality;
    }

    void OnClick()
    {
        if (clickDestroy != null)
        {
            DestroyImmediate(clickDestroy);
        }

        if (fusionCellLists == null)
        {
            fusionCellLists = new List<AngelFusionPowerCell>();
        }

        // An empty layout means the group is collapsed, so this click expands it; otherwise the
        // click collapses it.
        if (this.gameObject.transform.GetComponent<UILineFlowLayout>().childrens.Count == 0)
        {
            if (prefab == null)
            {
                prefab = Resources.Load(path, typeof(GameObject)) as GameObject;
            }

            if (Client.AngelMgr == null)
                return;

            // Cells get row numbers starting at GetUpFusionNum(Quality); for example, with a start
            // of 4 and 3 kinds, the rows are 4, 5 and 6.
            for (int i = 0; i < Client.AngelMgr.GetFusionKindNum(Quality); i++)
            {
                GameObject chlidObj = NGUITools.AddChild(this.gameObject, prefab);

                UIDragObject[] dragObj = chlidObj.GetComponents<UIDragObject>();
                // When the prefab carries two drag components, the first is pointed at the owner's
                // list so drags move that list, and the second is removed.
                if (dragObj != null && dragObj.Length == 2)
                {
                    dragObj[0].target = Onwer.FusionListObj.transform;
                    DestroyImmediate(dragObj[1]);
                }
                this.gameObject.transform.GetComponent<UILineFlowLayout>().AddChild(chlidObj, false);
                UILineFlowLayoutChild item = this.gameObject.transform.GetComponent<UILineFlowLayout>().childrens[i];
                if (item != null)
                {
                    item.offset = -68;
                }
                AngelFusionPowerCell script = chlidObj.GetComponent<AngelFusionPowerCell>();
                if (script != null)
                {
                    script.Onwer = Onwer;
                    // isMove stays true, so expanding a group does not change the recipe shown in
                    // the owner's view.
                    Init(script, i + Client.AngelMgr.GetUpFusionNum(Quality));
                    Onwer.FusionCellLists.Add(script);
                    fusionCellLists.Add(script);
                }
            }


            this.gameObject.transform.GetComponent<UILineFlowLayout>().RefreshNow(true);
        }
        else
        {
            ClearCell();
        }
        // The parent layout is refreshed so the other group buttons shift to fit the added or
        // removed cells.
        this.gameObject.transform.parent.GetComponent<UILineFlowLayout>().RefreshNow(true);
    }

    public void ClearCell()
    {
        if (this.gameObject.transform.GetComponent<UILineFlowLayout>().childrens.Count > 0)
        {
            this.gameObject.transform.GetComponent<UILineFlowLayout>().RemoveAll();
        }

        if (fusionCellLists != null)
        {
            int count = fusionCellLists.Count;
            // The loop looks only at index 0, because each match removes the front entry from the
            // list.
            for (int i = 0; i < count; i++)
            {
                if (fusionCellLists[0].Quality == Quality)
                {
                    Onwer.FusionCellLists.Remove(fusionCellLists[0]);
                    DestroyImmediate(fusionCellLists[0].gameObject);
                    fusionCellLists.Remove(fusionCellLists[0]);
                }
            }
        }
    }

    public void SetRedTips(int quality)
    {
        bool result = false;
        // The mark is hidden first and then shown if any recipe of this quality reports red tips;
        // a later false result does not hide it again.
        if (RedObj != null)
        {
            RedObj.SetActive(result);

            if (Client.AngelMgr.GetFusionKindID(quality) == null)
                return;

            for (int i = 0; i < Client.AngelMgr.GetFusionKindID(quality).Count; i++)
            {
                result = Onwer.ViewRedTips(Client.AngelMgr.GetFusionKindID(quality)[i]);
                if (result)
                {
                    RedObj.SetActive(result);
                }
            }
        }
    }

    void OnDestroy()
    {
        if (fusionCellLists != null)
            fusionCellLists.Clear();
    }
}
