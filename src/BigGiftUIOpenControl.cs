/*
 * Opens the big gift icon and UI when the client reports one. On a VIP level update it requests
 * the gift package once, if the first-show flag is still set and the role level meets the
 * configured threshold. Both event subscriptions exist only while the component is enabled.
 */
using UnityEngine;

public class BigGiftUIOpenControl : MonoBehaviour
{
    public GameObject BigGiftIcon;

    void OnEnable()
    {
        Client.Instance.BigGiftIconShow += OnReceiveBigGift;
        Client.Instance.VIPLevelUpdate += OnReceiveVipInfo;
    }

    void OnDisable()
    {
        Client.Instance.BigGiftIconShow -= OnReceiveBigGift;
        Client.Instance.VIPLevelUpdate -= OnReceiveVipInfo;
    }

    void OnReceiveVipInfo(long lv)
    {
        RequestBigGift();
    }

    void RequestBigGift()
    {
        //if not request first, wait for the condition
        if (Client.Instance.IsFirstShowBigGiftInfo && Client.ClientRole.level >= CDataMgr.GameConfig.GetData<int>(127, WDB_GameConfig.Param))
        {
            //Request once when the level reaches the configured value
            CClientSendMessage.SendGetNewGiftPkg();
            // Cleared right after sending, so later VIP updates never request again.
            Client.Instance.IsFirstShowBigGiftInfo = false;
        }
    }

    void OnReceiveBigGift()
    {
        //开启按钮
        Client.AwardBtnsVisiableStatus[2] = true;
        //开启图标
        BigGiftIcon.SetActive(true);
        //自动打开界面
        Client.DoUINodeShow("BigGiftUI", true);
    }
}
