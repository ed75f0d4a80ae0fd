/*
 * Fills one gang battle member row and handles its kick action. Init stores the player record,
 * shows name and level, sets state 0 and hides the kick button for the gang leader; OnKillOff
 * later uses the stored role id.
 */
using UnityEngine;

public class MemberLine : MonoBehaviour
{
    public UILabel lbl_name;
    public UILabel lbl_lvl;
    public UILabel lbl_state;
    public GameObject KillOffBtn;

    private net_protocol.PlayerAttr mPlayer;

    public void SetName(string name)
    {
        lbl_name.text = name;
    }

    public void SetLvl(string lvl)
    {
        lbl_lvl.text = lvl;
    }

    public void SetState(int state)
    {
        Color co_txtcolor = Color.white;
        string sz_statename = null;

        // States 0 and 1 each pick a text and a colour; any other value leaves the text null and
        // the colour white.
        if (state == 0)
        {
            co_txtcolor = new Color(0, 255, 0);
            sz_statename = CDataMgr.GetText(9020);
        }
        else if (state == 1)
        {
            co_txtcolor = new Color(104, 104, 104);
            sz_statename = CDataMgr.GetText(9021);
        }

        lbl_state.text = sz_statename;
        lbl_state.color = co_txtcolor;
    }

    public void SetKillOffBtnVisibility(long roleId)
    {
        if (Client.GangCityMgr.Gang.IsLeader(roleId))
        {
            KillOffBtn.SetActive(false);
        }
        else
        {
            KillOffBtn.SetActive(true);
        }
    }

    public void Init(net_protocol.PlayerAttr player)
    {
        // Kept so OnKillOff can send this row's role id.
        mPlayer = player;

        SetName(player.name);
        SetLvl("Lv." + player.level);
        SetState(0);
        SetKillOffBtnVisibility(player.role_id);
    }

    void OnKillOff()
    {
        // A fresh player list is requested right after the kick so the rows can follow the change.
        CClientSendMessage.SendGangBattleKillPlayer(mPlayer.role_id);
        CClientSendMessage.SendGangBattlePlayerList();
    }
}
