/*
 * Fills one row of the gang list from a PBGang and tracks which gang the row shows. Clicking a row
 * reports it to its GangInfoGetControler, which stores the gang id. The click then lights this
 * row's chooseItem and clears the highlight on the sibling rows. ChangedToApplied is reached by
 * the parent's BroadcastMessage and changes only the row whose gang id matches.
 */
using UnityEngine;

/// <summary>
/// 查找帮会界面数据控制器
/// </summary>
public class GangInfoController : MonoBehaviour
{
    public UILabel labelSort;
    public UILabel labelGangName;
    public UILabel labelLevel;
    public UILabel labelPeople;
    public UILabel labelPeople_value;
    public UILabel labelMaster;
    public UILabel labelBase;
    public UILabel labelApplied;
    public int index;
    public GangInfoGetControler ParentController;
    public GameObject chooseItem;
    private long mCurrGangId;
    string mTempTxt;
    private bool mIsSelected;
    private bool mIsCalledSelected;

	private void Awake()
	{
		// Cached once per row; SetData and ChangedToApplied show this text in place of combat
		// power for gangs already applied to.
		mTempTxt = CDataMgr.GetText(EClientText.E_CT_8426);
	}

    /// <summary>
    /// 数据
    /// </summary>
    /// <param name="gang"></param>
    public void SetData(net_protocol.PBGang gang, bool isApplied, bool isSelected)
    {
        mCurrGangId = gang.gang_id;
        //排名
        labelSort.text = (index + 1).ToString();
        //名称
        labelGangName.text = gang.gang_name;
        //等级
        labelLevel.text = string.Format(CDataMgr.GetText(46101), gang.gang_level);
        //人数
        labelPeople.text = "/" + gang.member_total.ToString();
        // Member counts span two labels: with member_num 12 and member_total 30, the row reads 12
        // and /30.
        labelPeople_value.text = gang.member_num.ToString();
        //帮主
        labelMaster.text = gang.leader_name;
        //已申请状态或战斗力
		labelApplied.text = isApplied ? mTempTxt : System.Convert.ToString(gang.gang_combat_power);
        //据点
        if (!string.IsNullOrEmpty(gang.territory_name))
        {
            labelBase.text = gang.territory_name;
        }
        else
        {
            // A null or empty territory_name shows -- rather than a blank cell.
            labelBase.text = "--";
        }
        mIsSelected = isSelected;
        mIsCalledSelected = false;
    }

    private void Update()
    {
        if (!mIsCalledSelected && mIsSelected)
        {
            mIsCalledSelected = true;
        }
    }
    /// <summary>
    /// 可以选择帮派改为已申请状态
    /// </summary>
    /// <param name="gId"></param>
    void ChangedToApplied(long gId)
    {
        // Every row receives the broadcast, so this id check keeps the other rows unchanged.
        if (mCurrGangId == gId)
        {
            labelApplied.text = mTempTxt;
        }
    }

    //! 点击操作
    private void OnClick()
    {
        this.ParentController.OnClickToSelected(this);
        // Only active children of the same parent are found, so hidden rows keep whatever
        // highlight they had.
        GangInfoController[] gangInfos = this.transform.parent.GetComponentsInChildren<GangInfoController>();
        foreach (var item in gangInfos)
        {
            if (item != this)
            {
                item.chooseItem.SetActive(false);
            }
            else
            {
                item.chooseItem.SetActive(true);
            }
        }
    }

    /// <summary>
    /// 当不可见时取消选中标记
    /// </summary>
    private void OnDisable()
    {
        // Cells are reused by the table view, so hiding clears the highlight before the cell can
        // show another gang.
        chooseItem.SetActive(false);
    }

    public long GangID
    {
        get { return mCurrGangId; }
    }
}
