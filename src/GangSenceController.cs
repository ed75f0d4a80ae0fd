/*
 * Keeps the client's guild state in step with server messages in a Unity scene, and switches which
 * guild panel is visible. On Start it publishes itself through the static mSelf, subscribes one
 * handler to each guild event raised by the Client singleton, and sends an enter-guild request.
 * OnDestroy removes the same handlers and clears mSelf. Each handler updates the lazily created
 * GangManager behind GangMgr, then raises a Client refresh or notice, and some send a follow-up
 * request so the server answers with the next event: a current-guild reply stores the guild and
 * asks for its members, and the member reply in turn asks for the application list.
 */
using UnityEngine;
using System.Collections.Generic;
using net_protocol;

public class GangSenceController : MonoBehaviour
{
    /// <summary>
    /// Each value's integer is used directly as an index into m_GangUIs, so the inspector array
    /// must hold the panels in exactly this order; for example GangShop is 5 and must be the sixth
    /// element.
    /// </summary>
    public enum eGangUI
    {
        GangEnter,
        GangMain,
        GangFight,
        GangContibute,
        GangPray,
        GangShop,
        GangBuilding,
    }

    public delegate void OnGangQuestDataChange();
    public event OnGangQuestDataChange GangQuestDataChange;

    /// <summary>
    /// Raises GangQuestDataChange through mSelf rather than an instance, so it needs a live
    /// controller: mSelf is null before the first Start and again after OnDestroy.
    /// </summary>
    public static void DoGangQuestDataChange()
    {
        if (mSelf.GangQuestDataChange != null)
            mSelf.GangQuestDataChange();
    }

    /// <summary>
    /// Assigned only by the first instance whose Start runs; a later instance leaves it unchanged.
    /// </summary>
    public static GangSenceController mSelf = null;
    public bool sendMenberRequest = false;

    /// <summary>
    /// Panels indexed by eGangUI values; CloseAllGangUI walks every element, so none may be left
    /// empty.
    /// </summary>
    public GameObject[] m_GangUIs;
    GangManager m_gangManager;
    /// <summary>
    /// Creates the manager on first access, even before Start, and keeps it for this component's
    /// lifetime, so all handlers share one guild state.
    /// </summary>
    public GangManager GangMgr
    {
        get
        {
            if (m_gangManager == null)
            {
                m_gangManager = new GangManager();
            }
            return m_gangManager;
        }
    }

