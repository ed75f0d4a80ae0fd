/*
 * Fairy-equipment bag view that, on destroy, sends a rearrange for inventory container 9 when the
 * inventory reports one is needed.
 */
using UnityEngine;
using System;

public class FairyBag : BaseBag
{
	protected override System.Type GetRowCellComponentType() {
		return typeof(FairyBagRowCell);
	}

    void OnDestroy()
    {
        OnRefreshBtn();
    }

	void OnRefreshBtn()
	{
		if(Client.Inventory.NeedRearrange(9))
		{
			CClientSendMessage.SendInventoryRearrange(9);
		}
	}
}
