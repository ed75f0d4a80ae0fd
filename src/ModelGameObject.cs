/*
 * Ties one scene actor's GameObject to typed references to its control components and keeps
 * several settings in step across them. Setting SessionId or Working, or calling SetSendMsg, loops
 * over every ControlBase on the GameObject; GroupType is broadcast by SendMessage, and
 * SceneOrderId goes to the under-attack control. InitTree and Init both need GObject assigned
 * first, and both record the ModelPlayer. DestroyAll tears the actor down once, with labels and
 * attachments first and the GameObject last.
 */
using UnityEngine;

/// <summary>
/// One actor of a scene: its GameObject, the controls on it and the labels and followers that go
/// with it. InitTree loads its look and Init gives the controls its record and session; a battle
/// actor gets the battle controls, a city actor its city control.
/// </summary>
public class ModelGameObject
{
    public GameObject GObject;
    public GameObject GObjectAttackEff;

    public ActionControl CAction;
    public MoveControl CMove;
    public AttackControl CAttack;
    public ComAttackControl CComAttack;
    public UnderAttackControl CUnderAttack;
    public SkillControl CSkill;
    public BufferControl CBuffer;
    public InitControl CInit;
    public MonsterAIControl CMonsterAi;
    public CameraControl CCamera;
    public CityPlayerControl CityPlayerControl;
    public PlayerControl PlayerControl;
    public PlayerAIControl PlayerAIController;
    public PlayerAutoAIControl PlayerAutoAIController;

    public DisplayName CName;
    public NpcName CNpcName;
    public NpcName CPlayerSoulName;
    public PlayerSoulControl CPlayerSoul;
    public FairyControl CFairy;
    public WingController CWing;
    public DisplayRankAndVip RankVip;
    /// <summary>
    /// Created with the instance, so every actor starts with its own empty damage record.
    /// </summary>
    public DamageRecord CDamageRecord = new DamageRecord();

    public string Name;
    public int Batch;
    public int GainedDropMoney;
    public bool Valid;
    public bool Disappear;
    public bool CanAttack = true;
    public bool bUpgradeOccupation;

    private ModelPlayer mModelPlayer;
    private long mSessionId;
    private int mSceneOrderId;
    private int mGroupType;
    private bool mWorking;
    private bool mDisplay = true;
    /// <summary>
    /// DestroyAll sets this at its start and nothing clears it, so an instance cannot be torn down
    /// a second time.
    /// </summary>
    private bool mDestroyed;

    public ModelPlayer ModelPlayer
    {
        get { return mModelPlayer; }
    }

    public long SessionId
    {
        get { return mSessionId; }
        set
        {
            // The value is stored even without a GameObject, but only the controls present at this
            // moment receive it. Controls added later keep their own value until SessionId is set
            // again.
            mSessionId = value;
            if (GObject != null)
            {
                foreach (ControlBase control in GObject.GetComponents<ControlBase>())
                {
                    control.SessionId = value;
                }
            }
        }
    }

    /// <summary>
    /// The attack order (wave) the actor belongs to; its UnderAttackControl reads it as CurrOrderId.
    /// </summary>
    public int SceneOrderId
    {
        get { return mSceneOrderId; }
        set
        {
            // This reaches CUnderAttack only if Init has already found that component; if set
            // before Init, the value is stored here only.
            mSceneOrderId = value;
            if (CUnderAttack != null)
            {
                CUnderAttack.CurrOrderId = value;
            }
        }
    }

    public int GroupType
    {
        get { return mGroupType; }
        set
        {
            mGroupType = value;
            if (GObject != null)
            {
                // DontRequireReceiver lets actors with no OnSetGroupType handler take the value
                // without a Unity error.
                GObject.SendMessage("OnSetGroupType", value, SendMessageOptions.DontRequireReceiver);
            }
        }
    }