    void Start()
    {
        if (mSelf == null)
        {
            mSelf = this;
        }
        Singleton<Client>.Instance.GangList += OnDo_NoGang;                             // 点击帮派显示界面
        Singleton<Client>.Instance.EnterGangMain += EnterGangMain;                      // 进入帮派主界面
        Singleton<Client>.Instance.GangEnterContriBute += OnDo_EnterContributeUI;       // 进入经验捐献
        Singleton<Client>.Instance.EnterPray += OnDo_EnterPrayUI;                       // 进入祭拜之门
        Singleton<Client>.Instance.EnterGangShop += OnDo_EnterGangShopUI;               // 进入武馆商店
        Singleton<Client>.Instance.EnterGangBuilding += OnDo_EnterGangBuildingUI;       // 进入建筑介绍
        Singleton<Client>.Instance.GangApplyJoin += ApplyJoinGang;                      // 请求加入帮派
        Singleton<Client>.Instance.GangMenberLogin += MenberLogin;                      // 帮派成员登录
        Singleton<Client>.Instance.GangMenberLogout += MenberLogout;                    // 帮派成员下线
        Singleton<Client>.Instance.GangContributeManager += GangContributeMgr;          // 帮派贡献管理
        Singleton<Client>.Instance.UpdateDonateList += UpdateGangDonateList;            // 更新捐献列表
        Singleton<Client>.Instance.GangDismissMenber += DismissGangMenber;              // 请出帮会
        Singleton<Client>.Instance.ChangeGangLeader += ChangeLeader;                    // 更换帮主
        Singleton<Client>.Instance.GangAppoint += GangAppoint;                          // 任命
        Singleton<Client>.Instance.ApproveGangMenber += AppointGangMenber;              // 批准加入帮会
        Singleton<Client>.Instance.ChangeGangInpro += ChangeGangInpro;                  // 修改帮派宣言
        Singleton<Client>.Instance.GangDataChange += GangDataChange;                    // 帮派数据改变
        Singleton<Client>.Instance.GangLevelUp += GangLevelUp;                          // 帮派等级提升
        Singleton<Client>.Instance.DisbandGang += DisbandGang;                          // 解散帮派
        Singleton<Client>.Instance.CreateGang += CreateGang;                            // 帮派成立
        Singleton<Client>.Instance.MemberLevelUp += MemberLevelUp;                      // 成员升级
        Singleton<Client>.Instance.MemberDataChange += MemberDataChange;                // 成员数据改变
        Singleton<Client>.Instance.GangMemberReject += GangMemberReject;                // 帮派成员拒绝
        Singleton<Client>.Instance.GangAppliedList += GangAppliedList;                  //  帮派列表
        Singleton<Client>.Instance.QuitGang += QuitGang;                                // 退出帮派
        Singleton<Client>.Instance.GangDonateList += GangDonateList;                    // 帮派捐献列表
        Singleton<Client>.Instance.GangMyContriChange += GangMyContriChange;            // 帮派我的贡献改变
        Singleton<Client>.Instance.GetCurrentGang += CurrGangGet;                       // 请求帮派 
        Singleton<Client>.Instance.GangListInit += GangListInit;                        // 帮派列表初始化
        Singleton<Client>.Instance.GangApplyList += GangApplyList;                      // 帮派消息列表
        Singleton<Client>.Instance.GangBossOpen += CallGangBossBroadcast;               // 帮派boss召集广播
        Singleton<Client>.Instance.InitGangMemberList += InitMemberList;                // 初始化帮派成员列表
        // Goes through mSelf, so the manager sent belongs to whichever instance first claimed
        // mSelf, not necessarily this one.
        CClientSendMessage.SendEnterGang(GangSenceController.mSelf.GangMgr);            // 发送进入帮派
    }

    /// <summary>
    /// Every subscription made in Start is removed here; any handler added there needs a matching
    /// removal, or the Client singleton keeps calling into the destroyed object.
    /// </summary>
    void OnDestroy()
    {
        Singleton<Client>.Instance.GangList -= OnDo_NoGang;
        Singleton<Client>.Instance.EnterGangMain -= EnterGangMain;
        Singleton<Client>.Instance.GangEnterContriBute -= OnDo_EnterContributeUI;
        Singleton<Client>.Instance.EnterPray -= OnDo_EnterPrayUI;
        Singleton<Client>.Instance.EnterGangShop -= OnDo_EnterGangShopUI;
        Singleton<Client>.Instance.EnterGangBuilding -= OnDo_EnterGangBuildingUI;
        Singleton<Client>.Instance.GangApplyJoin -= ApplyJoinGang;
        Singleton<Client>.Instance.GangMenberLogin -= MenberLogin;
        Singleton<Client>.Instance.GangMenberLogout -= MenberLogout;
        Singleton<Client>.Instance.GangContributeManager -= GangContributeMgr;
        Singleton<Client>.Instance.UpdateDonateList -= UpdateGangDonateList;
        Singleton<Client>.Instance.ChangeGangLeader -= ChangeLeader;
        Singleton<Client>.Instance.GangAppoint -= GangAppoint;
        Singleton<Client>.Instance.ApproveGangMenber -= AppointGangMenber;
        Singleton<Client>.Instance.ChangeGangInpro -= ChangeGangInpro;
        Singleton<Client>.Instance.GangDataChange -= GangDataChange;
        Singleton<Client>.Instance.GangLevelUp -= GangLevelUp;
        Singleton<Client>.Instance.DisbandGang -= DisbandGang;
        Singleton<Client>.Instance.CreateGang -= CreateGang;
        Singleton<Client>.Instance.MemberLevelUp -= MemberLevelUp;
        Singleton<Client>.Instance.MemberDataChange -= MemberDataChange;
        Singleton<Client>.Instance.GangMemberReject -= GangMemberReject;
        Singleton<Client>.Instance.GangAppliedList -= GangAppliedList;
        Singleton<Client>.Instance.QuitGang -= QuitGang;
        Singleton<Client>.Instance.GangDonateList -= GangDonateList;
        Singleton<Client>.Instance.GangMyContriChange -= GangMyContriChange;
        Singleton<Client>.Instance.GetCurrentGang -= CurrGangGet;
        Singleton<Client>.Instance.GangListInit -= GangListInit;
        Singleton<Client>.Instance.GangApplyList -= GangApplyList;
        Singleton<Client>.Instance.GangBossOpen -= CallGangBossBroadcast;
        Singleton<Client>.Instance.GangDismissMenber -= DismissGangMenber;
        Singleton<Client>.Instance.InitGangMemberList -= InitMemberList;

        // Cleared unconditionally, even when this instance was not the one stored in mSelf.
        mSelf = null;
    }

