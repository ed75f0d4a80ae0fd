/*
 * Tracks mercenary units during a battle scene by fixed session IDs. By default, 1 and 3 belong to
 * the player's side and 2 and 4 to the enemy, and SwapMercenarySessionId exchanges the two sides.
 * RefreshMercenaryPlayerInfo maps a session ID onto the matching health bar and picks between a
 * life update and one of two death displays. The revive allowance is read from the scene sheet at
 * construction and compared with a counter that HandleReliveMercenary raises.
 * HandleFreeReliveMercenary records slot-to-session pairs before messaging the server.
 */
using System.Collections.Generic;
using UnityEngine;

public class MercenaryBattleManager
{
    /// <summary>
    /// IsMercenary and every refresh branch compare against these fields, so after a swap the same
    /// numbers resolve to the other side.
    /// </summary>
    private long mMyMercenarySessionId = 1L;

    private long mEnemyMercenarySessionId = 2L;

    private long mMyMercenarySessionId2 = 3L;

    private long mEnemyMercenarySessionId2 = 4L;

    /// <summary>
    /// Counts paid revives over this manager's lifetime; only HandleReliveMercenary raises it, and
    /// nothing here resets it.
    /// </summary>
    private int mHasRelivedCount;

    private int mTotalReliveCount;

    public int FakeDeadCacheLife;

    public Vector3 FakeDeadCachePos;

    public bool IsFakeDead;

    /// <summary>
    /// Maps a slot ID to the latest session ID sent for a free revive; the public setter can
    /// replace the whole map, including with null.
    /// </summary>
    private Dictionary<int, long> sessionSlotDic = new Dictionary<int, long>();

    public long EnemyMercenaryRoleSessionId { get; set; }

    public long MyMercenarySessionId
    {
        get
        {
            return this.mMyMercenarySessionId;
        }
    }

    public long EnemyMercenarySessionId
    {
        get
        {
            return this.mEnemyMercenarySessionId;
        }
    }

    public long MyMercenarySessionId2
    {
        get
        {
            return this.mMyMercenarySessionId2;
        }
    }

    public long EnemyMercenarySessionId2
    {
        get
        {
            return this.mEnemyMercenarySessionId2;
        }
    }

    public bool CanRelive
    {
        get
        {
            // With an allowance of 2 and 2 revives used, 2 > 2 is false and no more revives are
            // allowed; an allowance of 0 never allows one.
            return this.mTotalReliveCount > this.mHasRelivedCount;
        }
    }

    public Dictionary<int, long> SessionSlotDic
    {
        get
        {
            return this.sessionSlotDic;
        }
        set
        {
            this.sessionSlotDic = value;
        }
    }

    public MercenaryBattleManager()
    {
        // Needs Client.CurrentScene to be set already, since the allowance is read for that
        // scene's ID; a manager built in one scene keeps that scene's limit.
        this.mTotalReliveCount = CDataMgr.GameScene.GetData<int>(Client.CurrentScene.ID, WDB_GameSceneField.MercenaryRelive);
    }

    /// <summary>
    /// Sets the IDs to the swapped layout instead of toggling them, so calling it twice still
    /// leaves them swapped. For example, session 3 is the player's second mercenary before the call
    /// and the enemy's second after it.
    /// </summary>
    public void SwapMercenarySessionId()
    {
        this.mMyMercenarySessionId = 2L;
        this.mEnemyMercenarySessionId = 1L;
        this.mMyMercenarySessionId2 = 4L;
        this.mEnemyMercenarySessionId2 = 3L;
    }

    public bool IsMercenary(long sessionId)
    {
        // True only for the four current mercenary IDs; any other session, such as the role
        // itself, gives false.
        if (sessionId == this.mMyMercenarySessionId || sessionId == this.mEnemyMercenarySessionId || (sessionId == this.mMyMercenarySessionId2 || sessionId == this.mEnemyMercenarySessionId2))
        {
            return true;
        }
        return false;
    }

