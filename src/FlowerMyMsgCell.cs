/*
 * Table cell showing one flower gift record with an action button. The table view supplies the
 * record through SetCellData before Start builds the text. The cell then listens for per-gift
 * updates from the client and rebuilds itself when an update's id matches its record. For sent or
 * already collected gifts, the button asks the server whether the other role is online; for a
 * received gift, it requests collection.
 */
using UnityEngine;
using net_protocol;

public class FlowerMyMsgCell : BaseTableViewCell
{
    public UILabel Lbl_Msg;
    public UILabel Lbl_Time;
    public UIImageButton PresentBtn;
    public UILabel BtnLabel;

    private S2CGrantFlowerItem mCellData;
    public S2CGrantFlowerItem CellData { get { return mCellData; } }

    public override void SetCellData(object cellData)
    {
        mCellData = cellData as S2CGrantFlowerItem;
    }

    void OnEnable()
    {
        Singleton<Client>.Instance.FlowerGet += OnFlowerGet;
    }

    void OnDisable()
    {
        Singleton<Client>.Instance.FlowerGet -= OnFlowerGet;
    }

    void Start()
    {
        InitItem();
    }

    void InitItem()
    {
        string sss = string.Empty;
        // Sent and received gifts use different message templates; for a received gift, the button
        // text also depends on whether it was collected.
        if (mCellData.grant)
        {
            sss = string.Format(CDataMgr.GetText(7313), mCellData.role_friend_name_, mCellData.flower_count, mCellData.exp);
            BtnLabel.text = CDataMgr.GetText(7332);
        }
        else
        {
            sss = string.Format(CDataMgr.GetText(7314), mCellData.role_friend_name_, mCellData.flower_count, mCellData.exp);
            if (mCellData.is_got)
            {
                BtnLabel.text = CDataMgr.GetText(7331);
            }
            else
            {
                BtnLabel.text = CDataMgr.GetText(7390);
            }
        }
        Lbl_Msg.text = sss;

        SetTime();
    }

    void SetTime()
    {
        string str = string.Empty;
        // log_time is in seconds: below 3600 shows a fixed text, below 86400 shows whole hours,
        // and anything longer shows whole days; e.g. 90000 gives 25 hours, shown as 1 day.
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

    void OnPressentBtn()
    {
        // Stores the other role's id and name on the client, where FlowerPresentController reads
        // them to address and describe the gift.
        Singleton<Client>.Instance.CurFlowerPresentRole = mCellData.role_friend_id;
        Singleton<Client>.Instance.CurFlowerPresentName = mCellData.role_friend_name_;

        PBLong data = new PBLong();
        if (mCellData.grant || mCellData.is_got)
        {
            data.long_value = mCellData.role_friend_id;
            Client.NetWork.SendNetMessage<PBLong>(NetOpcodes_C2SEnum.C2S_FLOWER_GRANT_CHECK_ONLINE, data);
        }
        else
        {
            data.long_value = mCellData.id;
            Client.NetWork.SendNetMessage<PBLong>(NetOpcodes_C2SEnum.C2S_FLOWER_GET, data);
        }
    }

    private void OnFlowerGet(S2CGrantFlowerItem msg)
    {
        if (msg.id == mCellData.id)
        {
            mCellData = msg;
            InitItem();
        }
    }
}
