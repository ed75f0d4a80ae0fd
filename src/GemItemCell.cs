/*
 * Shows one gem bag cell. It wraps an item, adds inlay and combine buttons to the item's tooltip,
 * and when the cell is locked it charges a growing diamond price to open more gem bag space.
 */
using UnityEngine;
using System.Collections.Generic;

public class GemItemCell : ItemCellData
{
	void Start()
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
    /// The price grows linearly with the number of earlier unlocks, e.g. with BagCost 10 and nTime
    /// 2 it is (2+1)*10 = 30.
    /// </summary>
    public static int CostNumber(int nTime)
    {
       int nDiamond = Singleton<CPlayerConfig>.Instance.GetInt("BagCost");
       return (nTime + 1) * nDiamond;
    }

    void OnClick(object o)
    {
        // If CustomToolTips returns true the click stops here.
        if (CustomToolTips(DoAddCustomToolTipsBtn()))
            return;

        if (m_bLock)
        {
            int nNum = Singleton<Client>.Instance.QueryDataCountByEnum(DataCountEnum.OPEN_GEM_BAG);
           
            int nMoney = CostNumber(nNum);

            ClientOperator.CheckBlueAndRedDiamond(nMoney, 
                CDataMgr.GetText(EClientText.E_CT_309),
                delegate { CClientSendMessage.SendGemIncreaseBag(); }, true);
        }
    }

    void GemInlay(CItemProto item)
    {
        // Embeds into the gem manager's selected slot, part and inlay index, and uses the item's
        // ID after casting it to CItem.
        CClientSendMessage.SendGemEmbed(Client.GemStoneMgr.CurSelectMerSlot, Client.GemStoneMgr.CurGemSelect.part, Client.GemStoneMgr.LayinIndex, (item as CItem).m_lItemID, Client.GemStoneMgr.IsRedGemEmbed);
    }

    void DoCombineGem(CItemProto item)
    {
        if (item != null)
        {
            Client.DoPutGemCombine(item as CItem);
        }
    }

    protected override List<ToolTipButton> DoAddCustomToolTipsBtn()
    {
        List<ToolTipButton> customs = new List<ToolTipButton>();
        Debug.Log("Client.GemStoneMgr.CurSelectMerSlot: " + Client.GemStoneMgr.CurSelectMerSlot);
        AddTipsCustomBtn(ref customs, 210,GemInlay,string.Empty);
        AddTipsCustomBtn(ref customs, 211,DoCombineGem,string.Empty);
        return customs;
    }
}