    /// <summary>
    /// Shows the call-to-boss prompt only when open is 1 and the boss UI is not already open; the
    /// cooldowns, awards and history are not used here. Confirming asks to enter the scene whose id
    /// the BuildBoss table gives for Id, and declining resets the activity boss manager.
    /// </summary>
    void CallGangBossBroadcast(int open, int Id, int fight_cd_time, int call_cd_time, List<PBAward> awards, List<PBBossHistory> bossHistory, string callRoleName)
    {
        if (!GangMgr.BossUIOpened && open == 1)
        {
            string s = string.Format(CDataMgr.GetText(30089), callRoleName, CDataMgr.BuildBoss.GetData(Id, BuildBossTable.Name));
            MessageBox box = new MessageBox();
            box.ShowTimeBtn(s, gameObject, delegate ()
            {
                CClientSendMessage.SendEnterActivityBossScene(CDataMgr.BuildBoss.GetData<int>(Id, BuildBossTable.SceneId));
            }, delegate ()
            {
                Singleton<Client>.Instance.ActivityBossMgr.Reset();
            }, 30f, UIWidget.Pivot.Center);
        }
    }

    void OnDo_NoGang()
    {
        OpenGangUI(eGangUI.GangEnter);
    }

    /// <summary>
    /// Marks the guild activity as opened before switching to the main panel.
    /// </summary>
    public void EnterGangMain()
    {
        GangMgr.IsGangActivityOpened = true;
        OpenGangUI(eGangUI.GangMain);
    }

    /// <summary>
    /// Switches panel first, then asks for the basic info to be redrawn in the newly active one.
    /// </summary>
    void OnDo_EnterContributeUI()
    {
        OpenGangUI(eGangUI.GangContibute);
        Client.DoGangRefreshBasicInfo();
    }

    void OnDo_EnterPrayUI()
    {
        OpenGangUI(eGangUI.GangPray);
    }

    /// <summary>
    /// Unlike the other handlers this does not hide the other panels, so the shop opens on top of
    /// the current one.
    /// </summary>
    void OnDo_EnterGangShopUI()
    {
        m_GangUIs[(int)eGangUI.GangShop].SetActive(true);
    }

    void OnDo_EnterGangBuildingUI()
    {
        OpenGangUI(eGangUI.GangBuilding);
    }

    /// <summary>
    /// Ids not in the loaded member list are ignored and no refresh is raised; MenberLogout follows
    /// the same rule with online set to 0.
    /// </summary>
    void MenberLogin(long val)
    {
        PBGangMember memder = GangMgr.FindMemberById(val);
        if (memder != null)
        {
            memder.online = 1;
            Client.DoGangRefreshMemberList();
        }
    }

    void MenberLogout(long val)
    {
        PBGangMember memder = GangMgr.FindMemberById(val);
        if (memder != null)
        {
            memder.online = 0;
            Client.DoGangRefreshMemberList();
        }
    }

