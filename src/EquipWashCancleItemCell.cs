/// <summary>
/// 洗炼界面里面取消物品的item
/// </summary>
public class EquipWashCancleItemCell : EquipBaseCancleItemCell
{

    /// <summary>
    /// 当取消的时候，需求判断下当前的界面里面是否有保存的按钮还活跃着,有的话，取消不了
    /// </summary>
    /// <param name="item"></param>
    protected override void OnCancleItem(CItemProto item)
    {
        // Does nothing if the cell or its GameObject is gone or no item is given.
        if (this == null || this.gameObject == null || item == null) return;
        // Cancelling is blocked only while the save button is active both itself and in the
        // hierarchy; the prompt then shows and nothing is sent.
        if (EquipWashFunctionUIController.Instance.SaveBtn.activeInHierarchy && EquipWashFunctionUIController.Instance.SaveBtn.activeSelf==true)
        {
            string text = CDataMgr.GetText(30023);
            Client.DoTishiCentre(0, text, 1);
            return;
        }
        Client.DoCancleWashEquip(item as CItem);        
    }
}
