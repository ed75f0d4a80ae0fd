/*
 * Drives the gem bag panel. On enable it attaches the bag prefab once and subscribes to the
 * client's item set, create and delete events and to gem bag size changes, so that changes
 * touching bag 2 refresh the gem bag space. OnDisable removes the same four handlers, which keeps
 * repeated enable/disable cycles from stacking subscriptions. On destroy it asks the server to
 * rearrange bag 2 when the inventory says it needs it.
 */
using UnityEngine;

public class GemBagUIController : MonoBehaviour
{
    private string prefabName = "NewBaseBags/BaseBag";
    private GameObject bagPrefabInstance;
    /// <summary>
    /// Slot numbers must map to this bag index through InventoryFormula.GetBag for an item event to
    /// trigger a recount.
    /// </summary>
    public static readonly int UIBagEnum = 2;

     void OnEnable()
    {
        // The prefab reference survives disable, so this check keeps re-enabling from adding a
        // second bag.
        if (bagPrefabInstance == null)
        {
            AddBagPrefab();
        }
        OnItemLoaded();
        Singleton<Client>.Instance.ItemSet += OnItemSet;
        Singleton<Client>.Instance.ItemCreated += OnItemCreated;
        Singleton<Client>.Instance.ItemDeleted += OnItemDeleted;
        Singleton<Client>.Instance.GemBagSizeChanged += OnGemBagSizeChanged;
    }

    void OnShopUI()
    {
        // The batch embed for the currently selected slot is passed as a callback to the VIP
        // privilege check for GemEmbedBatch.
        Client.VipMgr.DoPrivilegeAction(WDB_VipField.GemEmbedBatch , delegate
        {
            CClientSendMessage.SendGemEmbedBatch(Client.GemStoneMgr.CurSelectMerSlot);
        });
    }

    void SetCount(CItem item)
    {
        int bag = InventoryFormula.GetBag(item.m_nSlot);

        if (bag == UIBagEnum)
        {
            SetCount();
        }
    }

    void OnItemCreated(CItem item)
    {
        SetCount(item);
    }

    void OnItemDeleted(CItem item ,int slot)
    {
        int bag = InventoryFormula.GetBag(slot);

        if (bag == UIBagEnum)
        {
            SetCount();
        }
    }
    void OnItemSet(CItem item, int src_slot)
    {
        int bag = InventoryFormula.GetBag(src_slot);
        int bag1 = InventoryFormula.GetBag(item.m_nSlot);

        // A move counts if either the old or the new slot is in the gem bag, so moves both into
        // and out of it refresh.
        if (bag == UIBagEnum || bag1 == UIBagEnum)
        {
            SetCount();
        }
    }
    void OnItemLoaded()
    {
        SetCount();
    }

    public void AddBagPrefab()
    {
        if (!string.IsNullOrEmpty(prefabName))
        {
            GameObject iconPrefab = NGUITools.AddChild(gameObject, Resources.Load(UIPrefabDummy.GetNewUIPrefabPath(prefabName)) as GameObject);
            iconPrefab.transform.localPosition = new Vector3(-236.12f, 68.1f, -4.0f);
            iconPrefab.AddComponent<GemBag>();
            bagPrefabInstance = iconPrefab;
        }   
    }
    void OnGemBagSizeChanged()
    {
        SetCount();
    }
    void OnDisable()
    {
        Singleton<Client>.Instance.ItemSet -= OnItemSet;
        Singleton<Client>.Instance.ItemCreated -= OnItemCreated;
        Singleton<Client>.Instance.ItemDeleted -= OnItemDeleted;
        Singleton<Client>.Instance.GemBagSizeChanged -= OnGemBagSizeChanged;
    }

    void SetCount()
    {
        int curItemCount = 0;
        int maxItemCount = 0;
        // Reads current and maximum gem bag occupancy from the inventory.
        Client.Inventory.GetGemBagSpace(out curItemCount,out maxItemCount);
    }

    void OnClose()
    {
        // This destroys the parent so the whole window closes; this object goes with it and its
        // OnDestroy then runs the rearrange check.
        Destroy(gameObject.transform.parent.gameObject);
    }

    void OnDestroy()
    {
        OnRefreshBtn();
    }

    void OnRefreshBtn()
    {
        if (Client.Inventory.NeedRearrange(2))
        {
            CClientSendMessage.SendInventoryRearrange(2);
        }
    }
}
