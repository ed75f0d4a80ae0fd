/*
 * Builds the chip exchange list from the GodExChange table and keeps the chip count label in step
 * with the role's godpower pieces. Start fills the grid once, adding one item per table row, and
 * each item is registered in mItemList and on the itemBtn event. While the component is enabled,
 * GodPowerChanged drives ChangeGodPower, which updates the label and passes the new count to every
 * registered item. A shared callback keeps the selection exclusive.
 */
using UnityEngine;
using System.Collections.Generic;

public class AngelChipControl : MonoBehaviour {

    public GameObject ChipItemPrefab;
    public GameObject Grid;
    public UILabel Count;
    
    private List<AngelChipCashItem> mItemList = new List<AngelChipCashItem>();

    void Start()
    {
        initGodExChange();
        Grid.GetComponent<UIGrid>().repositionNow = true;
    }

    void OnEnable()
    {
        // OnDisable unsubscribes with a new delegate for the same method, and that still removes
        // this handler because delegates compare by target and method.
        Client.Instance.GodPowerChanged += new Client.OnGodPowerChanged(ChangeGodPower);
    }

    void OnDisable()
    {
        Client.Instance.GodPowerChanged -= new Client.OnGodPowerChanged(ChangeGodPower);
        mItemList.Clear();
    }

    /// <summary>
    /// 初始化代码
    /// </summary>
    private void initGodExChange()
    {
        if (CDataMgr.GodExChange == null)
        {
            return;
        }

        mItemList.Clear();

        int recordCount = CDataMgr.GodExChange.GetRecordCount();

        // The label is set before any rows are read. Since this runs only from Start, itemBtn is
        // still empty here, so only the label changes.
        ChangeGodPower();

        for (int j = 0; j < recordCount; j++)
        {
            int id = CDataMgr.GodExChange.GetDataByNumber<int>(j, 0);
            
			int cost = CDataMgr.GodExChange.GetDataByNumber<int>(j, 4);

            int quality =  CDataMgr.GodExChange.GetDataByNumber<int>(j, 2);

			string name = CDataMgr.GodExChange.GetDataByNumber<string>(j, 1);

            string explain = CDataMgr.GodExChange.GetDataByNumber<string>(j, 3);

			addItem(j, quality, id,cost, name, explain);
        }
    }

    GameObject addItem(int index,int color,int id ,int cost, string name,string explain)
    {
        GameObject item = NGUITools.AddChild(Grid, ChipItemPrefab);
		item.GetComponent<UIDragObject>().target = Grid.transform;
		item.GetComponent<UIDragObject>().restrictWithinPanel = true;

		AngelChipCashItem chipitem = item.GetComponent<AngelChipCashItem>();

        // The callback shows the choice marker only on the item whose Index equals pos. For
        // example, pos 2 lights row 2 and hides the marker on every other row.
        chipitem.Init(index,color,id,cost,name,explain, (int pos)=>
            {
                for (int i = 0; i < mItemList.Count; i++)
                {
                    if (mItemList[i].Index == pos)
                    {
                        mItemList[i].ChooseSp.gameObject.SetActive(true);
                    }
                    else
                    {
                        mItemList[i].ChooseSp.gameObject.SetActive(false);
                    }
                }
            }
            );

        chipitem.CashEnable(Client.ClientRole.godpower_piece);

        itemBtn += chipitem.CashEnable;

        mItemList.Add(chipitem);

		return item;
    }

    private delegate void ChangeItemBtn(int count);

    private event ChangeItemBtn itemBtn;

    #region ChipCount
    void ChangeGodPower() 
    {
        Count.text = Client.ClientRole.godpower_piece.ToString();

        if (itemBtn != null)
        {
            itemBtn(Client.ClientRole.godpower_piece);
        }
    }
    #endregion

    void OnUp()
    { 
    }

    void OnDown() 
    { 
    }

    void OnClose()
    {
        Destroy(gameObject);
    }
}
