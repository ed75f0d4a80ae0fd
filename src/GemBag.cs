/*
 * Gem bag whose rows use GemBagRowCell; disabling it clears the gem manager's IsFromBag flag.
 */
using System;
using UnityEngine;


public class GemBag : BaseBag
{
	
	
	
	protected override Type GetRowCellComponentType()
	{
		return typeof(GemBagRowCell);
	}
    void OnDisable()
    {
        Client.GemStoneMgr.IsFromBag = false;
    }
}