    /// <summary>
    /// Guild experience is stored on every call, but the member list is redrawn only when
    /// SetMemberCon reports a change.
    /// </summary>
    void GangContributeMgr(int gang_exp, long role_id, int member_contribute, int member_contribute_aggregate)
    {
        GangMgr.SetCurGangContriBution(gang_exp);
        if (GangMgr.SetMemberCon(role_id, member_contribute, member_contribute_aggregate))
        {
            Client.DoGangRefreshMemberList();
        }
    }

    /// <summary>
    /// Builds a donation record from the three pushed fields, storing offset as the experience
    /// added, and appends it before the donation list is redrawn.
    /// </summary>
    void UpdateGangDonateList(long role_id, int offset, string role_name)
    {
        S2CDonateData add = new S2CDonateData();
        add.role_id = role_id;
        add.add_exp = offset;
        add.role_name = role_name;
        GangMgr.AddDonatetoList(add);

        Client.DoGangRefreshDonateList();
    }

    /// <summary>
    /// When the player is the one removed, the notice uses the first character of text 31 as the
    /// name, then local state is cleared and an enter request is sent so the server's reply decides
    /// which panel appears. For anyone else, nothing happens unless that member is in the loaded
    /// list.
    /// </summary>
    void DismissGangMenber(long val)
    {
        if (GangMgr.IsMySelf(val))
        {
            Client.DoTishiCentre(0, string.Format(CDataMgr.GetText(9017), CDataMgr.GetText(31).Substring(0, 1), 0));
            GangMgr.Clear();
            CClientSendMessage.SendEnterGang(GangMgr);
        }
        else
        {
            PBGangMember memder = GangMgr.FindMemberById(val);
            if (memder != null)
            {
                Client.DoTishiCentre(0, string.Format(CDataMgr.GetText(9017), memder.member_role_name, 0));
                GangMgr.RemoveGangMember(val);
                Client.DoGangRefreshMemberList();
            }
            
        }
    }

    /// <summary>
    /// Position 9 is the value ChangeLeader gives the new leader, so the final notice is shown to a
    /// leader after any appointment; the player's own notice chooses between two texts depending on
    /// whether the new position is 8.
    /// </summary>
    void GangAppoint(long menber_role_id, int gang_position)
    {
        GangMgr.SetMemberPosition(menber_role_id, gang_position);
        Client.DoGangRefreshMemberList();

        if (GangMgr.IsMySelf(menber_role_id))
        {
            if (gang_position == 8)
            {
                Client.DoTishiCentre(0, CDataMgr.GetText(9039));
            }
            else
            {
                Client.DoTishiCentre(0, CDataMgr.GetText(9040));
            }
            Client.DoGangMainBtnInfoRefresh();
        }
        if (GangMgr.Me != null && GangMgr.Me.gang_position == 9)
        {
            Client.DoTishiCentre(0, CDataMgr.GetText(9010));
        }
    }


    /// <summary>
    /// The application for this gang_id is dropped first. Once the guild list has loaded and the
    /// player has no guild, only a notice is shown. Otherwise the applicant is announced only if
    /// AddMessageToList accepts it; that notice takes the first seven characters of text 9009,
    /// which must be at least that long.
    /// </summary>
    void ApplyJoinGang(PBGangMember menber)
    {
        GangMgr.RemoveMemberFromApplyList(menber.gang_id);
        if (GangMgr.GangListInited && !GangMgr.HasGang)
        {
            Client.DoTishiCentre(0, CDataMgr.GetText(9009));
            return;
        }
        if (GangMgr.HasGang && GangMgr.AddMessageToList(menber))
        {
            Client.DoGangMessageList();
            Client.DoTishiCentre(0, menber.member_role_name + CDataMgr.GetText(9009).Substring(0, 7));
        }
    }

    /// <summary>
    /// Hiding everything first leaves exactly one panel of the array active.
    /// </summary>
    void OpenGangUI(eGangUI num)
    {
        CloseAllGangUI();
        m_GangUIs[(int)num].SetActive(true);

    }

