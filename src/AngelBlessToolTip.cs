/*
 * Fills the blessing tooltip labels from an item and hands the item's cell to the unload button.
 */
using UnityEngine;


//天使祝福tooltips
public class AngelBlessToolTip : MonoBehaviour
{
    public UILabel lbl_Name;//tips名称
    public UILabel lbl_Lvl;//装备等级
    public UILabel lbl_Exp;//装备当前经验值
    public UILabel lbl_Desc;//描述文本
    public AngelBlessUnload btn_UnLoad;

    public void SetItem(CItem item, AngelBlessItemCell ItemCell)
    {
        lbl_Name.text = item.GetName();
        // Level shows as "Lv" followed by the number, so level 3 gives Lv3.
        lbl_Lvl.text = "Lv" + item.GodGold_Mutable.Level;
        lbl_Exp.text = item.GodGold_Mutable.Exp.ToString();
        lbl_Desc.text = item.GetDesc();

        // unload_btn set
        btn_UnLoad.SetItem(ItemCell);
    }
}
