/*
 * Shows one equipment-crafting recipe: the resulting item and a vertical list of material rows.
 * Row 0 is the equipment itself, with one required, and the following rows are the recipe's
 * materials. SetUIOpenData takes an OpenEquipCraftData and rebuilds the list when the recipe
 * differs from the last one; otherwise it only refreshes counts and texts. While enabled, the
 * panel listens to the Client item events and refreshes whenever a changed item is the equipment,
 * a material or the result. The craft and direct-craft buttons send the request, reset the stored
 * recipe and deactivate the panel.
 */
using System.Collections;
using UnityEngine;

public class EquipCraftUIController : MonoBehaviour
{
    public ItemCellProto result_item_icon;
    public UILabel result_item_desc;

    public Transform m_materialList;
    public GameObject m_MaterialPrefab;
    public float m_MaterialCellY;
    public float m_MaterialSpaceY;
    public float m_OriginalListY;

    /// <summary>
    /// Record id of the crafting item that was opened; it is sent with both craft requests.
    /// </summary>
    private long m_nCraftRecordId;
    /// <summary>
    /// The bag searched first for the equipment. GetOtherBag gives the fallback.
    /// </summary>
    private int m_nSearchBag=0;
    /// <summary>
    /// Id of the recipe item shown. A craft resets it to 0, so the next open rebuilds the list.
    /// </summary>
    private int m_nCraftIndex = 0;

    public GuideViewController guide;

    public AudioClip craft_success;

    public GameObject CraftBtn;
    public GameObject MakeBtn;
    /// <summary>
    /// Index 0 holds the equipment row, and index i+1 holds the row for material slot i, or null
    /// when that slot is empty. This lets a refresh index rows by slot.
    /// </summary>
    ArrayList m_MaterialCellData = new ArrayList();
    ItemOperator.EquipCraftOperator.EquipCraftDetail m_Detail = new ItemOperator.EquipCraftOperator.EquipCraftDetail();

    void ClearList()
    {
        NGUITools.RemoveChild(m_materialList);
        m_MaterialCellData.Clear();
    }

    EquipCraftMaterialCellController CreateMaterail(int order, CItemProto item, int currentCount, int maxCount)
    {
        GameObject go = (GameObject)GameObject.Instantiate(m_MaterialPrefab);
        // Assigning a parent keeps the world transform, so the local scale and position are reset
        // afterwards.
        go.transform.parent = m_materialList;
        Vector3 scale = go.transform.localScale;
        scale.Set(1, 1, 1);
        go.transform.localScale = scale;

        Vector3 pos = go.transform.localPosition;
        pos.x = 0;
        // Rows are stacked downward by cell center. For example, a cell height of 80 and spacing
        // of 10 put order 2 at -40 - 2*90 = -220.
        pos.y = -m_MaterialCellY/2-order*(m_MaterialSpaceY + m_MaterialCellY);
        pos.z =0;

        go.transform.localPosition = pos;

        EquipCraftMaterialCellController controller = go.GetComponent<EquipCraftMaterialCellController>();
        // The guide view is looked up by the MainUIPanel object name for each row created.
        guide = GameObject.Find("MainUIPanel").GetComponent<GuideViewController>();
        controller.OnSetData(guide, m_materialList, item, currentCount, maxCount);
        return controller;
    }

    void AddMaterailList()
    {
        ClearList();

        // Moves the list back to its starting Y before refilling it.
        Vector3 pos=m_materialList.localPosition;
        pos.y = m_OriginalListY;
        m_materialList.localPosition = pos;
        // order counts only the rows actually created, so empty slots leave no gaps on screen.
        int order = 1;
        // The equipment row shows the owned quantity against a requirement of 1.
        m_MaterialCellData.Add(CreateMaterail(0,m_Detail.m_EquipItem,m_Detail.m_EquipItem.m_nQuantity,1));
        for (int i = 0; i < CEquipCraftTableConst.MAX_MATERIAL_COUNT; ++i)
        {
            CItemProto item=m_Detail.m_Materials[i];
            if (null != item)
            {
                EquipCraftMaterialCellController cell=CreateMaterail(order, item, m_Detail.m_nMaterialCounts[i], (int)m_Detail.m_DB.GetData(CEquipCraftTableField.MaterialCount[i]));
                m_MaterialCellData.Add(cell); 
                ++order;
            }
            else
                m_MaterialCellData.Add(null);
        }
    }

