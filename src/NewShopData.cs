using System.Collections.Generic;
using net_protocol;

/// <summary>
/// The hero-balance shop (shop type 100): the items and prices come from the server, the level
/// limits and the price icon from the Shop table's row of that type. Every job may buy.
/// </summary>
public class NewShopData
{
    public List<S2CHeroBalanceShopItem> serverData;
    public int ShopType = 100;
    public int VipLv = 0;
    public int RoleLv = 0;
    public int Occupation = -1;
    public string Icon = string.Empty;

    public NewShopData(List<S2CHeroBalanceShopItem> items)
    {
        serverData = items;

        WDBSheetLine line = null;
        if (CDataMgr.Shop != null)
        {
            line = CDataMgr.GetRightMatchLine(CDataMgr.Shop, WDB_ShopField.ShopType, ShopType);
        }
        if (line != null)
        {
            VipLv = line.GetData<int>(WDB_ShopField.VipLv);
            RoleLv = line.GetData<int>(WDB_ShopField.RoleLv);
            Icon = line.GetData<string>(WDB_ShopField.Icon);
        }
    }
}