    void CloseAllGangUI()
    {
        foreach (GameObject g in m_GangUIs)
        {
            g.SetActive(false);
        }
    }

    /// <summary>
    /// Updates the cached guild record only if one is loaded, then marks the new leader 9 and the
    /// former leader 0 in the member list; the handover notice needs the former leader to be found,
    /// while the basic UI refresh always runs.
    /// </summary>
    void ChangeLeader(long curr_leader_id, string curr_leader_name, long ex_leader_id)
    {
        if (GangMgr.CurGang != null)
        {
            GangMgr.CurGang.leader_id = curr_leader_id;
            GangMgr.CurGang.leader_name = curr_leader_name;
        }
        PBGangMember memder = GangMgr.FindMemberById(curr_leader_id);
        if (memder != null)
        {
            memder.gang_position = 9;
        }
        memder = GangMgr.FindMemberById(ex_leader_id);
        if (memder != null)
        {
            memder.gang_position = 0;
            Client.DoTishiCentre(0, string.Format(CDataMgr.GetText(9047), memder.member_role_name, curr_leader_name), 2);
        }
        
        Client.DoRefreshGangMainBasicUI();
    }

    /// <summary>
    /// Without a guild, the player was the one approved: after the guild list has loaded, an enter
    /// request fetches the new guild and a notice is shown.
    /// </summary>
    void AppointGangMenber(PBGangMember req)
    {
        GangMgr.RemoveMemberFromApplyList(req.gang_id);
        if (!GangMgr.HasGang)
        {
            if (GangMgr.GangListInited)
            {
                CClientSendMessage.SendEnterGang(GangMgr);
                Client.DoTishiCentre(0, CDataMgr.GetText(9038));
            }
            return;
        }
        GangMgr.AddGangMember(req);
        Client.DoGangRefreshMemberList();

        // Members at position 8 or above also drop the request from their message list and ask the
        // server for a fresh application list.
        if (GangMgr.Me != null && GangMgr.Me.gang_position >= 8)
        {
            if (GangMgr.GangMessageList == null || GangMgr.GangMessageList.member == null)
                return;
            GangMgr.GangMessageList.member.Remove(req);
            Client.DoGangMessageList();
            CClientSendMessage.SendGangApplyList(GangMgr);
        }
    }

    /// <summary>
    /// The intro is stored and redrawn for everyone; only the leader at position 9 also gets a
    /// confirmation notice.
    /// </summary>
    void ChangeGangInpro(string content)
    {
        GangMgr.SetCurGangIntro(content);
        Client.DoGangRefreshBasicInfo();
        if (GangMgr.Me != null && GangMgr.Me.gang_position == 9)
        {
            Client.DoTishiCentre(0, CDataMgr.GetText(9019));
        }
    }

    /// <summary>
    /// The notice is shown before the new level and experience are stored.
    /// </summary>
    void GangLevelUp(int gang_level, int gang_exp)
    {
        Client.DoTishiCentre(0, string.Format(CDataMgr.GetText(9032), gang_level.ToString()));
        GangMgr.SetCurGangLevel(gang_level, gang_exp);
    }

    void GangDataChange(PBGang gang)
    {

        GangMgr.InitCurrentGang(gang);
        Client.DoGangRefreshBasicInfo();
    }

    /// <summary>
    /// Local state is cleared before the enter request so the request carries the emptied manager.
    /// </summary>
    void DisbandGang()
    {
        GangMgr.Clear();
        CClientSendMessage.SendEnterGang(GangMgr);
        Client.DoTishiCentre(0, CDataMgr.GetText(9018));
    }

    /// <summary>
    /// Same chain as CurrGangGet, except that any previous guild state is cleared first.
    /// </summary>
    void CreateGang(PBGang req)
    {
        GangMgr.Clear();
        GangMgr.InitCurrentGang(req);
        Client.DoEnterGangMain();
        CClientSendMessage.SendGetGangMemberList(req.gang_id);
    }