    void RefreshMakedEquip()
    {
        result_item_icon.SetImageData(m_Detail.m_MakeEquip.GetIcon());
        result_item_desc.text = (m_Detail.m_MakeEquip as CEquipItem).GetEquipCraftDataDesc();
    }

    void RefreshMaterailList()
    {
        // Reuses the rows that AddMaterailList built for the same recipe instead of recreating
        // them.
        EquipCraftMaterialCellController material=(EquipCraftMaterialCellController)(m_MaterialCellData[0]);
        material.ResetData(m_Detail.m_EquipItem,m_Detail.m_EquipItem.m_nQuantity,1);
        for (int i=0; i < CEquipCraftTableConst.MAX_MATERIAL_COUNT; ++i)
        {
            CItemProto item=m_Detail.m_Materials[i];
            if (null!=item)
            {
                ((EquipCraftMaterialCellController)(m_MaterialCellData[i+1])).ResetData(item,m_Detail.m_nMaterialCounts[i],
                    (int) m_Detail.m_DB.GetData(CEquipCraftTableField.MaterialCount[i]));
            }
        }
    }

    void SetUIOpenData(object parms)
    {
        OpenEquipCraftData searchParms = parms as OpenEquipCraftData;
        if (null != searchParms)
        {
            // Compared before m_nCraftIndex is overwritten. A different recipe rebuilds the list
            // and the same one only updates it. Parameters of any other type are ignored.
            bool diff_craftIndex = m_nCraftIndex != searchParms.craftItem.GetID();
            m_nCraftIndex = searchParms.craftItem.GetID();
            m_nSearchBag = searchParms.choose_equip_bag;
            m_nCraftRecordId = searchParms.craftItem.m_lItemID;
            if (diff_craftIndex)
                CreateUIData();
            else
                DoRefreshUIData();
        }
    }

    int GetOtherBag()
    {
        // Swaps bag 8 and bag 0; any other bag falls back to 0.
        if (m_nSearchBag == 8)
            return 0;
        if (m_nSearchBag == 0)
            return 8;
        return 0;
    }
    void DoRefreshUIData()
    {
        m_Detail.Refresh(m_nSearchBag);
        // If the first bag holds none of the equipment, the other bag is searched instead.
        if (m_Detail.m_EquipItem.m_nQuantity == 0)
        {
            m_Detail.Refresh(GetOtherBag());
        }
        // Nothing is redrawn unless the detail reports itself usable.
        if (m_Detail.Usable())
        {
            RefreshMakedEquip();
            RefreshMaterailList();
        }
    }

    bool CreateUIData()
    {
        m_Detail.Init(m_nCraftIndex,m_nSearchBag);
        if (m_Detail.m_EquipItem.m_nQuantity == 0)
        {
            m_Detail.Init(m_nCraftIndex,GetOtherBag());
        }

        // Returns false and leaves the previous list in place when the recipe is not usable.
        if (m_Detail.Usable())
        {
            RefreshMakedEquip();
            AddMaterailList();
            return true;
        }
        return false;
    }

    bool DoItemChanged(CItem item)
    {
        if (m_Detail.Usable())
        {
            int item_id = item.GetID();
            bool is_my_item = false;
            // An item is relevant if its id matches the equipment, any material slot or the result
            // item. All five item events funnel into this check.
            if (m_Detail.m_EquipItem.GetID() != item_id)
            {
                for (int i = 0; i < CEquipCraftTableConst.MAX_MATERIAL_COUNT; ++i)
                {
                    if (null != m_Detail.m_Materials[i])
                    {
                        if (m_Detail.m_Materials[i].GetID() == item_id)
                        {
                            is_my_item = true;
                        }
                    }
                }
                if (!is_my_item)
                    is_my_item = m_Detail.m_MakeEquip.GetID() == item_id;
            }
            else
            {
                is_my_item = true;
            }
            if (is_my_item)
            {
                DoRefreshUIData();
                return true;
            }
        }
        return false;
    }
    private void OnItemDataChanged(CItem item)
    {
        DoItemChanged(item);
    }
    private void OnItemQuantityChanged(CItem item, int change_quantity)
    {
        DoItemChanged(item);
    }
    private void OnItemSet(CItem item, int src_slot)
    {
        DoItemChanged(item);
    }
    private void OnItemCreated(CItem item)
    {
        DoItemChanged(item);
    }
    private void OnItemDeleted(CItem item, int slot)
    {
        DoItemChanged(item);
    }
    void OnEnable()
    {
        // OnDisable removes handlers built from the same methods. Delegate removal matches on
        // target and method, so the new instances there still detach these.
        Singleton<Client>.Instance.ItemDataChanged += new Client.OnItemDataChanged(OnItemDataChanged);
        Singleton<Client>.Instance.ItemQuantityChanged += new Client.OnItemQuantityChanged(OnItemQuantityChanged);
        Singleton<Client>.Instance.ItemSet += new Client.OnItemSet(OnItemSet);
        Singleton<Client>.Instance.ItemCreated += new Client.OnItemCreated(OnItemCreated);
        Singleton<Client>.Instance.ItemDeleted += new Client.OnItemDeleted(OnItemDeleted); 

        Vector3 craftBtnPos = CraftBtn.transform.localPosition;
        // Without the compose privilege, the direct-craft button is hidden and the craft button
        // moves to x -205. With the privilege, the craft button sits at -100.
        if (!Client.VipMgr.Vip.CanEquipCompose)
        {
            MakeBtn.gameObject.SetActive(false);
            craftBtnPos.x = -205;
        }
        else
        {
            MakeBtn.gameObject.SetActive(true);
            craftBtnPos.x= -100;
        }

        CraftBtn.transform.localPosition = craftBtnPos;
    }

