/*
 * Crystal equipment slot cell: SetItem forwards to the base SetItemData, and GetItem returns the
 * stored value as a CItem.
 */
using UnityEngine;

public class CrystalEquipItemCell : ItemCell
{
    void Start()
    {
    }
    void Update()
    {
    }

    public CItem GetItem()
    {
        return wk as CItem;
    }

    public void SetItem(CItem item)
    {
        SetItemData(item);
    }

    void OnClick(object o)
    {
    }
}
