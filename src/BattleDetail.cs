/*
 * DamageRecord holds per-category damage values for one combatant. BattleDetail keeps static
 * records for the player and the opponent and collects them from the ModelGameObject entries of
 * the scene's SceneControl. It sends the player's record once per battle and fills two lists of
 * BattleDamageCell, each category drawn against the record's Total. Reset must run before a
 * battle, so records exist and the one-time send flag is clear. RefreshUI runs in Awake and
 * whenever OnReceiverRecordEve fires while enabled.
 */
using UnityEngine;
using System.Collections.Generic;

public class DamageRecord
{
    public int BaseDamage;
    public int IceDamage;
    public int FireDamage;
    public int BaoJiDamage;
    public int PoFangDamgage;
    public int GeDangDefend;
    public int MercenaryDamage;
    public int LightDamage;
    public int DarkDamage;

    public DamageRecord()
    {
        BaseDamage = 0;
        IceDamage = 0;
        FireDamage = 0;
        BaoJiDamage = 0;
        PoFangDamgage = 0;
        GeDangDefend = 0;
        MercenaryDamage = 0;
        LightDamage = 0;
        DarkDamage = 0;
    }
    /// <summary>
    /// The largest of the nine fields, not their sum, so each slider is relative to the biggest
    /// category: Base 300 and Fire 150 give Total 300 and a Fire fill of 0.5.
    /// </summary>
    public int Total
    {
        get
        {
            return Mathf.Max(new int[] { BaseDamage, IceDamage, FireDamage, BaoJiDamage, PoFangDamgage, GeDangDefend, MercenaryDamage,
            LightDamage,DarkDamage
            });
        }

    }

    /// <summary>
    /// Scales seven fields with truncation toward zero (7 at rate 0.5 becomes 3); GeDangDefend and
    /// MercenaryDamage keep their values.
    /// </summary>
    public void MultiplyRate(float rate)
    {
        BaseDamage = (int)(BaseDamage * rate);
        IceDamage = (int)(IceDamage * rate);
        FireDamage = (int)(FireDamage * rate);
        BaoJiDamage = (int)(BaoJiDamage * rate);
        PoFangDamgage = (int)(PoFangDamgage * rate);
        LightDamage = (int)(LightDamage * rate);
        DarkDamage = (int)(DarkDamage * rate);
    }

    /// <summary>
    /// Adds into d0 and returns that same object, so the left operand is changed in place;
    /// GeDangDefend is not summed.
    /// </summary>
    public static DamageRecord operator +(DamageRecord d0, DamageRecord d1)
    {
        d0.BaseDamage += d1.BaseDamage;
        d0.IceDamage += d1.IceDamage;
        d0.FireDamage += d1.FireDamage;
        d0.BaoJiDamage += d1.BaoJiDamage;
        d0.PoFangDamgage += d1.PoFangDamgage;
        d0.MercenaryDamage += d1.MercenaryDamage;
        d0.LightDamage += d1.LightDamage;
        d0.DarkDamage += d1.DarkDamage;
        return d0;
    }
}

public class BattleDetail : MonoBehaviour
{
    public static long DeadSessionId = 0;

    public static int EnemyProfession = 0;

    public List<BattleDamageCell> MyList = new List<BattleDamageCell>();
    public List<BattleDamageCell> EnemyList = new List<BattleDamageCell>();
    List<int> damageList = new List<int>();
    public delegate void BattleQuit();
    public BattleQuit battle_quit;

    public UILabel mSelfBaseNameLbl;
    public UILabel mEnermyBaseNameLbl;

    //得到自己发出的伤害类别集合
    public static DamageRecord mSeftRecord;

    //得到别人给自己的伤害类别集合
    static DamageRecord m_EnemyRecord; 

    /// <summary>
    /// Cleared to None by Reset.
    /// </summary>
    public static PVPWaitState WiatState = PVPWaitState.None;

    public static DamageRecord mEnemyRecord
    {
        get
        {
            return m_EnemyRecord;
        }
        set
        {
            m_EnemyRecord = value;
        }
    }
	
    //敌方伤害值
    public static int mEnemyDam;
    
    /// <summary>
    /// Gives both sides fresh zeroed records and clears haveSend, so the next SendBattleDetail call
    /// can send again.
    /// </summary>
    public static void Reset() 
    {
        mSeftRecord = new DamageRecord();
        mEnemyRecord = new DamageRecord();
        WiatState = PVPWaitState.None;

        haveSend = false;
    }

