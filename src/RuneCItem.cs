/*
 * Extends CItem with a constellation id. Init stores the id before UnInit and the base Init, so
 * the id stays set even if Init fails; quantity, dietime and data are set only on success.
 */
using net_protocol;
using UnityEngine;

public class RuneCItem : CItem
{
    public int ConstellationId = -1;

    public bool Init(int index, int quantity, int dietime, string data, int consId, ItemData itemData = null)
    {
        this.ConstellationId = consId;
        this.UnInit();
        if (this.Init(index))
        {
            this.m_nQuantity = quantity;
            this.m_nDieTime = dietime;
            this.InitData(data, itemData);
            return true;
        }
        return false;
    }
}
