using UnityEngine;
using net_protocol;

/// <summary>
/// The gang battle (GvG) mode of a battle scene: the player's side (RoleBattleGroup), the battle
/// detail (how many fighters each side has), and the waits before the player enters the fight and
/// after each death, under protection, that end in DoWhenWaitingEnd.
/// </summary>
public class GangGvGControl
{
    public int RoleBattleGroup;
    public bool HasBeenQuit = false;

    private UIGangGvGBattleDetailController mDetail;

    public void DoWhenEnter()
    {
        ShowWaiting(GangGvGWaitType.EnterWait);
    }

    public void DoWhenRelive()
    {
        ShowWaiting(GangGvGWaitType.DeathWait);
    }

    public void DoWhenWaitingEnd()
    {
        if (SceneControl.mSelf == null)
        {
            return;
        }
        SceneControl.mSelf.RoleModelGo.CUnderAttack.CommonProtecting = false;
        if (!SceneControl.mSelf.IsBegin)
        {
            SceneControl.mSelf.ResumePause();
        }
    }

    /// <summary>
    /// Shows how many fighters each side has; called when the scene is made and on each kill.
    /// </summary>
    public void DoRefreshBattleDetail(S2CKillCount data)
    {
        if (mDetail == null)
        {
            mDetail = NGUITools.AddChildByPath("GangGvG/UIGangGvGBattleDetail", UIRoot.mSelf.gameObject).GetComponent<UIGangGvGBattleDetailController>();
        }
        int friends = 0;
        int enemies = 0;
        foreach (PlayerAttr attr in Client.GangGvGMgr.PlayerDic)
        {
            if (attr.battle_group == RoleBattleGroup)
            {
                ++friends;
            }
            else
            {
                ++enemies;
            }
        }
        mDetail.RefreshBattleDetail(friends.ToString(), enemies.ToString());
    }

    private void ShowWaiting(GangGvGWaitType type)
    {
        Client.GangGvGMgr.WaitType = type;
        SceneControl.mSelf.RoleModelGo.CUnderAttack.CommonProtecting = true;
        NGUITools.AddChildByPath("GangGvG/UIGangGvGReliveWaiting", UIRoot.mSelf.gameObject);
    }
}
