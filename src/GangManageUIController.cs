/*
 * Manages a gang management panel with three pages: each enable resets it to the apply page,
 * resets the three radio buttons, and shows the give-up radio only when the player's own member
 * record is the leader. While enabled it listens to two Client events: a new message refreshes the
 * apply page's UISliderPage, and a member-list refresh closes the panel if the player is now a
 * common member. OnDisable removes both handlers, so each enable adds exactly one of each.
 */
using UnityEngine;

public class GangManageUIController : MonoBehaviour {
    public GameObject ApplyUI;
    public GameObject GroupUI;
    public GameObject GiveUpUI;
    public UIRadioButton RadioApply;
    public UIRadioButton RadioGroup;
    public UIRadioButton RadioGiveup;
    public GangSenceController m_Ctrl;
    public BackgroundGenerator m_Generator;
    void OnEnable()
    {
        m_Generator.SetTitle(46704);
        Helper.SetGameObjVisible(ApplyUI, true);
        Helper.SetGameObjVisible(GroupUI,false);
        Helper.SetGameObjVisible(GiveUpUI,false);
        // Hidden by default; only the leader check below shows it again.
        Helper.SetGameObjVisibleIfNot(RadioGiveup.gameObject,false);

        RadioApply.SendMessage("OnReset",SendMessageOptions.DontRequireReceiver);
        RadioGroup.SendMessage("OnReset",SendMessageOptions.DontRequireReceiver);
        RadioGiveup.SendMessage("OnReset", SendMessageOptions.DontRequireReceiver);

        // Subscribed here and removed in OnDisable; without that pairing every re-enable would add
        // another copy of each handler.
        Singleton<Client>.Instance.GangMessageList += OpenMessaageUI;
        Singleton<Client>.Instance.GangRefreshMemberList += Closetheform;

        // Me can be null before the member list has arrived, so the give-up radio then stays
        // hidden.
        if (m_Ctrl.GangMgr.Me != null && m_Ctrl.GangMgr.Me.gang_position == (int)GangManager.GangPosition.ENUM_GANG_POS_LEADER)
        {
            Helper.SetGameObjVisibleIfNot(RadioGiveup.gameObject, true);
            RadioGiveup.check = false;
        }
    }
    void OnDisable()
    {
        Singleton<Client>.Instance.GangMessageList -= OpenMessaageUI;
        Singleton<Client>.Instance.GangRefreshMemberList -= Closetheform;
    }
    public void OpenMessaageUI()
    {
        UISliderPage messageUIslider= ApplyUI.GetComponent<UISliderPage>();
        if (messageUIslider != null)
        {
            messageUIslider.PushPrefabInPage();//自动刷新页面
        }
        
    }
    private void CheckTheGangGiveUp()
    {
        if (m_Ctrl.GangMgr.Me == null)
        {
            return;
        } 
        if (m_Ctrl.GangMgr.Me.gang_position == (int)GangManager.GangPosition.ENUM_GANG_POS_LEADER)
        {
            Helper.SetGameObjVisibleIfNot(RadioGiveup.gameObject, true);
        }
    }
    private void Closetheform()
    {
        // Runs on each member-list refresh; with no own record it does nothing, and a position of
        // 0 hides this whole panel.
        if (m_Ctrl.GangMgr.Me == null)
        {
            return;//打开解散窗口时判断自己为空
        }
        if (m_Ctrl.GangMgr.Me.gang_position == (int)GangManager.GangPosition.NEUM_GANG_POS_COMMON_MEMBER)
        {
            Helper.SetGameObjVisibleIfNot(this.gameObject,false);
        }
    }
    void OnClose()
    {
        Helper.SetGameObjVisibleIfNot(gameObject, false);
    }
}
