/*
 * A bag window that builds its rows with MainBagRowCell instead of the base row type.
 */
using UnityEngine;
using System;

public class MainBag : BaseBag
{
    protected override Type GetRowCellComponentType()
    {
        return typeof(MainBagRowCell);
    }
}
