/*
 * Bag cell whose click passes wk, cast to CItem, to the client's change-gem event when wk is set.
 */
using UnityEngine;
/// <summary>
/// 宝石替换点击一下
/// </summary>
public class GemChangeItemCell : EquipBaseItemCell
{
    protected override void OnClick()
    {
        if (wk != null)
        {
            Client.DoPutChangeGemEve(wk as CItem);
        }
    }
 
}