    /// <summary>
    /// Set only after the scene and dictionary are found, so early returns don't use up the single
    /// send.
    /// </summary>
    static bool haveSend = false;
    public static void SendBattleDetail()
    {
        SceneControl scenePlayers = FindObjectOfType<SceneControl>();
        if (scenePlayers == null)
            return;
        ModelGameObject self = scenePlayers.GetModelGo(Client.ClientRole.role_id);

        Dictionary<long, ModelGameObject> dic = scenePlayers.ModelGoDic;
        if (dic == null)
        {
            return;
        }

        if ( haveSend)
            return;

        haveSend = true;

        // For each non-mercenary opponent, while the player's own model exists, this records its
        // profession. It then either sends the player's record or adopts the opponent's record.
        // Several such opponents mean several sends, and the last profession wins.
        foreach (KeyValuePair<long, ModelGameObject> de in dic)
        {
            if (de.Key != Client.ClientRole.role_id)
            {
                if (self != null)
                {
                    if (de.Value.ModelPlayer != null)
                    {
                        if (de.Value.ModelPlayer.Prefab != null)
                        {

                            if (!de.Value.ModelPlayer.Prefab.Contains("Mercenary"))
                            {
                                EnemyProfession = de.Value.ModelPlayer.Profession;

                                //这种模式下,我方集结盟友的伤害统计
                                if (Client.CurrentScene.Type != 3)
                                {
                                    mEnemyRecord.GeDangDefend = de.Value.CDamageRecord.GeDangDefend;                                                
                                    // The opponent's block value is copied into mEnemyRecord first
                                    // and then sent along with the player's own record.
                                    CClientSendMessage.SendBattleRecord(de.Value.SessionId, self.CDamageRecord, mEnemyRecord.GeDangDefend);
                                }
                                else // 这种模式下，需要敌方发送给我的伤害统计
                                {
                                    mEnemyRecord = de.Value.CDamageRecord;    // 等发送各自统计后,自己接收别人发送过来的数据
                                }
                            }
                        }
                    }
                }
            }

            if (de.Value.ModelPlayer == null)
                continue;
            // Mercenary damage is copied into the matching side; this needs Reset to have created
            // mSeftRecord and mEnemyRecord first.
            if (de.Value.ModelPlayer.MercenaryType == PlayersType.MyMercenary)
            {                                   
                mSeftRecord.MercenaryDamage = de.Value.CDamageRecord.MercenaryDamage;
            }
            else if (de.Value.ModelPlayer.MercenaryType == PlayersType.EnemyMercenary)
            {
                mEnemyRecord.MercenaryDamage = de.Value.CDamageRecord.MercenaryDamage;
            }

        }
    }

    void OnEnable()
    {
        Singleton<Client>.Instance.OnReceiverRecordEve += LateRefreshUI;
    }

    void OnDisable()
    {
        Singleton<Client>.Instance.OnReceiverRecordEve -= LateRefreshUI;
    }

    void LateRefreshUI()
    {
        Debug.LogWarning("LateRefreshUI");
        RefreshUI();
    }

    void Awake()
    {
        RefreshUI();
    }

