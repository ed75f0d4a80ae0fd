/*
 * Builds a "not enough" popup that lists ways to obtain an item or a function resource. Those ways
 * are parsed from a ';'-separated list of gain-way ids. SetCheckItem and SetCheckFunction both
 * clear the old cells, add one ItemGetHintCell per way to the flow layout, and fill in the icon
 * and name. Then one of two panels is shown. SetCheckItem shows the diamond purchase panel when
 * the item has a blue-diamond price, and otherwise the plain not-enough hint; SetCheckFunction
 * always shows the plain hint. The cost and callback stored by SetCheckItem are later used by
 * OnDiamondBtn, which pays through them and then destroys the popup.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class ItemGetHintController : MonoBehaviour
{
    public ItemCellImageData IconCellData;
    public UILabel NameLbl;

    public UILabel DiamondGainLbl;
    public UILabel NotEnoughHintLbl;
    public UILabel DiamondCostLbl;

    public GameObject DiamondChargeParent;
    public GameObject CommonNotEnoughParent;

    public GameObject HintCellPrefab;
    public UILineFlowLayout HintCellParent;


    /// <summary>
    /// This is the callback passed to SetCheckItem and run when the player accepts paying diamonds.
    /// It may be null.
    /// </summary>
    private MessageBox.OnOK mDiamondGainCallBack;
    /// <summary>
    /// The total price is needCount times the per-unit blue-diamond cost. Only SetCheckItem's
    /// diamond branch assigns it.
    /// </summary>
    private int          diamondCost;
    void OnEnable()
    {
        // The children list is reset along with the cells, so the layout does not keep entries for
        // destroyed transforms.
        NGUITools.RemoveChild(HintCellParent.transform);
        HintCellParent.childrens = new List<UILineFlowLayoutChild>();
    }

    public void SetCheckItem(int itemId, int needCount, MessageBox.OnOK diamondGainCallBack)
    {
        // The same reset runs here because SetCheckItem can be called while the popup is already
        // enabled.
        NGUITools.RemoveChild(HintCellParent.transform);
        HintCellParent.childrens = new List<UILineFlowLayoutChild>();
        mDiamondGainCallBack = diamondGainCallBack;

        CItem itemObj = new CItem(itemId);
        string wayStr = itemObj.GetGainStr();

        SetGetWays(GetGainWays(wayStr));

        IconCellData.SetImageData(itemObj.GetIcon());
        NameLbl.text       = itemObj.GetColorName();

        // For example, a needCount of 3 and a unit cost of 20 give 60. That value appears in both
        // labels and is stored in diamondCost.
        int blueDiamondGainCost = itemObj.GetBlueDiamondGainCost();
        if(blueDiamondGainCost >0)
        {
            GameObjectOperator.SetGameObjectActive(DiamondChargeParent);
            GameObjectOperator.SetGameObjectUnActive(CommonNotEnoughParent);

            DiamondGainLbl.text = itemObj.GetColorName() 
               	+ CDataMgr.GetText((int)WDB_Text.Key.KeyNotEnoughReachable) 
                + ColorOperation.MakeGreenColor(needCount * blueDiamondGainCost )
               	+ CDataMgr.GetText((int)WDB_Text.Key.KeyDiamondCost) 
               	+ CDataMgr.GetText((int)WDB_Text.Key.KeyWouldLikeAccessIt) + "?";
            DiamondCostLbl.text = ( needCount * blueDiamondGainCost ).ToString();

            diamondCost = needCount * blueDiamondGainCost ;
        }
        else
        {
            GameObjectOperator.SetGameObjectActive(CommonNotEnoughParent);
            GameObjectOperator.SetGameObjectUnActive(DiamondChargeParent);
            NotEnoughHintLbl.text =itemObj.GetColorName() + CDataMgr.GetText(40344);
        }
    }


    public void SetCheckFunction(int functionId, int needCount)
    {
        NGUITools.RemoveChild(HintCellParent.transform);
        HintCellParent.childrens = new List<UILineFlowLayoutChild>();

        string wayStr = (string)CDataMgr.ItemFunction.GetData(functionId, WDB_ItemFunction.Gain);

        SetGetWays(GetGainWays(wayStr));

        IconCellData.SetImageData(CDataMgr.ItemFunction.GetData(functionId, WDB_ItemFunction.GainIcon).ToString());
        string curtText = CDataMgr.ItemFunction.GetData(functionId, WDB_ItemFunction.Name).ToString();
        NameLbl.text       = curtText;

        GameObjectOperator.SetGameObjectActive(CommonNotEnoughParent);
        GameObjectOperator.SetGameObjectUnActive(DiamondChargeParent);
        NotEnoughHintLbl.text = ColorOperation.MakeYellowColor(curtText) + CDataMgr.GetText(40344);

    
    }


    /// <summary>
    /// Parses a string such as "3;12" into [3, 12]. A null, empty or "-1" string returns null,
    /// meaning no ways. Any entry that is not an integer throws FormatException, including the
    /// empty entry left by a trailing ';'.
    /// </summary>
    int[] GetGainWays(string waysStr)
    {
        if(string.IsNullOrEmpty(waysStr) || waysStr.Equals("-1"))
        {
            return null;
        }

        string[] waysStrArray = waysStr.Split(';');
        int[] waysArray = new int[waysStrArray.Length];

        for(int i = 0; i < waysStrArray.Length; i++)
        {
            waysArray[i] = Convert.ToInt32(waysStrArray[i]);
        }

        return waysArray;
    }

    /// <summary>
    /// A null wayIds adds no cells. Otherwise one cell is created per id, and the second argument
    /// numbers the cells from 1.
    /// </summary>
    void SetGetWays(int[] wayIds)
    {
        if(wayIds == null)
        {
            return;
        }

        for(int i = 0; i < wayIds.Length; i++)
        {
            GameObject getWayCell = NGUITools.AddChildNotLoseScale(HintCellParent.gameObject, HintCellPrefab);
            ItemGetHintCell getWayScript = getWayCell.GetComponent<ItemGetHintCell>();
            getWayScript.SetHIntRightLine(CDataMgr.ItemGain.GetData(wayIds[i]), i+1);

            // Each cell's drag target is the shared parent, so dragging any cell moves the whole
            // list.
            getWayScript.GetComponent<UIDragObject>().target = HintCellParent.transform;
            // The layout's children list must mirror its transform children, so each new cell is
            // registered here as well as parented.
            HintCellParent.childrens.Add(new UILineFlowLayoutChild(getWayCell.transform));
        }

        // The refresh is bumped once, after all cells have been added.
        HintCellParent.mRefreshCount += 2;

    }


    void OnChargeBtn()
    {
        Client.DoOpenVipUI();

    }

    void OnDiamondBtn()
    {
        // When the cost is 0, no purchase happens and the button only closes the popup.
        if( diamondCost > 0 )
        {
            if (Client.BlueDiamond < diamondCost)
            {
                string hintText = CDataMgr.GetText((int)WDB_Text.Key.KeyWouldLikeAccessIt);
                // When blue diamonds are short, the decision is handed to
                // ClientOperator.CheckBlueAndRedDiamond. The callback, wrapped in a null check, is
                // passed as its continuation.
                ClientOperator.CheckBlueAndRedDiamond( diamondCost, hintText, ()=>
                   { if (mDiamondGainCallBack != null) mDiamondGainCallBack(); }, false
                );
            }
            else if (mDiamondGainCallBack != null)
            {
                mDiamondGainCallBack();
            }
        }       
        // The popup is destroyed in every case, right after the callback is run or handed on.
        GameObject.Destroy(this.gameObject);
    }


    void OnClose()
    {
        // Unlike EquipMainUIController, this popup is destroyed on close rather than hidden.
        GameObject.Destroy(this.gameObject);
    }

}