    public void RefreshMercenaryPlayerInfo(long sessionId)
    {
        // Each of the four branches reads old and new HP fractions from the unit's model and does
        // nothing when the model is missing. A session ID that matches none of the branches is
        // ignored.
        if (sessionId == this.mMyMercenarySessionId)
        {
            ModelGameObject model = SceneControl.mSelf.GetModelGo(this.mMyMercenarySessionId);
            if (model != null)
            {
                float oldperCent = model.CUnderAttack.GetOldHPPer();
                float perCent = model.CUnderAttack.GetHPPer();
                // Outside the trial scene, the player's mercenaries use bars on the left player
                // panel; inside it, they drive the single role info bar instead.
                if (!Client.MercenaryMgr.IsInTrialScene)
                {
                    UIPlayerInfo pInfo = SceneControl.mSelf.UILPlayerPanel.GetPlayerInfo(this.mMyMercenarySessionId);
                    if (pInfo != null)
                    {
                        if (perCent > 0f)
                        {
                            pInfo.SetLife(oldperCent, perCent);
                        }
                        else
                        {
                            // At zero HP, the bar shows Death(0) only when the player's role is
                            // also at zero HP and the scene is not the balance tower; otherwise
                            // DeathCha receives the old fraction.
                            if (SceneControl.mSelf.RoleModelGo != null && SceneControl.mSelf.RoleModelGo.CUnderAttack.GetHPPer() <= 0f && Client.CurrentScene.PveMoreType != EPveMoreType.E_PVE_BALANCE_TOWER)
                            {
                                pInfo.Death(0f);
                            }
                            else
                            {
                                pInfo.DeathCha(oldperCent);
                            }
                        }
                    }
                }
                else
                {
                    if (perCent > 0f)
                    {
                        SceneControl.mSelf.UIRoleInfo.SetLife(oldperCent, perCent);
                    }
                    else
                    {
                        SceneControl.mSelf.UIRoleInfo.Death(oldperCent);
                    }
                }
            }
        }
        else
        {
            // Same handling as the first mercenary, for the player's second mercenary ID.
            if (sessionId == this.MyMercenarySessionId2)
            {
                ModelGameObject model2 = SceneControl.mSelf.GetModelGo(this.MyMercenarySessionId2);
                if (model2 != null)
                {
                    float oldperCent = model2.CUnderAttack.GetOldHPPer();
                    float perCent = model2.CUnderAttack.GetHPPer();
                    if (!Client.MercenaryMgr.IsInTrialScene)
                    {
                        UIPlayerInfo pInfo = SceneControl.mSelf.UILPlayerPanel.GetPlayerInfo(this.MyMercenarySessionId2);
                        if (pInfo != null)
                        {
                            if (perCent > 0f)
                            {
                                pInfo.SetLife(oldperCent, perCent);
                            }
                            else
                            {
                                if (SceneControl.mSelf.RoleModelGo != null && SceneControl.mSelf.RoleModelGo.CUnderAttack.GetHPPer() <= 0f && Client.CurrentScene.PveMoreType != EPveMoreType.E_PVE_BALANCE_TOWER)
                                {
                                    pInfo.Death(0f);
                                }
                                else
                                {
                                    pInfo.DeathCha(oldperCent);
                                }
                            }
                        }
                    }
                    else
                    {
                        if (perCent > 0f)
                        {
                            SceneControl.mSelf.UIRoleInfo.SetLife(oldperCent, perCent);
                        }
                        else
                        {
                            SceneControl.mSelf.UIRoleInfo.Death(oldperCent);
                        }
                    }
                }
            }
            else
            {
                if (sessionId == this.mEnemyMercenarySessionId)
                {
                    ModelGameObject model = SceneControl.mSelf.GetModelGo(this.mEnemyMercenarySessionId);
                    if (model != null)
                    {
                        float oldperCent = model.CUnderAttack.GetOldHPPer();
                        float perCent = model.CUnderAttack.GetHPPer();
                        // Enemy mercenaries always use the right player panel, in or out of the
                        // trial scene, so a missing bar skips the update in both cases.
                        UIPlayerInfo pInfo = SceneControl.mSelf.UIRPlayerPanel.GetPlayerInfo(this.mEnemyMercenarySessionId);
                        if (!Client.MercenaryMgr.IsInTrialScene && pInfo != null)
                        {
                            if (perCent > 0f)
                            {
                                pInfo.SetLife(oldperCent, perCent);
                            }
                            else
                            {
                                ModelGameObject enemyModel = SceneControl.mSelf.GetModelGo(EnemyMercenaryRoleSessionId);
                                // This is the enemy counterpart to the player-role check. It shows
                                // Death(0) when the model for EnemyMercenaryRoleSessionId exists
                                // and is at zero HP, and otherwise DeathCha with the old fraction;
                                // no balance-tower exception applies here.
                                if (enemyModel != null && enemyModel.CUnderAttack.GetHPPer() <= 0f)
                                {
                                    pInfo.Death(0f);
                                }
                                else
                                {
                                    pInfo.DeathCha(oldperCent);
                                }
                            }
                        }
                        else if (pInfo != null)
                        {
                            if (perCent > 0f)
                            {
                                pInfo.SetLife(oldperCent, perCent);
                            }
                            else
                            {
                                // In the trial scene, a dead enemy mercenary shows Death with the
                                // old fraction.
                                pInfo.Death(oldperCent);
                            }
                        }
                    }
                }
                else
                {
                    // Mirrors the first enemy branch for the enemy's second mercenary ID.
                    if (sessionId == this.mEnemyMercenarySessionId2)
                    {
                        ModelGameObject model2 = SceneControl.mSelf.GetModelGo(this.mEnemyMercenarySessionId2);
                        if (model2 != null)
                        {
                            float oldperCent = model2.CUnderAttack.GetOldHPPer();
                            float perCent = model2.CUnderAttack.GetHPPer();
                            UIPlayerInfo pInfo = SceneControl.mSelf.UIRPlayerPanel.GetPlayerInfo(this.mEnemyMercenarySessionId2);
                            if (!Client.MercenaryMgr.IsInTrialScene && pInfo != null)
                            {
                                if (perCent > 0f)
                                {
                                    pInfo.SetLife(oldperCent, perCent);
                                }
                                else
                                {
                                    ModelGameObject enemyModel = SceneControl.mSelf.GetModelGo(EnemyMercenaryRoleSessionId);
                                    if (enemyModel != null && enemyModel.CUnderAttack.GetHPPer() <= 0f)
                                    {
                                        pInfo.Death(0f);
                                    }
                                    else
                                    {
                                        pInfo.DeathCha(oldperCent);
                                    }
                                }
                            }
                            else if (pInfo != null)
                            {
                                if (perCent > 0f)
                                {
                                    pInfo.SetLife(oldperCent, perCent);
                                }
                                else
                                {
                                    pInfo.Death(oldperCent);
                                }
                            }
                        }
                    }
                }
            }
        }
    }

    public void HandleReliveMercenary(long sessionId)
    {
        // The count rises before the revive is applied and sent, and no CanRelive test runs here,
        // so each call uses up one revive of the allowance.
        this.mHasRelivedCount++;
        // Requires the player's role model to exist; the revive is applied locally through its hit
        // handling before the server is told.
        SceneControl.mSelf.RoleModelGo.CUnderAttack.ReliveMyMercenary(sessionId);
        CClientSendMessage.SendReliveMercenary();
    }

    public void HandleFreeReliveMercenary(long sessionId, int slotID)
    {
        // A null map is replaced by an empty one, and this call's pair is not stored. Otherwise
        // the slot's session is added or overwritten, so a repeated slot keeps only the newest
        // session.
        if (sessionSlotDic == null)
        {
            sessionSlotDic = new Dictionary<int, long>();
        }
        else if (!sessionSlotDic.ContainsKey(slotID))
        {
            sessionSlotDic.Add(slotID, sessionId);
        }
        else
        {
            sessionSlotDic[slotID] = sessionId;
        }
        // The server message carries only the slot; the session ID stays local in the map.
        CClientSendMessage.SendFreeReliveMercenary(slotID);
    }
}
