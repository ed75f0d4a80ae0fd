/*
 * Lets the player convert a selected gem into another gem and shows the cost and the result. A
 * client event supplies the gem and builds a GemChangeManager for its ID. RefreshUI reads the cost
 * and the target list from that manager, and any item quantity change redraws it. Deleting any
 * item drops the selection and resets the panel. One button sends a change for a single gem; the
 * other, after a VIP privilege check and a confirmation, sends the whole stack.
 */
using UnityEngine;
using System.Collections.Generic;

public class GemChangeFunctionUIController : MonoBehaviour
{
    public EquipBaseItemCell ChangeGemCell;

    public List<EquipBaseItemCell> GetItemCells;

    public UILabel MoneyCostLabel;

    /// <summary>
    /// ClearUI resets this many entries of GetItemCells, so the list needs at least three.
    /// </summary>
    public readonly int MaxChangeNum = 3;

    private CItem mGem;

    private GemChangeManager mChangeMgr;

    void OnEnable()
    {
        Singleton<Client>.Instance.PutChangeGemEve += PutGemCombine;
        Singleton<Client>.Instance.ItemQuantityChanged += OnItemQuantityChanged;
        Singleton<Client>.Instance.ItemDeleted += ItemDeleted;
    }

    void OnDisable()
    {
        Singleton<Client>.Instance.PutChangeGemEve -= PutGemCombine;
        Singleton<Client>.Instance.ItemDeleted -= ItemDeleted;
        Singleton<Client>.Instance.ItemQuantityChanged -= OnItemQuantityChanged;
    }

    void OnItemQuantityChanged(CItem item, int change_quantity)
    {
        RefreshUI();
    }

    void ItemDeleted(CItem item, int intSlot)
    {
        // Runs for any deleted item, not only the selected gem, and clears the selection either
        // way.
        mGem = null;
        mChangeMgr = null;
        ClearUI();
    }

    #region 请求处理方法

    void PutGemCombine(CItem gem)
    {
        if (gem == null)
            return;
        mGem = gem;
        mChangeMgr = new GemChangeManager(mGem.GetID());
        RefreshUI();
    }

    #endregion

    void ClearUI()
    {
        for (int i = 0; i < MaxChangeNum; i++)
        {
            GetItemCells[i].SetItem(null);
        }
        ChangeGemCell.SetItem(null);
        MoneyCostLabel.text = "1000";
    }

    void RefreshUI()
    {
        if (mGem == null )
        {
            ClearUI();
            return;
        }

        ChangeGemCell.SetItem(mGem);

        int cost = mChangeMgr.GetChangeCost();
        MoneyCostLabel.text = cost.ToString();
        // Large costs are shown scaled down; the integer division by Client.TENTHOUSAND drops any
        // remainder.
        if (cost > Client.TENTHOUSAND)
        {
            MoneyCostLabel.text = string.Format(CDataMgr.GetText(5208),cost/Client.TENTHOUSAND);
        }

        List<ItemIdAndCount> items = mChangeMgr.GetChangeToGems();
        if (items.Count > 0)
        {
            // Only the first target is shown, in the cell at index 1; OnOneKeyChangeBtn needs this
            // cell to be filled before it proceeds.
            GetItemCells[1].SetItem(new CItem(items[0].ItemId, items[0].ItemCount));
            ChangeGemCell.SetItemCountStr(mGem.m_nQuantity+"/1");
        }
        else
        {
            GetItemCells[1].SetItem(null);
        }
    }

    void OnChangeBtn()
    {
        if (mGem == null)
        {
            Client.DoTishiCentreSimple(-202010, 1);
            return;
        }

        int cost = mChangeMgr.GetChangeCost();
        // With too little money, a prompt appears and the Dymond2Money panel opens instead of
        // sending the request.
        if (Client.ClientRole.money < cost)
        {
            Client.DoTishiCentreSimple(-21007, 1);
            Client.DoOpenUI(null, "Dymond2Money");
            return;
        }
        CClientSendMessage.SendGemChange(mGem.GetID(), 1);
    }

    void OnOneKeyChangeBtn()
    {
        if (mGem == null)
        {
            Client.DoTishiCentreSimple(-202010, 1);
            return;
        }

        if (mGem.m_nQuantity <= 0)
            return;

        if (GetItemCells[1].GetItem() == null)
            return;

        Client.VipMgr.DoPrivilegeAction(WDB_VipField.AutoGemChange, () =>
        {
            string str = CDataMgr.GetText(40370);
            string str_f = string.Format(str, mGem.GetColorName(), GetItemCells[1].GetItem().GetColorName());
            MessageBox.JustShow(str_f, () =>
            {
                // Checked again because ItemDeleted can clear mGem while the dialog is open; the
                // stack quantity is read when the player confirms.
                if (mGem != null)
                {
                    CClientSendMessage.SendGemChange(mGem.GetID(), mGem.m_nQuantity);
                }
            }, null);
        });
    }
}
