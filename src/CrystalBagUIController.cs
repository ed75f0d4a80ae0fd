/*
 * Listens, while enabled, for created, deleted and moved items and crystal-bag size changes, and
 * routes those touching bag UIBagEnum to the parameterless SetCount, which is also called once on
 * enable. Each item handler checks the bag through InventoryFormula.GetBag before calling it,
 * while the size-change handler calls it every time.
 */
using UnityEngine;

public class CrystalBagUIController : MonoBehaviour {

    /// <summary>
    /// Bag index of the crystal bag, also used by CrystalBagPageController to filter slots.
    /// </summary>
    public static readonly int UIBagEnum = 6;
	void OnEnable(){
        OnItemLoaded();
        Singleton<Client>.Instance.ItemSet += new Client.OnItemSet(this.OnItemSet);
		Singleton<Client>.Instance.ItemCreated += new Client.OnItemCreated( this.OnItemCreated );
		Singleton<Client>.Instance.ItemDeleted += new Client.OnItemDeleted( this.OnItemDeleted );
	    Singleton<Client>.Instance.CrystalBagSizeChanged += new Client.OnCrystalBagSizeChanged(this.OnCrystalBagSizeChanged);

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
        // A move counts if either its source or its destination is the crystal bag.
        if(iDstBag == UIBagEnum || iSrcBag == UIBagEnum)
        {
            SetCount();
        }
	}
    void OnItemLoaded()
    {
        SetCount();
    }
    void OnCrystalBagSizeChanged()
    {
        SetCount();
    }
	void OnDisable(){
        Singleton<Client>.Instance.ItemSet -= new Client.OnItemSet(this.OnItemSet);
        Singleton<Client>.Instance.ItemCreated -= new Client.OnItemCreated(this.OnItemCreated);
		Singleton<Client>.Instance.ItemDeleted -= new Client.OnItemDeleted(this.OnItemDeleted);
	    Singleton<Client>.Instance.CrystalBagSizeChanged -= new Client.OnCrystalBagSizeChanged(this.OnCrystalBagSizeChanged);

	}
    void SetCount(){
    }
}