    public bool Working
    {
        get { return mWorking; }
        set
        {
            mWorking = value;
            if (GObject != null)
            {
                // This is the same push as SessionId: every ControlBase present right now gets the
                // flag.
                foreach (ControlBase control in GObject.GetComponents<ControlBase>())
                {
                    control.Working = value;
                }
            }
        }
    }

    public int ActorType
    {
        // The value is -1 until InitTree or Init has recorded a model.
        get { return mModelPlayer != null ? mModelPlayer.Type : -1; }
    }

    public bool IsTrap
    {
        get { return ActorType == SceneActorType.Trap; }
    }

    public bool IsDead
    {
        get
        {
            // An actor with no ActionControl never counts as dead. Otherwise either the dead state
            // or IsDeadInUnderAttackFly counts as dead.
            return CAction != null && (CAction.CurrStatus == ActionControl.STATE_DEAD || CAction.IsDeadInUnderAttackFly);
        }
    }

    public bool Visible
    {
        // Without a MoveControl, the GameObject's own active flag is read instead, and the result
        // is false when there is no GameObject.
        get { return CMove != null ? CMove.Visible : GObject != null && GObject.activeSelf; }
        set
        {
            // The setter never activates or deactivates GObject itself; it only forwards to the
            // parts that exist. So without a MoveControl, the getter's answer does not change.
            if (CMove != null)
            {
                CMove.Visible = value;
            }
            if (CName != null)
            {
                CName.Visible = value;
            }
            if (CWing != null)
            {
                CWing.Visible = value;
            }
            if (CFairy != null)
            {
                CFairy.Visible = value;
            }
        }
    }

    /// <summary>
    /// False while the actor is hidden from its enemies (ShowGameObject with display false).
    /// </summary>
    public bool Display
    {
        get { return mDisplay; }
    }

    public void InitTree(ModelPlayer model, string sbody, string swepon = "", bool isBlackSprite = false, params string[] nodeNames)
    {
        mModelPlayer = model;
        if (CAction == null)
        {
            CAction = GObject.GetComponent<ActionControl>();
        }
        // GObject must already hold an ActionControl. The reference is fetched once and reused by
        // Init.
        CAction.LoadTree(model, sbody, swepon, isBlackSprite, nodeNames);
    }

    public void Init(ModelPlayer model, long sessionId)
    {
        mModelPlayer = model;
        Name = model.Name;
        if (CAction == null)
        {
            CAction = GObject.GetComponent<ActionControl>();
        }
        CMove = GObject.GetComponent<MoveControl>();
        // A non-null SceneControl.mSelf selects the battle set of controls. Otherwise only
        // CityPlayerControl is fetched, and the battle references keep whatever they already held.
        if (global::SceneControl.mSelf != null)
        {
            CAttack = GObject.GetComponent<AttackControl>();
            if (CAttack != null)
            {
                CAttack.mGameObject = this;
            }
            CComAttack = GObject.GetComponent<ComAttackControl>();
            CUnderAttack = GObject.GetComponent<UnderAttackControl>();
            CSkill = GObject.GetComponent<SkillControl>();
            CBuffer = GObject.GetComponent<BufferControl>();
            CInit = GObject.GetComponent<InitControl>();
        }
        else
        {
            CityPlayerControl = GObject.GetComponent<CityPlayerControl>();
        }
        // Every control gets its Data before SessionId is set, so the setter below pushes the
        // session to controls that already know their model.
        foreach (ControlBase control in GObject.GetComponents<ControlBase>())
        {
            control.Data = model;
        }
        SessionId = sessionId;
        // CAction and CMove are used without null checks, so the GameObject must carry both
        // components.
        CAction.SetRoar(model.roar1, model.roar2, model.roar3, model.roar4);
        CMove.InitSpeedAndMoveId();
        if (CComAttack != null)
        {
            CComAttack.Data = model;
            CComAttack.SetAttackIds(model.Attack_Ids);
        }
        if (CSkill != null)
        {
            CSkill.SetSkills(model.Skill_Ids);
        }
        if (CUnderAttack != null)
        {
            CUnderAttack.Data = model;
            CUnderAttack.InitSounds();
        }
    }

