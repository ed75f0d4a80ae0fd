/*
 * Read-only table cell for one flower gift record, showing a message that depends on whether the
 * gift was sent or received, plus an elapsed-time label. The record arrives through SetCellData
 * and is rendered once in Start, so later changes to the record are not shown.
 */
using UnityEngine;
using net_protocol;


public class FlowerPmsgCell : BaseTableViewCell
{
    public UILabel Lbl_Msg;
    public UILabel Lbl_Time;

    private S2CGrantFlowerItem mCellData;
    public S2CGrantFlowerItem CellData { get { return mCellData; } }

    public override void SetCellData(object cellData)
    {
        mCellData = cellData as S2CGrantFlowerItem;
    }

    void Start()
    {
        SetMsgLabel();
        SetTimeLabel();
    }

    void SetMsgLabel()
    {
        string sss = string.Empty;
        if (mCellData.grant)
        {
            sss = string.Format(CDataMgr.GetText(7313), mCellData.role_friend_name_, mCellData.flower_count, mCellData.exp);
        }
        else
        {
            sss = string.Format(CDataMgr.GetText(7314), mCellData.role_friend_name_, mCellData.flower_count,mCellData.exp);
        }
        Lbl_Msg.text = sss;
    }

    void SetTimeLabel()
    {
        string str = string.Empty;
        // Uses the same seconds-to-text rule as FlowerMyMsgCell: a fixed text under one hour,
        // whole hours under a day, whole days after that.
        int hour = mCellData.log_time / 3600;
        int day = hour / 24;
        if (hour <= 0)
        {
            str = CDataMgr.GetText(7315);
        }
        else if (day <= 0)
        {
            str = string.Format(CDataMgr.GetText(7316), hour);
        }
        else
        {
            str = string.Format(CDataMgr.GetText(7317), day);
        }
        Lbl_Time.text = str;
    }
}
