/*
 * Crystal-bag cell built on ItemCellData: it stores and reads its CItem through the base data, and
 * a click on a locked cell offers to open more crystal-bag room for coin.
 */
using UnityEngine;


public class CrystalItemCell : ItemCellData 
{
    void Start()
    {
    }
    void Update()
    {
    }

    public CItem GetItem()
    {
        return wk as CItem;
    }

    public void SetItem(CItem item)
    {
        SetItemData(item);
    }
    /// <summary>
    /// Price grows with each opening; with BagCost 10 and two prior openings, (2 + 1) * 10 = 30.
    /// </summary>
    public static int CostNumber(int nTime)
    {
        int cost = Singleton<CPlayerConfig>.Instance.GetInt("BagCost");
        return (nTime + 1) * cost;
    }

    void OnClick(object o)
    {
        if (ToolTips())
        {
            return;
        }

        if (m_bLock)
        {
            int openedCount = Singleton<Client>.Instance.QueryDataCountByEnum(DataCountEnum.OPEN_STONE_BAG);
            int cost = CostNumber(openedCount);
            MessageBox msgBox = new MessageBox();
            msgBox.Show(string.Format(CDataMgr.GetText(EClientText.E_CT_309), cost), o as GameObject, () =>
            {
                // Coin is checked before sending; without enough, a notice is shown instead.
                if (Client.ClientRole.coin >= cost)
                    CClientSendMessage.SendCrystalIncreaseBag();
                else
                    Client.DoTishiCentre(0, CDataMgr.GetText(EClientText.E_CT_5205), 2);
            }, null);
        }
    }

}
