/*
 * An inventory slot on top of ItemCellData. Its click on a locked slot offers to buy a bag
 * expansion, and it redraws itself when an orange-combine event names its item.
 */
using UnityEngine;

public enum EquipShowStatusType
{
    HaveMask,
    ColorFrame,
    ShowPower,
}

public class ItemCell : ItemCellData
{
    static MessageBox.OnOK m_OnOkCallback;
	void Start() 
    {
    }

	void OnEnable()
	{
        base.OnEnable();
        Singleton<Client>.Instance.OrangeCombine += PutCombineItem;
	}

	void OnDisable()
	{
        base.OnDisable();
        Singleton<Client>.Instance.OrangeCombine -= PutCombineItem;
	}

    /// <summary>
    /// Redraws only when the event's item ID matches the item held in wk.
    /// </summary>
    void PutCombineItem(CItem item)
    {

        CItem curitem = wk as CItem;
        if (curitem == null)
        {
            return;
        }
        if (item.m_lItemID == curitem.m_lItemID)
        {
            SetItem(item);
        }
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
    /// Price grows linearly with the expansion count: with BagCost 10 and nTime 2 it returns
    /// (2+1)*10 = 30.
    /// </summary>
    public static int CostNumber(int nTime)
    {
        int nCostNumber = Singleton<CPlayerConfig>.Instance.GetInt("BagCost");
        return (nTime + 1) * nCostNumber;
    }

     /// <summary>
     /// Opens the purchase prompt only if ToolTips returns false and the slot is locked. Confirming
     /// sends the increase-bag request.
     /// </summary>
     void OnClick()
    {
        if (!ToolTips() && m_bLock)
        {
            int openID = Singleton<Client>.Instance.QueryDataCountByEnum(DataCountEnum.OPEN_INVENTORY_BAG);
            int CostNum = CostNumber(openID);
            ClientOperator.CheckBlueAndRedDiamond(CostNum, CDataMgr.GetText(EClientText.E_CT_309), () =>
                {

                    CClientSendMessage.SendIncreaseBag();
                });
           
        }
    }
}
