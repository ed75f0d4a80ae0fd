/*
 * Binds the rune bag to RuneBagRowCell rows and their prefab.
 */
using System;

public class  RuneBag : BaseBag
{
    protected  override System.Type  GetRowCellComponentType()
    {
        return  typeof( RuneBagRowCell );
    }

    protected override string GetRowCellPrefabPath()
    {
        return UIPrefabDummy.GetNewUIPrefabPath("Rune/RuneBagRowCell");
    }
}
