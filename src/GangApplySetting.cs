/*
 * Edits the current gang's join requirements. OnEnable subscribes to GangAutoApprove and fills the
 * fields from CurGang, or shows text 30118 in them when there is no gang. SaveSetting parses both
 * fields and sends the request. The server's confirmation comes back through GangAutoApprove,
 * which updates CurGang, closes the panel and shows a tip. OnDisable unsubscribes, so
 * confirmations are only handled while the panel is active.
 */
using UnityEngine;
using net_protocol;

public class GangApplySetting : MonoBehaviour
{
    [SerializeField]
    public UILabel m_MinLevel;
    [SerializeField]
    public UILabel m_MinCombatPower;
    [SerializeField]
    public UICheckBox_Ex m_AutoApprove;

    void OnEnable()
    {
        Client.Instance.GangAutoApprove += new Client.OnGangAutoApprove(GangAutoApprove);

        PBGang gang = GangSenceController.mSelf.GangMgr.CurGang;
        if (gang != null)
        {
            bool bAuto = gang.auto_approve;
            int combatPow = gang.min_combat_power;
            int minLevel = gang.min_level;

            m_AutoApprove.Set(bAuto);
            m_MinCombatPower.text = System.Convert.ToString(combatPow);
            m_MinLevel.text = System.Convert.ToString(minLevel);
        }
        else
        {
            string no = CDataMgr.GetText(30118);
            m_MinCombatPower.text = no;
            m_MinLevel.text = no;
        }
    }

    void OnDisable()
    {
        Client.Instance.GangAutoApprove -= new Client.OnGangAutoApprove(GangAutoApprove);
    }

    void OnClose()
    {
        gameObject.SetActive(false);
    }

    void GangAutoApprove(int minLevel, int minPower, bool isAuto)
    {
        // The cached gang object is changed in place and then passed back to InitCurrentGang.
        PBGang gang = GangSenceController.mSelf.GangMgr.CurGang;
        gang.min_level = minLevel;
        gang.min_combat_power = minPower;
        gang.auto_approve = isAuto;
        GangSenceController.mSelf.GangMgr.InitCurrentGang(gang);

        // Deactivating the panel also runs OnDisable, which removes this handler.
        gameObject.SetActive(false);
        Client.DoTishiCentreSimple(30120, 1);
    }

    void SaveSetting()
    {
        int minPower = 0, minLevel = 0;
        string strPower = m_MinCombatPower.text.Trim();
        string strLevel = m_MinLevel.text.Trim();

        // Both trimmed texts must be whole integers, so "12a" or the 30118 placeholder fails. If
        // the power text fails, the level is never parsed.
        if (!int.TryParse(strPower, out minPower) || !int.TryParse(strLevel, out minLevel))
        {
            Client.DoTishiCentreSimple(30146, 1);
            return;
        }

        bool bAuto = m_AutoApprove.isChecked;

        CClientSendMessage.SendGangAutoApprove(minLevel, minPower, bAuto);
    }
}
