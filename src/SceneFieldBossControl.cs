using UnityEngine;

/// <summary>
/// The field boss mode of a battle scene: the player's side, the wait before the fight, the relive
/// window after a death (WaitReliveTime seconds left) and who killed the boss.
/// </summary>
public class SceneFieldBossControl
{
    public int RoleBattleGroup;
    public bool HasBeenQuit = false;
    public bool IsKiller = false;
    public string KillerName = string.Empty;
    public int WaitReliveTime = 0;

    private GameObject mReliveUI;

    public void DoWhenEnter()
    {
        NGUITools.AddChildByPath("FieldBoss/UIFieldBossWaiting", UIRoot.mSelf.gameObject);
    }

    public void DoWhenWaitingEnd()
    {
        if (SceneControl.mSelf != null && !SceneControl.mSelf.IsBegin)
        {
            SceneControl.mSelf.ResumePause();
        }
    }

    public void DoWhenDead()
    {
        if (mReliveUI == null)
        {
            mReliveUI = NGUITools.AddChildByPath("FieldBoss/UIFieldBossRelive", UIRoot.mSelf.gameObject);
        }
    }

    public void DoWhenRelive()
    {
        if (mReliveUI != null)
        {
            GameObject.Destroy(mReliveUI);
            mReliveUI = null;
        }
    }
}
