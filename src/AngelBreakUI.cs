/*
 * Lists the angel bag items that can be broken and refreshes after each break. Init loads the cell
 * prefab, builds one AngelBreakCell per candidate item under ParentObj's UILineFlowLayout and
 * keeps them in cellLists. While enabled, the panel listens to the client's BreakPower event.
 * RefreshInfo then updates the piece count and the empty-list tip, destroys the cell recorded in
 * AngelMgr.CurrentBreakPower and re-adds the remaining cells to the layout. Candidates are
 * recomputed from the bag on every GetBreakPowerItems call.
 */
using UnityEngine;
using System.Collections.Generic;

public class AngelBreakUI : MonoBehaviour {
    public UILabel Label_TipsNull;
    public UILabel Label_Count;
    public GameObject ParentObj;

    GameObject breakObj;
    List<GameObject> cellLists;

    string path = "Prefab/UI/AngelBreakCell";

    void OnEnable()
    {
        if (Label_Count != null)
        {
            Label_Count.text = Client.ClientRole.godpower_piece.ToString();
        }

        // Subscribed here and removed in OnDisable, so a hidden or destroyed panel stops receiving
        // refreshes.
        Singleton<Client>.Instance.BreakPower += RefreshInfo;
    }

    void OnDisable()
    {
        Singleton<Client>.Instance.BreakPower -= RefreshInfo;
    }

    void RefreshInfo()
    {
        if (Label_Count != null)
        {
            Label_Count.text = Client.ClientRole.godpower_piece.ToString();
        }

        SetTipsLabel();

        if (ParentObj == null)
            return;

        if (Client.AngelMgr.CurrentBreakPower == null)
            return;

        Destroy(Client.AngelMgr.CurrentBreakPower);
        // Destroy takes effect at the end of the frame, so the reference still matches its entry
        // in cellLists here.
        cellLists.Remove(Client.AngelMgr.CurrentBreakPower);
        if(cellLists.Count > 0)
        {
            cellLists[0].transform.localPosition = new Vector3(cellLists[0].transform.localPosition.z, -45, cellLists[0].transform.localPosition.z);
        }
        // The layout is cleared and refilled from cellLists so the remaining cells close the gap
        // left by the removed one.
        ParentObj.GetComponent<UILineFlowLayout>().RemoveAll();
        for(int i = 0; i < cellLists.Count; i ++)
        {
            ParentObj.GetComponent<UILineFlowLayout>().AddChild(cellLists[i], false);
        }

        ParentObj.transform.GetComponent<UILineFlowLayout>().RefreshNow(false);
    }

    public void Init()
    {
        SetObj();
        SetTipsLabel();
        if (ParentObj == null)
            return;

        if (GetBreakPowerItems() == null)
            return;
        cellLists = new List<GameObject>();

        // GetBreakPowerItems rescans the bag on each call, so this loop rebuilds the list several
        // times per item.
        for(int i = 0; i < GetBreakPowerItems().Count; i ++)
        {
            GameObject chlidObj = NGUITools.AddChild(ParentObj, breakObj);
            AngelBreakCell tempScript = chlidObj.GetComponent<AngelBreakCell>();
            if(tempScript != null)
            {
                tempScript.item = GetBreakPowerItems()[i];
                tempScript.InitInfo(GetBreakPowerItems()[i].GetID());
                SetItemInfo(tempScript.itemCell, GetBreakPowerItems()[i]);
            }

            if(chlidObj.GetComponent<UIDragObject>() != null)
            {
                chlidObj.GetComponent<UIDragObject>().target = ParentObj.transform;
            }
            ParentObj.GetComponent<UILineFlowLayout>().AddChild(chlidObj, false);
            cellLists.Add(chlidObj);
            // Child i is the cell just added when the layout started out empty; its offset is set
            // to -45.
            UILineFlowLayoutChild item = ParentObj.transform.GetComponent<UILineFlowLayout>().childrens[i];
            if (item != null)
            {
                item.offset = -45;
            }
        }
    }

    void SetTipsLabel()
    {
        if (Label_TipsNull == null)
            return;

        if (GetBreakPowerItems().Count == 0)
        {
            Label_TipsNull.gameObject.SetActive(true);
            Label_TipsNull.text = CDataMgr.GetText(47680);
        }
        else
        {
            Label_TipsNull.gameObject.SetActive(false);
        }
    }

    void SetObj()
    {
        if (breakObj == null)
        {
            breakObj = Resources.Load(path, typeof(GameObject)) as GameObject;
        }
    }

    void SetItemInfo(AngelBlessItemCell cell, CItem itemData)
    {
        if(cell == null)
        {
            return;
        }

        // The cell is locked even when no item follows.
        cell.FusionLock();

        if (itemData == null)
        {
            return;
        }

        cell.SetItem(itemData);
    }

    List<CItem> GetBreakPowerItems()
    {
        List<CItem> breakItem = new List<CItem>();

        CContainer bag = Client.Inventory.GetAngleBag();

        // Returns null when there is no bag, but an empty list when the bag has no qualifying
        // item.
        if (bag == null)
            return null;

        for (int i = 0; i <= bag.GetCapability() - 1; i++)
        {
            CItem item = bag.LookItem(i);
            // An item qualifies when GetUpLvExp returns -1 for its quality and level, award button
            // flag 14 is false, its power has a BreakID other than -1, and it is not equipped.
            if (item != null && WDB_GodLvExp.GetUpLvExp(item.GetQuality(), item.GodGold_Mutable.Level) == -1 
                && Client.AwardBtnsVisiableStatus[14] == false
                && GetPowerBreak(item.GodGold_Mutable.PowerID) != -1 && item.GodGold_Mutable.IsEqip == false)
            {
                breakItem.Add(item);
            }
        }

        return breakItem;
    }

    int GetPowerBreak(int id)
    {
        return CDataMgr.GodPower.GetData<int>(id, CGodPowerTableField.BreakID);
    }

    void OnClose()
    {
        Destroy(gameObject);
    }
}
