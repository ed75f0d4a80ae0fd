/*
 * Binds an award card to a cell: it stores the group and item id, draws the item's icon at 87 by
 * 87 with a blank count, and applies the exchanged tint.
 */
using UnityEngine;

public class TarotAward : Tarot
{
    public void SetItemData(GameObject go, bool bchanged, int group, int itemId)
    {
        CellGo = go;

        bExchange = bchanged;
        Group = group;
        ItemId = itemId;

        CItem item = new CItem();
        item.Init(ItemId, 0);

        TaLuoCellController cell = CellGo.GetComponent<TaLuoCellController>();
        if (cell != null)
        {
            cell.ItemLogo.material = TextureMgr.Instance.GetMaterial(item.GetIcon(), cell.ItemLogo);
            cell.ItemLogo.MakePixelPerfect();
            cell.ItemLogo.transform.localScale = new Vector3(87f, 87f, 1f);
            cell.Lbl_Count.text = string.Empty;
            cell.CurItemId = ItemId;
        }

        // SetActive checks for the controller itself, so the flag is stored even on an object
        // without one.
        SetActive(bExchange);
    }
}