    /// <summary>
    /// Zeroes every cell, sets both base-name labels by profession, gathers records from the scene,
    /// then fills the cells. With no SceneControl or dictionary, the cells stay at zero.
    /// </summary>
    void RefreshUI() 
    {
        foreach (BattleDamageCell cell in MyList)
        {
            cell.SetDamageValue(0, 0);
        }
        foreach (BattleDamageCell cell in EnemyList)
        {
            cell.SetDamageValue(0, 0);
        }

        if (Client.ClientRole.occupation == 2)
        {
            mSelfBaseNameLbl.text = CDataMgr.GetText(47257);
        }
        else
        {
             mSelfBaseNameLbl.text = CDataMgr.GetText(47258);
        }

        if (EnemyProfession == 2)
        {
            mEnermyBaseNameLbl.text = CDataMgr.GetText(47257);
        }
        else
        {
            mEnermyBaseNameLbl.text = CDataMgr.GetText(47258);
        }
        SceneControl scenePlayers = FindObjectOfType<SceneControl>();
        if (scenePlayers == null)
            return;

        Dictionary<long, ModelGameObject> dic = scenePlayers.ModelGoDic;
        if (dic == null)
        {
            return;
        }

        foreach (KeyValuePair<long, ModelGameObject> de in dic)
        {
            // Writes into the record held by the dictionary entry, so the replaced BaseDamage
            // persists for later reads.
            if (de.Value.CDamageRecord.BaseDamage < 0) 
            {
                scenePlayers.ModelGoDic[de.Key].CDamageRecord.BaseDamage = 2100000000;
            }

            if (de.Key == Client.ClientRole.role_id)
            {
                // Holds the player's record object by reference; later mercenary writes change
                // that same object.
                mSeftRecord = de.Value.CDamageRecord;

                continue;
            }

            if (de.Value.ModelPlayer == null || de.Value.ModelPlayer.Prefab == null)
                continue;

            if (de.Key != Client.ClientRole.role_id && de.Value.ModelPlayer.Prefab.Contains("Mercenary"))
            {
                if (de.Value.ModelPlayer.MercenaryType == PlayersType.MyMercenary)
                {
                    mSeftRecord.MercenaryDamage = de.Value.CDamageRecord.MercenaryDamage;
                }
                if (de.Value.ModelPlayer.MercenaryType == PlayersType.EnemyMercenary)
                {
                    if (de.Value.CDamageRecord.MercenaryDamage != 0)
                    {
                        mEnemyRecord.MercenaryDamage = de.Value.CDamageRecord.MercenaryDamage;
                    }
                }
            }

            if (de.Key != Client.ClientRole.role_id && !de.Value.ModelPlayer.Prefab.Contains("Mercenary"))
            {
                // The opponent's record replaces mEnemyRecord only in these two scene types;
                // otherwise it stays as set by Reset or SendBattleDetail.
                if (Client.CurrentScene.PvpType == 8 || Client.CurrentScene.PveOne_Type == 18)
                {
                    mEnemyRecord = de.Value.CDamageRecord;
                }
            }
        }

        if (ActivityManager.ActivityData != null)
        {
            if (ActivityManager.ActivityData.ID == 102 || ActivityManager.ActivityData.ID == 104)
            {
             

                // In activities 102 and 104, the accumulated mEnemyDam is clamped at 0, shown as
                // enemy mercenary damage, and cleared so it is used once.
                if (mEnemyDam < 0)
                {
                    mEnemyDam = 0;
                }
          
                mEnemyRecord.MercenaryDamage = mEnemyDam;
                mEnemyDam = 0;
            }
             
        }
        // Either record can still be null when Reset never ran and the player's own entry was not
        // found.
        if (mSeftRecord == null || mEnemyRecord == null)
        {
            return;
        }
        //我的   base fire ice baoji pofang gedang mercenry light dark
        MyList[0].SetDamageValue(mSeftRecord.BaseDamage, mSeftRecord.Total);
        MyList[1].SetDamageValue(mSeftRecord.FireDamage, mSeftRecord.Total);
        MyList[2].SetDamageValue(mSeftRecord.IceDamage, mSeftRecord.Total);
        MyList[5].SetDamageValue(mSeftRecord.BaoJiDamage, mSeftRecord.Total);
        MyList[6].SetDamageValue(mSeftRecord.PoFangDamgage, mSeftRecord.Total);
        MyList[7].SetDamageValue(mSeftRecord.GeDangDefend, mSeftRecord.Total);
        // Cell slots by index: 0 base, 1 fire, 2 ice, 3 light, 4 dark, 5 crit, 6 armor break, 7
        // block; MercenaryDamage has no cell but still counts toward Total.
        MyList[3].SetDamageValue(mSeftRecord.LightDamage, mSeftRecord.Total);
        MyList[4].SetDamageValue(mSeftRecord.DarkDamage, mSeftRecord.Total);

        //对方的
        EnemyList[0].SetDamageValue(mEnemyRecord.BaseDamage, mEnemyRecord.Total);
        EnemyList[1].SetDamageValue(mEnemyRecord.FireDamage, mEnemyRecord.Total);
        EnemyList[2].SetDamageValue(mEnemyRecord.IceDamage, mEnemyRecord.Total);
        EnemyList[5].SetDamageValue(mEnemyRecord.BaoJiDamage, mEnemyRecord.Total);
        EnemyList[6].SetDamageValue(mEnemyRecord.PoFangDamgage, mEnemyRecord.Total);
        EnemyList[7].SetDamageValue(mEnemyRecord.GeDangDefend, mEnemyRecord.Total);
        EnemyList[3].SetDamageValue(mEnemyRecord.LightDamage, mEnemyRecord.Total);
        EnemyList[4].SetDamageValue(mEnemyRecord.DarkDamage, mEnemyRecord.Total);
    }

    void OnClose()
    {
        // battle_quit must be assigned before closing; invoking a null delegate throws
        // NullReferenceException.
        battle_quit();
        Destroy(gameObject);
        battle_quit = null;
        mEnemyDam = 0;
    }
}
