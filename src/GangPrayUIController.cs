/*
 * Drives the gang prayer screen: on enable it subscribes to prayer-list and pray-success events,
 * requests the prayer list, wires the pray button and sets the light animation from today's pray
 * count. SetPrayInfos stores the server list in the gang manager and shows up to seven entries
 * with the player's contribution and gang level. Do_OnPray adds a new prayer locally and, when it
 * is the player's own, adds config value 57 to contribution and gang exp. OnDisable removes both
 * handlers and releases the background material.
 */
using net_protocol;
using UnityEngine;

public class GangPrayUIController : MonoBehaviour
{
    public GameObject BtnPray;
    public UILabel GangLevel;

    public UILabel Mycon;

    public UILabel lblMyPrayInfo;
    public GangPrayInfoController[] lblPrayInfos;
    public GameObject LightAniUI;
    public UITexture Back_Tex;
    public BackgroundGenerator m_Generator;
    /// <summary>
    /// True once today's DAY_PRAY_COUNT is 1 or more; recomputed on enable and before each send.
    /// </summary>
    private bool mPrayed = false;

    void OnEnable()
    {
        m_Generator.SetTitle(8214);
        Singleton<Client>.Instance.RefreshPrayList += SetPrayInfos;
        Singleton<Client>.Instance.GangPraySuccess += Do_OnPray;
        // Rows are hidden before the list request so entries from a previous visit do not stay
        // visible.
        ClearAllinfos();
        CClientSendMessage.SendGangPrayList(GangSenceController.mSelf.GangMgr);
        Button.SetDelegateToButton(BtnPray, () => { SendGangPray(); });

        Helper.SetGameObjVisible(lblMyPrayInfo.gameObject, true);
        // Text filled with config params 56 and 57; the same text is reused as the tip after the
        // player's own prayer.
        lblMyPrayInfo.text = string.Format(CDataMgr.GetText(30056),
            CDataMgr.GameConfig.GetData<int>(56, WDB_GameConfig.Param),
            CDataMgr.GameConfig.GetData<int>(57, WDB_GameConfig.Param));

        mPrayed = Client.QueryDayCountByType(DayCountEnum.DAY_PRAY_COUNT) >= 1;
        if (mPrayed)
        {
            // Already prayed: the light starts at scale 300 with its tween's finish callback
            // cleared, while ResetLight starts it from zero for a new prayer.
            LightAniUI.transform.localScale = new Vector3(300, 300, 0);
            LightAniUI.GetComponent<TweenScale>().callWhenFinished = string.Empty;
            LightAniUI.GetComponent<TweenScale>().enabled = true;
        }
        else
        {
            LightAniUI.SetActive(false);
        }
        Back_Tex.material = Singleton<TextureMgr>.Instance.GetOtherMaterial("gangpray/qishituan_qifu2.png", Back_Tex,
    TextureMgr.TextureResizeType.NotResize);

    }

    void OnDisable()
    {
        Singleton<Client>.Instance.RefreshPrayList -= SetPrayInfos;
        Singleton<Client>.Instance.GangPraySuccess -= Do_OnPray;
        Back_Tex.ReleaseSyncLoadMaterial();
    }

    void SetPrayInfos(S2CGangPrayList data)
    {
        GangSenceController.mSelf.GangMgr.SetPrayList(data);
        if (GangSenceController.mSelf.GangMgr.Me == null ||
            GangSenceController.mSelf.GangMgr.PrayList == null ||
            GangSenceController.mSelf.GangMgr.CurGang == null)
            return;
        ClearAllinfos();
        // At most seven rows are filled, so lblPrayInfos needs at least seven entries or as many
        // as the list holds.
        if (GangSenceController.mSelf.GangMgr.HaveInitCurGangPrayList)
        {
            int i = 0;
            foreach (var mData in GangSenceController.mSelf.GangMgr.PrayList.data)
            {
                Helper.SetGameObjVisible(lblPrayInfos[i].gameObject.transform.parent.gameObject, true);
                lblPrayInfos[i].SetData(mData.role_name, mData.addTime);
                i++;
                if (i == 7)
                    break;
            }
        }
        Mycon.text = GangSenceController.mSelf.GangMgr.Me.gang_contribution.ToString();
        GangLevel.text = GangSenceController.mSelf.GangMgr.CurGang.gang_level.ToString();
    }

    private void ClearAllinfos()
    {
        foreach (var info in lblPrayInfos)
        {
            if (info != null)
            {
                Helper.SetGameObjVisible(info.gameObject.transform.parent.gameObject, false);
            }
        }
    }

    void Do_OnPray(S2CPrayData data)
    {
        GangSenceController.mSelf.GangMgr.AddPraytoList(data);
        Client.DoRefreshPrayList(null);
        if (GangSenceController.mSelf.GangMgr.IsMySelf(data.role_id) &&
            GangSenceController.mSelf.GangMgr.Me != null)
        {
            // Contribution, its aggregate and gang exp all grow locally by config value 57, the
            // same amount shown in the pray info text.
            GangSenceController.mSelf.GangMgr.Me.gang_contribution +=
                CDataMgr.GameConfig.GetData<int>(57, WDB_GameConfig.Param);
            GangSenceController.mSelf.GangMgr.Me.gang_contribution_aggregate += CDataMgr.GameConfig.GetData<int>(57, WDB_GameConfig.Param);
            TextTip.Add("Prefab/UI/TextTip", BtnPray, lblMyPrayInfo.text, Color.green, Vector3.zero);
            Mycon.text = GangSenceController.mSelf.GangMgr.Me.gang_contribution.ToString();
            GangSenceController.mSelf.GangMgr.CurGang.gang_exp += CDataMgr.GameConfig.GetData<int>(57, WDB_GameConfig.Param);
        }


    }

    void SendGangPray()
    {
        // The count is re-read at click time, so a prayer made since enable blocks another send
        // and shows text 9044 instead.
        mPrayed = Client.QueryDayCountByType(DayCountEnum.DAY_PRAY_COUNT) >= 1;

        if (!mPrayed)
        {
            ResetLight();
            CClientSendMessage.SendGangPray();
        }
        else
        {
            Client.DoTishiCentre(0, CDataMgr.GetText(9044), 1);
            return;
        }
    }

    void ResetLight()
    {
        LightAniUI.transform.localScale = new Vector3(0, 0, 0);
        LightAniUI.GetComponent<TweenScale>().enabled = true;
        LightAniUI.SetActive(true);
    }

    void OnClose()
    {
        Client.DoEnterGangMain();
    }
}
