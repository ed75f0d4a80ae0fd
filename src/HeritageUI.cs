/*
 * Shows the rune held in the current heritage slot. While enabled it listens to Client.RuneUpdate
 * and rebuilds on each event. It reads the slot by CurHerirageItemID and CurHeritageSlot and wraps
 * it in a temporary CItem that holds only that slot. That item fills LeftCell, the name label and
 * its quality colour, and one label is turned on per locked attribute. Update drives
 * Singleton<Client>.Instance.Update every frame, and OnClose hides this UI and shows
 * m_ConstellationUI.
 */
using System.Collections.Generic;
using UnityEngine;
using net_protocol;

public class HeritageUI : MonoBehaviour 
{
	public RuneLayInItemCell LeftCell;
	public GameObject[] ComposeLblObj; //针对左侧星文，都有的属性
	public UILabel lblItemName; // 物品的名字
	public GameObject m_ConstellationUI;

	void OnEnable() 
	{
		// Subscribing here and unsubscribing in OnDisable keeps exactly one handler per enable.
		// Refresh runs at once so the view is current before the first event.
		Singleton< Client >.Instance.RuneUpdate += OnRuneUpdate;
		Refresh();
	}
	
	void OnClose() 
	{
		GameObjectOperator.SetGameObjectUnActive( gameObject );
		GameObjectOperator.SetGameObjectActive( m_ConstellationUI );
	}
	
	void OnDisable() 
	{
		Singleton< Client >.Instance.RuneUpdate -= OnRuneUpdate;
	}

	void OnRuneUpdate(int flag)
	{
		Refresh();
	}

    void Update()
    {
        Singleton<Client>.Instance.Update();
    }

    void Refresh()
    {
        PBRuneSlot slot = null;
        
        slot = Client.RuneMgr.GetSlotInfo(Client.RuneMgr.CurHerirageItemID, Client.RuneMgr.CurHeritageSlot);
		RefreshItemCell(slot);
    }

	void SetSelectInfo(CItem item)
	{
		// Every attribute label is hidden first, so labels from a previous refresh do not stay
		// visible.
		for(int j = 0;j < ComposeLblObj.Length;j++){
			ComposeLblObj[j].SetActive(false);
		}

		if(item != null)
		{

			for (int i = 0; i < item.Rune_slots.Count; i++)
			{
				if(item.Rune_slots[i].slot == Client.RuneMgr.CurHeritageSlot)
				{
					for (int j = 0; j < item.Rune_slots[i].rune_attrs.Count; j++)
					{
                        if (item.Rune_slots[i].rune_attrs[j].locked != 0)
                        {
                            int effect = item.Rune_slots[i].rune_attrs[j].effect;
                            int value = item.Rune_slots[i].rune_attrs[j].value;
                            int attrId = item.Rune_slots[i].rune_attrs[j].attrId;
                            string attrText = string.Format("{0} +{1:d}", CDataMgr.GetPublicEffectString(effect), value);
                            // attrId indexes ComposeLblObj directly, so each attrId must be below
                            // its Length. The text reads as the effect string followed by the
                            // value, such as "<effect> +25".
                            ComposeLblObj[attrId].SetActive(true);
                            UILabel lbl = ComposeLblObj[attrId].GetComponentInChildren<UILabel>();
                            lbl.text = attrText;
                        }
					}
					// Only the first slot whose number matches CurHeritageSlot is used.
					break;
				}
			}
		}
	}

    /// <summary>
    /// 刷新星文格子和星文星级，名称，等级等基础信息
    /// </summary>
	void RefreshItemCell(PBRuneSlot Slot)
	{
		CItem item = new CItem();

		// When the slot is null (checked before Init) or Init fails, the method returns and the
		// previous display stays.
		if (Slot == null || !item.Init(Slot.rune_id, 0, 0 , string.Empty))	return;

		// The item's slot list is replaced by this one slot, so SetSelectInfo finds it under
		// CurHeritageSlot.
		item.Rune_slots = new List<PBRuneSlot>();
		item.Rune_slots.Add(Slot);
		item.MutableRune.RuneType = 1;
		LeftCell.SetItemData(item);
		LeftCell.SetStar(Client.RuneMgr.CurSelectCons,Slot.slot);

		//name
		lblItemName.text = item.GetName();
		lblItemName.color = item.GetQuatityColor();

		SetSelectInfo(item);

	}
}
