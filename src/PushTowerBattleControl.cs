using UnityEngine;

/// <summary>
/// The tower push mode of a battle scene: the player's kills and deaths shown as the fight goes,
/// the kill hints, the relive countdown, and the result the summary shows.
/// </summary>
public class PushTowerBattleControl
{
    public int KillCount;
    public int DeadCount;
    public int SummaryScore;
    public int Result;
    public bool HasBeenQuit = false;

    private UIPushTowerGradeController mGrade;

    public void RefreshGrade(int killCount, int deadCount)
    {
        KillCount = killCount;
        DeadCount = deadCount;
        if (mGrade == null)
        {
            mGrade = NGUITools.AddChildByPath("PushTower/UIPushTowerGrade", UIRoot.mSelf.gameObject).GetComponent<UIPushTowerGradeController>();
        }
        mGrade.RefreshContont(killCount, deadCount);
    }

    /// <summary>
    /// Tells the player when they killed someone or were killed.
    /// </summary>
    public void ShowKillAndDestroyHint(long killerId, long deadId)
    {
        if (killerId == Client.ClientRole.role_id)
        {
            Client.DoTishiCentreSimple(46137, 1);
        }
        else if (deadId == Client.ClientRole.role_id)
        {
            Client.DoTishiCentreSimple(46138, 1);
        }
    }

    public void ShowWaitReliveTime(int reliveTime)
    {
        UIPushTowerReliveController relive = NGUITools.AddChildByPath("PushTower/UIPushTowerRelive", UIRoot.mSelf.gameObject).GetComponent<UIPushTowerReliveController>();
        relive.TotalTime = reliveTime;
    }
}
