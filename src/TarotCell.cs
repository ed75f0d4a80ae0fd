/*
 * Binds a tarot card to a cell. The long SetItemData connects the position and click callback to
 * the controller, then the short overload stores the state and draws the icon and count at once.
 * PlayAnimation stores the same state but leaves the icon swap to the controller's flip. Open
 * cards have their collider turned off so they take no further clicks.
 */
using UnityEngine;

public class TarotCell : Tarot
{
    public bool bOpen;
    public int Position;
    public int Count;

    public void SetItemData(GameObject go,int pos,bool bchanged,bool bopen,int itemId,int group,int count,TaLuoCellController.OnTaLuoCellClickHandle handle)
    {
        CellGo = go;
        Position = pos;

        TaLuoCellController cell = CellGo.GetComponent<TaLuoCellController>();
        if (cell != null)
        {
            cell.CurPosition = Position;
            cell.mClickHandle = handle;
        }

        // The same redraw serves first setup and later refreshes, which keep the existing position
        // and callback.
        SetItemData(bchanged, bopen, itemId, group, count);
    }

    public void SetItemData(bool bchanged,bool bopen,int itemId,int group,int count)
    {
        bExchange = bchanged;
        bOpen = bopen;

        ItemId = itemId;
        Group = group;
        Count = count;

        CItem item = new CItem();
        item.Init(ItemId, 0);

        // Turning the collider off for open cards stops repeat clicks; closed cards have it turned
        // back on.
        BoxCollider box = CellGo.GetComponent<BoxCollider>();
        if (box != null)
        {
            if (bOpen)
            {
                box.enabled = false;
            }
            else
            {
                box.enabled = true;
            }
        }
        TaLuoCellController cell = CellGo.GetComponent<TaLuoCellController>();
        if (cell != null)
        {
            if (item.GetIcon() == null)
            {
                Debug.Log(ItemId.ToString());
            }
            
            cell.ItemLogo.material = TextureMgr.Instance.GetMaterial(item.GetIcon(), cell.ItemLogo);
            cell.ItemLogo.MakePixelPerfect();
            cell.ItemLogo.transform.localScale = new Vector3(87f, 87f, 1f);

            // The count shows only for an open card with a positive count; a closed card or a zero
            // count leaves the label blank.
            if (bOpen && Count > 0)
            {
                cell.Lbl_Count.text = Count.ToString();
            }
            else
            {
                cell.Lbl_Count.text = string.Empty;
            }

            // Stored even when hidden, and ChangePic shows it later whenever it is positive.
            cell.CurItemCount = Count;
            cell.CurItemId = ItemId;
        }

        SetActive(bExchange);
    }

    public void PlayAnimation(bool bchanged, bool bopen, int itemId, int group, int count)
    {
        bExchange = bchanged;
        bOpen = bopen;

        ItemId = itemId;
        Group = group;
        Count = count;

        // The tint changes at once, while the icon changes only when the flip reaches its
        // narrowest point.
        SetActive(bExchange);

        BoxCollider box = CellGo.GetComponent<BoxCollider>();
        if (box != null)
        {
            if (bOpen)
            {
                box.enabled = false;
            }
            else
            {
                box.enabled = true;
            }
        }

        TaLuoCellController cell = CellGo.GetComponent<TaLuoCellController>();
        if (cell != null)
        {
            // These must be set before PlayAnimal, since ChangePic reads them at the swap.
            cell.CurItemId = ItemId;
            cell.CurItemCount = Count;
            cell.PlayAnimal();
        }
    }

}