    /// <summary>
    /// Raises the cached level by one locally instead of reading a value from the server.
    /// </summary>
    void MemberLevelUp(long val)
    {
        PBGangMember memder = GangMgr.FindMemberById(val);
        if (memder != null)
        {
            memder.member_level++;
            Client.DoGangRefreshMemberList();
        }
    }

    void MemberDataChange(PBGangMember req)
    {
        PBGangMember memder = GangMgr.FindMemberById(req.member_role_id);
        if (memder != null)
        {
            // Swaps the received object into the same slot of the list, replacing the old entry
            // rather than copying fields into it.
            GangMgr.GangMemberList.member[GangMgr.GangMemberList.member.IndexOf(memder)] = req;
            // Set again so that Me and Master are looked up afresh in the changed list.
            GangMgr.SetCurrMemberList(GangMgr.GangMemberList);
            Client.DoGangRefreshMemberList();
        }
    }

    void GangApplyList(S2CGangMemberList req)
    {
        if (GangMgr.SetMessageList(req))
        {
            Client.DoGangMessageList();
        }
    }

    /// <summary>
    /// Removes the rejected application by id and redraws the message list whether or not one was
    /// found.
    /// </summary>
    void GangMemberReject(long val)
    {
        GangMgr.RemoveMessageByID(val);
        Client.DoGangMessageList();
    }

    void GangAppliedList(S2CAppliedGangDataList req)
    {
        GangMgr.InitApplyGangList(req);
        Client.DoGangList();
    }

    /// <summary>
    /// When another member quits, removal and refresh run even if that member is missing locally;
    /// only the notice depends on finding them.
    /// </summary>
    void QuitGang(long val)
    {
        if (GangMgr.IsMySelf(val))
        {
            GangMgr.Clear();
            CClientSendMessage.SendEnterGang(GangMgr);
        }
        else
        {
            PBGangMember memder = GangMgr.FindMemberById(val);
            if (memder != null)
            {
                Client.DoTishiCentre(0, string.Format(CDataMgr.GetText(9016), memder.member_role_name, 0));
            }
            GangMgr.RemoveGangMember(val);
            Client.DoGangRefreshMemberList();
        }
    }

    /// <summary>
    /// Stores the donation list without raising any refresh.
    /// </summary>
    void GangDonateList(List<S2CDonateData> data)
    {
        GangMgr.SetDonateList(data);
    }

    /// <summary>
    /// For the player's own id the cached Me record is updated directly, and the shared member list
    /// is updated too, with a redraw only when SetMemberCon reports a change.
    /// </summary>
    void GangMyContriChange(long role_id, int contribution, int contribution_aggregate)
    {
        if (GangMgr.IsMySelf(role_id))
        {
            if (GangMgr.Me != null)
            {
                GangMgr.Me.gang_contribution = contribution;
                GangMgr.Me.gang_contribution_aggregate = contribution_aggregate;
            }
        }
        if (GangMgr.SetMemberCon(role_id,contribution,contribution_aggregate))
        {
            Client.DoGangRefreshMemberList();
        }
        
    }

    /// <summary>
    /// Stores the guild, switches to the main panel, then requests members, whose reply reaches
    /// InitMemberList.
    /// </summary>
    void CurrGangGet(PBGang req)
    {
        GangMgr.InitCurrentGang(req);
        Client.DoEnterGangMain();
        CClientSendMessage.SendGetGangMemberList(req.gang_id);
    }

    /// <summary>
    /// Last step of the enter chain: members are stored, the application list is requested, and the
    /// main panel's basic info is redrawn.
    /// </summary>
    void InitMemberList(S2CGangMemberList members)
    {
        GangMgr.SetCurrMemberList(members);
        CClientSendMessage.SendGangApplyList(GangMgr);
        Client.DoRefreshGangMainBasicUI();
    }

    void GangListInit(List<PBGang> gang)
    {
        // Captured before InitGangList so the choice below reflects whether the list had loaded
        // earlier: the first load opens the list, later loads only refresh it.
        bool f = GangMgr.GangListInited;
        GangMgr.InitGangList( gang);
        if (!f)
            Client.DoGangList();
        else
            Client.DoRefreshGangList();
    }
}
