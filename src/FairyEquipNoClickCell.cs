/*
 * Item cell with an empty click handler, so clicking it does nothing.
 */
using UnityEngine;

public class FairyEquipNoClickCell : ItemCellData
{
    private void OnClick()
    {
    }
}