    public void SetSendMsg(bool needSendMsg)
    {
        if (GObject != null)
        {
            foreach (ControlBase control in GObject.GetComponents<ControlBase>())
            {
                // The flag is pushed to the controls but not stored here, so controls added
                // afterwards do not get it.
                control.NeedSendMsg = needSendMsg;
            }
        }
    }

    public void ShowGameObject(bool visible, bool display)
    {
        Visible = visible;
        // This only records the flag; nothing in this class reads it except the Display getter.
        mDisplay = display;
    }

    public void UpdateCamera()
    {
        // Looks up the component when CCamera was never assigned; the result of that lookup is not
        // cached.
        CameraControl camera = CCamera != null ? CCamera : GObject.GetComponent<CameraControl>();
        if (camera != null)
        {
            camera.InitCamera();
            camera.RedressCamera();
        }
    }

    public void PlayAttackEffect(bool show)
    {
        if (GObjectAttackEff != null)
        {
            GObjectAttackEff.SetActive(show);
        }
    }

    public void DestroyPlayerSoul()
    {
        if (CPlayerSoul != null)
        {
            CPlayerSoul.DestoryAll();
            // Clearing the reference makes a second call do nothing.
            CPlayerSoul = null;
        }
    }

    public void DestroyPlayerWing()
    {
        if (CWing != null)
        {
            CWing.DestroyAll();
            CWing = null;
        }
    }

    public void DestroyAll()
    {
        // A monster both in the scene's models and in the monster pool is torn down once.
        if (mDestroyed)
        {
            return;
        }
        mDestroyed = true;
        // Valid is cleared before any teardown begins.
        Valid = false;
        DestroyPlayerSoul();
        DestroyPlayerWing();
        // Each label lives on its own GameObject, so that GameObject is destroyed, not just the
        // component. The references are cleared afterwards.
        DestroyLabel(CName);
        DestroyLabel(CNpcName);
        DestroyLabel(CPlayerSoulName);
        DestroyLabel(RankVip);
        CName = null;
        CNpcName = null;
        CPlayerSoulName = null;
        RankVip = null;
        if (CFairy != null)
        {
            CFairy.DestoryAll();
            // The fairy's own teardown runs first, then its GameObject is destroyed.
            Object.Destroy(CFairy.gameObject);
            CFairy = null;
        }
        if (GObjectAttackEff != null)
        {
            Object.Destroy(GObjectAttackEff);
            GObjectAttackEff = null;
        }
        // Controls are torn down in this order: skill, combined attack, attack, under-attack, the
        // two AI controls, city, move and buffer, with CAction last.
        if (CSkill != null)
        {
            CSkill.DestoryAll();
        }
        if (CComAttack != null)
        {
            CComAttack.DestoryAll();
        }
        if (CAttack != null)
        {
            CAttack.DestoryAll();
        }
        if (CUnderAttack != null)
        {
            CUnderAttack.DestoryAll();
        }
        if (CMonsterAi != null)
        {
            CMonsterAi.DestoryAll();
        }
        if (PlayerAIController != null)
        {
            PlayerAIController.DestoryAll();
        }
        if (CityPlayerControl != null)
        {
            CityPlayerControl.DestoryAll();
        }
        if (CMove != null)
        {
            CMove.DestoryAll();
        }
        if (CBuffer != null)
        {
            CBuffer.DestoryAll();
        }
        if (CAction != null)
        {
            CAction.DestoryAll();
        }
        else if (GObject != null)
        {
            // The GameObject is destroyed here only when there is no ActionControl; when there is
            // one, only CAction.DestoryAll runs for it.
            Object.Destroy(GObject);
        }
    }

    private static void DestroyLabel(Component label)
    {
        if (label != null)
        {
            Object.Destroy(label.gameObject);
        }
    }
}