    void OnDisable()
    {
        Singleton<Client>.Instance.ItemDataChanged -= new Client.OnItemDataChanged(OnItemDataChanged);
        Singleton<Client>.Instance.ItemQuantityChanged -= new Client.OnItemQuantityChanged(OnItemQuantityChanged);
        Singleton<Client>.Instance.ItemSet -= new Client.OnItemSet(OnItemSet);
        Singleton<Client>.Instance.ItemCreated -= new Client.OnItemCreated(OnItemCreated);
        Singleton<Client>.Instance.ItemDeleted -= new Client.OnItemDeleted(OnItemDeleted);
    }

    void CloseSelf()
    {
        gameObject.SetActive(false);
    }

    void DoCraftBtn()
    {
        // Container 0 needs a free slot; otherwise the craft request is not sent.
        CContainer bag = Client.Inventory.GetContainerEx(0);
        if (bag.GetFreeCount() == 0)
        {
            Client.ShowSystemText(EClientText.E_CT_2105);
        }
        else if (m_Detail.CanCraft())
        {
            DoMakeCraft();
        }
        else
        {
            Client.ShowSystemText(EClientText.E_CT_1104);
        }
    }

    void DoMakeCraft()
    {
        // The equipment's item id is read here, before the detail is cleared.
        CItem item = m_Detail.m_EquipItem as CItem;
        CClientSendMessage.SendUseItem(m_nCraftRecordId, item.m_lItemID);

        ClearList();
        m_Detail.Clear();
        // Resetting the recipe id makes the next SetUIOpenData rebuild the list, since ClearList
        // has removed the rows a refresh would reuse.
        m_nCraftIndex = 0;
        NGUITools.PlaySound(craft_success, Helper.GetMusicEffectVal());

        //close this 
        CloseSelf();
    }

    void DoMakeCraftDirect(CItem itemEquip)
    {
        CClientSendMessage.SendEquipCraftDirect(m_nCraftRecordId, itemEquip.m_lItemID);

        ClearList();
        m_Detail.Clear();
        m_nCraftIndex = 0;
        NGUITools.PlaySound(craft_success, Helper.GetMusicEffectVal());

        //close this 
        CloseSelf();    
    }

    void DoVipMakeBtn()
    {
        if (Client.VipMgr.Vip.CanEquipCompose)
        {
            WDBSheetLine t = CDataMgr.Item.GetData(m_nCraftIndex);
            // Para1 of the recipe item's row is the number shown in the confirmation text.
            int total = (int)t.GetData(CItemTableField.Para1);
            CContainer bag = Client.Inventory.GetContainerEx(0);
            if (bag.GetFreeCount() == 0)
            {
                Client.ShowSystemText(EClientText.E_CT_2105);
                return;
            }

            // The direct craft needs the equipment as a CItem to get its item id.
            CItem itemEquip = m_Detail.m_EquipItem as CItem;
            if (null == itemEquip)
            {
                Client.ShowSystemText(EClientText.E_CT_3044);
                return;
            }

            MessageBox msgBox = new MessageBox();
            // The request is sent only if the player confirms. The lambda uses the itemEquip
            // captured at this point.
            msgBox.Show(string.Format(CDataMgr.GetText(EClientText.E_CT_3045),total),gameObject, 
                () =>
            {
                DoMakeCraftDirect(itemEquip);
            },null);
            
            
        }
    }
}
