/*
 * Adds the main-bag prefab as a child once and, while enabled, keeps a used and free slot count up
 * to date. Created, deleted and moved items are checked with InventoryFormula.GetBag so only
 * changes touching bag UIBagEnum recount, while bag-size changes always recount. SetCount reads
 * both counts from the inventory and passes them to the first active BagCountInfo under this
 * object.
 */
using UnityEngine;

public class BagUIController : MonoBehaviour {

    private string prefabName = "HeroCommon/MainBag";
    private GameObject bagPrefabInstance;
    /// <summary>
    /// Bag index of the main bag; the page controller and rearrange button use it to filter slots.
    /// </summary>
    public static readonly int UIBagEnum = 0;
	void OnEnable(){
        if (bagPrefabInstance == null)
        {
            // The prefab is created once per controller; later enables reuse it.
            AddBagPrefab();
        }
        OnItemLoaded();
        Singleton<Client>.Instance.ItemSet += new Client.OnItemSet(this.OnItemSet);
		Singleton<Client>.Instance.ItemCreated += new Client.OnItemCreated( this.OnItemCreated );
		Singleton<Client>.Instance.ItemDeleted += new Client.OnItemDeleted( this.OnItemDeleted );
        Singleton<Client>.Instance.BagSizeChanged += new Client.OnBagSizeChanged(this.OnBagSizeChanged);
        Singleton<Client>.Instance.MergeBook += new Client.OnMergeBook(this.OnMergeBook);
	}
    void SetCount(CItem item){
        int iBag = InventoryFormula.GetBag(item.m_nSlot);
        if(iBag == UIBagEnum)
        {
            SetCount();
        }
    }
    void OnItemCreated(CItem item){
        SetCount(item);
    }

	void OnItemDeleted(CItem item, int slot)
	{
        int iBag = InventoryFormula.GetBag(slot);
        if(iBag == UIBagEnum)
        {
            SetCount();
        }
	}
	
	void OnItemSet(CItem item, int src_slot){
	    int iSrcBag = InventoryFormula.GetBag(src_slot);
        int iDstBag = InventoryFormula.GetBag(item.m_nSlot);
        // A move into or out of the main bag changes its count, so either side triggers a recount.
        if(iDstBag == UIBagEnum || iSrcBag == UIBagEnum)
        {
            SetCount();
        }
	}
    void OnItemLoaded()
    {
        SetCount();
    }

    //加载背包的ui
    public void AddBagPrefab()
    {
        if (!string.IsNullOrEmpty(prefabName))
        {
            GameObject BagUI = NGUITools.AddChild(gameObject, Resources.Load(UIPrefabDummy.GetUIPrefabPath(prefabName)) as GameObject);
            BagUI.transform.localPosition = new Vector3(-150, 176, -4);
            bagPrefabInstance = BagUI;
        }
    }


    void OnBagSizeChanged()
    {
        SetCount();
    }
    void OnMergeBook(int newBookId)
    {
        Client.DoTishiCentreSimple(15037, 1);
    }
	void OnDisable(){
        Singleton<Client>.Instance.ItemSet -= new Client.OnItemSet(this.OnItemSet);
        Singleton<Client>.Instance.ItemCreated -= new Client.OnItemCreated(this.OnItemCreated);
        Singleton<Client>.Instance.ItemDeleted -= new Client.OnItemDeleted(this.OnItemDeleted);
        Singleton<Client>.Instance.BagSizeChanged -= new Client.OnBagSizeChanged(this.OnBagSizeChanged);
        Singleton<Client>.Instance.MergeBook -= new Client.OnMergeBook(this.OnMergeBook);
	}
    void SetCount(){
        int iUsedCount = 0;
        int iLeftCount = 0;
        Client.Inventory.GetMainBagSpace(out iUsedCount, out iLeftCount);
        BagCountInfo itemCount = gameObject.transform.GetComponentInChildren<BagCountInfo>();
        // Needs an active BagCountInfo on this object or its children, since the lookup returns
        // null otherwise.
        itemCount.SetData(iUsedCount, iLeftCount);

    }

    void OnClose(){
        // Hiding the parent disables this object first, so OnDisable removes the event handlers
        // before Destroy.
        gameObject.transform.parent.gameObject.SetActive(false);
        Destroy(gameObject);
    }
    void OpenRoleUI()
    {
        Client.DoOpenUI(null, "Role");
    }
}
