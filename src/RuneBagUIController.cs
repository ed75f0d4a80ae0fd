/*
 * While enabled, listens to the client's item events and calls SetCount whenever a change touches
 * bag UIBagEnum. It also calls SetCount once on enable and on every gem bag size change.
 */
using UnityEngine;

public class RuneBagUIController : MonoBehaviour
{
	/// <summary>
	/// Bag number that InventoryFormula.GetBag returns for this bag; RuneBagPageController filters
	/// slots with it too.
	/// </summary>
	public static readonly int UIBagEnum = 3;
	
	void OnEnable()
	{
		OnItemLoaded();
		Singleton<Client>.Instance.ItemSet += OnItemSet;
		Singleton<Client>.Instance.ItemCreated += OnItemCreated;
		Singleton<Client>.Instance.ItemDeleted += OnItemDeleted;
		Singleton<Client>.Instance.GemBagSizeChanged += OnGemBagSizeChanged;
	}

	void SetCount(CItem item)
	{
		int bag = InventoryFormula.GetBag(item.m_nSlot);
		if(bag == UIBagEnum)
		{
			SetCount();
		}
	}
	
	void OnItemCreated(CItem item)
	{
		SetCount(item);
	}

	void OnItemDeleted(CItem item, int slot)
	{
		int bag = InventoryFormula.GetBag(slot);
		if(bag == UIBagEnum)
		{
			SetCount();
		}
	}
	
	
	/// <summary>
	/// Either end of a move counts, so items moving into or out of the bag both trigger SetCount.
	/// </summary>
	void OnItemSet( CItem item, int src_slot )
	{
		int srcbag = InventoryFormula.GetBag(src_slot);
		int dstbag = InventoryFormula.GetBag(item.m_nSlot);
		if(srcbag == UIBagEnum || dstbag == UIBagEnum)
			SetCount();
	}

	void OnItemLoaded()
	{
		SetCount();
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
	}
}
