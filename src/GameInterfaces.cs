
/// <summary>
/// Declares contracts for owners of equip parts, table data and received messages;
/// IAngelBlessEquipPartOwner's two methods have the same signatures as two of IEquipPartOwner's.
/// </summary>
public interface IAngelBlessEquipPartOwner
{
    void SetEquipAvatar(CItem equip);
    void ClearEquipAvator(int partID);
}

public interface IEquipPartOwner
{
    ItemCellData[] GetItemCells();
    EquipDeCraftCellController[] GetCraftCells();
    void SetEquipAvatar(CItem equip);
    void ClearEquipAvator(int partID);
    void SetEquipGroupAvatar(int equipGroupId);
}

public interface ILKUITableViewDataSourceInterface
{
    LKUITableViewCell TableViewCellAtIndexPath(LKUITableView tableView, int index);
    int NumberOfRowsForTableView(LKUITableView tableView);
}

public interface ILogicHandleMessage
{
    void ClientHandleMessage(CNetRecvMsg msg);
}
