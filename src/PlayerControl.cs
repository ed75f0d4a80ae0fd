/*
 * Turns joystick, attack-button and skill-button input into movement, normal attacks and skill
 * casts for the player's character, and shows or hides those controls. Awake runs Init, which
 * gathers the sibling controllers, the joystick and the attack button. SetProfession then binds
 * the four skill buttons, the unique-skill button and the fairy button, and sets m_bSetSkill.
 * Update does nothing until that flag is set. Each frame Update samples the joystick on a fixed
 * interval, repeats normal attacks while the attack button is held, and fires a skill when its
 * button is pressed or when autoAttackstick names it. OnRenderObject reports scene loading as done
 * once, after the first render.
 */
using UnityEngine;
using System;
using EasyMotion2D;

/// <summary>
/// 遥杆,攻击键。角色控制
/// </summary>
public class PlayerControl : MonoBehaviour
{
	/// <summary>
	/// Seconds between joystick samples. At 60 fps (about 0.0167 s a frame) the sum reaches 0.0333
	/// and then 0.05, so the joystick is read about every third frame. The leftover time is dropped
	/// when the timer resets.
	/// </summary>
	private const float CHECK_TIME  = 0.035f;
    /// <summary>
    /// Minimum seconds between automatic normal attacks while the attack button is held down.
    /// </summary>
    private const float KEY_DOWN_AUTO_TIME = 0.2f;
    private Camera m_Camera;
    private Camera2D m_Camera2D;
    private MoveControl mMoveControl;//移动
    private ComAttackControl mComAttackControl;//攻击
    private SkillControl mSkillControl;//技能

    private JoystickBase m_Joystick;
    private Attackstick m_Attackstick;
    private Attackstick m_Skill0stick;
    private Attackstick m_Skill1stick;
    private Attackstick m_Skill2stick;
    private Attackstick m_Skill3stick;
    private Attackstick m_FairySkillStict;
    private Attackstick mUniqueSkillStick;
    /// <summary>
    /// Together with m_bIsStand this separates the first sample of a press from later ones, and a
    /// release from idle.
    /// </summary>
    private bool m_bPreMove  = false;       //上一帧是否按着
    private Vector3 m_vCurrentDir = Vector3.zero;
    private Vector2 m_vDir = Vector2.zero;
    private Vector2 m_vPreDir = Vector2.zero;
    private bool m_bIsStand = true;         //是否站立
    public bool Working = true;       //控制器是否在工作
    public int Profession = -1;
    /// <summary>
    /// Per-component tolerance before a changed joystick direction sends a new move. Going from
    /// (0.6, 0.8) to (0.602, 0.798) differs by 0.002 in each component, so no new move is sent.
    /// </summary>
    private static float m_fDelta = 0.003f;
    /// <summary>
    /// Shared cooldown pushed onto every other skill button after a successful cast.
    /// </summary>
    public float PublicCoolDown = 0f;
    public bool m_bSetSkill = false;
    public int m_iCurrSkill = 0;
    
    
    /// <summary>
    /// When another component sets this to one of the skill buttons, the next Update casts that
    /// button as if it were pressed, even during auto fight. It is cleared only when that button is
    /// active in the hierarchy.
    /// </summary>
    public Attackstick autoAttackstick = null;
    /// <summary>
    /// Cleared after the first OnRenderObject, so the load-done notification runs once unless this
    /// is set back to true.
    /// </summary>
    public bool m_BeginRender = true;
    public int m_iPlayerConfigId = 1;

	/// <summary>
	/// Time gathered toward CHECK_TIME. It is reset to zero at each joystick sample.
	/// </summary>
	private float m_CheckTime    = 0;
	/// <summary>
	/// Starts at KEY_DOWN_AUTO_TIME, so the first frame the attack button is held attacks at once
	/// and does not wait 0.2 s.
	/// </summary>
	private float m_AutoAttackTime = 0.2f;

    private bool m_bWaiting = false;            //等待标志
    public bool Waiting
    {
        get { return this.m_bWaiting; }
        set { this.m_bWaiting = value; }
    }

    private bool mIsPressingJoyStick = false;
    /// <summary>
    /// 是否按了方向键
    /// </summary>
    public bool IsPressingJoyStick
    {
        get { return this.mIsPressingJoyStick; }
    }

    /// <summary>
    /// The normalized joystick direction from the latest sample, or zero when the stick was not
    /// pressed or auto fight is on. It changes only at sample ticks.
    /// </summary>
    public Vector2 JoyStickDir
    {
        get { return this.m_vDir; }
    }

    public Attackstick UniqueAttackStick
    {
        get { return this.mUniqueSkillStick; }
    }

    /// <summary>
    /// Index into FairySkillList that the fairy button casts next. -1 means no valid entry remains.
    /// </summary>
    private int mCurFairyIndex = -1;
    /// <summary>
    /// Layout offset the unique-skill button moves to when a fairy button is present. The fairy
    /// button takes over the unique button's old offsets.
    /// </summary>
    private Vector2 mNewUniqueSkillPos = new Vector2(110, 220);

    /// <summary>
    /// Cached from the platform config in Init, with a default of true.
    /// </summary>
    private bool mAutoUseSkill = true;
    public bool AutoUseSkill
    {
        get { return this.mAutoUseSkill; }
    }

    void Awake()
    {
        Init();

        // The matching removal in OnDestroy builds a new delegate. C# delegate equality compares
        // target and method, so that removal still detaches this handler.
        Singleton<Client>.Instance.ExpLevelChanged += new Client.OnExpLevelChanged(this.RefreshRoleLevel);
    }

    void OnDestroy()
    {
        Singleton<Client>.Instance.ExpLevelChanged -= new Client.OnExpLevelChanged(this.RefreshRoleLevel);
    }

    //初始化
    public void Init()
    {
        // Each lookup is null-guarded, so calling Init again, for example after DestoryAll, only
        // refills missing references.
        if (mMoveControl == null)
            mMoveControl = GetComponent<MoveControl>();

        if (mComAttackControl == null)
            mComAttackControl = GetComponent<ComAttackControl>();

        if (mSkillControl == null)
            mSkillControl = GetComponent<SkillControl>();

        if (m_Joystick == null)
        {
            GameObject joystickGO = GameObject.Find("joystick");
            // The system config chooses which joystick component on the shared "joystick" object
            // drives movement. Both are stored as JoystickBase, so Update treats them the same.
            if (Singleton<Client>.Instance.systemConfig.UseEightWayJoystick)
                m_Joystick = joystickGO.GetComponent<EightWayJoyStick>();
            else
                m_Joystick = joystickGO.GetComponent<Joystick>();

            m_Joystick.enabled = true;
        }

        if (m_Attackstick == null)
            m_Attackstick = GameObject.Find("Attackstick").GetComponent<Attackstick>();

        // Read again on every Init call, so a config change takes effect the next time Init runs.
        mAutoUseSkill = PlatformSDKConfig.SharedInstance().GetBoolConfig(PlatformSDKConfig.AutoUseSkill, true);
    }

    // Use this for initialization
    void Start()
    {
        m_Camera = GameObject.Find("Camera2D").GetComponent<Camera>();
        m_Camera2D = GameObject.Find("Camera2D").GetComponent<Camera2D>();
    }

    /// <summary>
    /// Runs after rendering. The first time it reports loading as finished to the scene controller
    /// in the way that fits the scene type. If SceneControl.mSelf is still null, the flag is
    /// cleared anyway and nothing is reported.
    /// </summary>
    void OnRenderObject()
    {
        if (m_BeginRender)
        {
            SceneControl sc = SceneControl.mSelf;
            if (sc != null)
            {
                if (sc.SceneType == ESceneType.E_PVP)
                {
                    // Seven-player PVP sends a load-done message to the server; other PVP types
                    // finish locally through InitPVPEnd.
                    if (Client.CurrentScene.PvpType != EPvpType.E_PVP_SEVENPK)
                    {
                        sc.InitPVPEnd();
                    }
                    else
                    {
                        CClientSendMessage.SendSevenPVPLoadDone();
                    }
                }
                else if (sc.SceneType == ESceneType.E_PVE_MORE)
                {
                    sc.InitPVEMoreEnd();
                }
                else if(sc.SceneType == ESceneType.E_PVE_ONE)
                {
                    // In single PVE, the gold-robbery type starts the challenge flow; every other
                    // type uses the normal single PVE end.
                    if (Client.CurrentScene.PveOne_Type == (int)PVEOneType.PVEROBRANDODM_GOLD)
                    {
                        sc.InitPVEChallenge();
                    }
                    else
                    {
                        sc.InitPVEOneEnd();
                    }
                }
                else if (sc.SceneType == ESceneType.E_PVPAsync)
                {
                    // Async PVP reports load-done only while a stride battle is active.
                    if (Client.PvStrideMgr.bPvsBattle)
                    {
                        sc.InitPvsAsyncEnd();
                    }
                }
            }
            m_BeginRender = false;
        }
    }


    // Update is called once per frame
    void Update()
    {
        // Input is handled only while the controller is working and SetProfession or
        // DisplayOperate has set m_bSetSkill. Hiding the controls through DisplayOperate therefore
        // stops input handling too.
        if (!Working)
            return;

        //遥杆、攻击键
        if (!m_bSetSkill)
            return;

		// All movement state is reset at each sample and rebuilt from the stick. Between samples
		// the character keeps the last move order.
		m_CheckTime += Time.deltaTime;
		if (m_CheckTime >= PlayerControl.CHECK_TIME) {
			m_CheckTime = 0.0f;
			mIsPressingJoyStick = false;
			m_vCurrentDir.x = m_vCurrentDir.y = 0;
			m_vDir.x = m_vDir.y = 0;

			// While auto fight is on, the stick counts as not pressed, so a held stick can still
			// cause StopMove on the next sample.
			if (m_Joystick.Force > 0 && !IsAutoFighting) {
				mIsPressingJoyStick = true;
				m_vDir.x = m_Joystick.Position.x;
				m_vDir.y = m_Joystick.Position.y;
				m_vDir.Normalize ();

				// A new press always sends a move. A held press sends one only when the direction
				// moved by more than m_fDelta in x or y.
				if (!m_bPreMove) {
					PlayerMove ((Vector3)m_vDir);
				} else {
					if (Mathf.Abs (m_vDir.x - m_vPreDir.x) > PlayerControl.m_fDelta || Mathf.Abs (m_vDir.y - m_vPreDir.y) > PlayerControl.m_fDelta) {
						PlayerMove ((Vector3)m_vDir);
					}
				}
				// If the character cannot move now, the previous direction is zeroed. A unit
				// direction always differs from zero by more than m_fDelta, so the move is sent
				// again on the next sample.
				if (mMoveControl.ActionControl.CanMove ()) {
					m_vPreDir.x = m_vDir.x;
					m_vPreDir.y = m_vDir.y;
				} else {
					m_vPreDir = Vector3.zero;
				}
			}

			// StopMove is called only on the sample where the stick goes from pressed to released.
			// After that m_bIsStand is true and the check is skipped.
			if (!mIsPressingJoyStick && !m_bIsStand) {
				mMoveControl.StopMove ();
			}

			m_bIsStand = !mIsPressingJoyStick;
			m_bPreMove = mIsPressingJoyStick;
		} // if (m_CheckTime >= PlayerControl.CHECK_TIME)
        // The auto-attack timer keeps counting while the button is up, so a new press after a
        // pause attacks at once.
        m_AutoAttackTime += UnityEngine.Time.deltaTime;
        if (m_Attackstick.press && m_AutoAttackTime >= PlayerControl.KEY_DOWN_AUTO_TIME && !IsAutoFighting)
        {
            mComAttackControl.CommonAttackBegin();
            m_AutoAttackTime = 0f;
        }

        // Button enable state follows the skill controller on every frame. A button disabled after
        // a cast is enabled again once IsSkillValid reports it usable.
        m_Skill0stick.Enable = mSkillControl.IsSkillValid(0);
        m_Skill1stick.Enable = mSkillControl.IsSkillValid(1);
        m_Skill2stick.Enable = mSkillControl.IsSkillValid(2);
        m_Skill3stick.Enable = mSkillControl.IsSkillValid(3);
        m_FairySkillStict.Enable = true;
        // The unique button comes back when its cooldown has run out, it is still disabled and the
        // manager allows another use.
        if (this.mUniqueSkillStick.CoolDown <= 0f)
        {
            if (!this.mUniqueSkillStick.Enable)
            {
                if (Client.UniqueSkillManager.CanContinueUse)
                {
                    this.mUniqueSkillStick.SetActiveWithStickMove(true);
                }
            }
        }

        // Slot 0 casts on a player press outside auto fight, or when autoAttackstick points at it.
        if ((m_Skill0stick.down && !IsAutoFighting) || (this.autoAttackstick == this.m_Skill0stick && this.autoAttackstick != null))
        {
            if (m_Skill0stick.gameObject.activeInHierarchy)
            {
                this.autoAttackstick = null;
                m_iCurrSkill = 0;
                // m_iCurrSkill is set before the cast so BrushAllCdStick, if triggered during it,
                // leaves this button's cooldown alone. A positive cooldown returned here means the
                // cast started.
                m_Skill0stick.CoolDown = mSkillControl.BeginSkillInSkillList(0, false);
                // On success, every other button, fairy and unique included, gets the shared
                // cooldown, and this one is disabled until the per-frame enable refresh turns it
                // back on.
                if (m_Skill0stick.CoolDown > 0f)
                {
                    m_Skill1stick.SetPublicCoolDown(PublicCoolDown);
                    m_Skill2stick.SetPublicCoolDown(PublicCoolDown);
                    m_Skill3stick.SetPublicCoolDown(PublicCoolDown);
                    m_FairySkillStict.SetPublicCoolDown(PublicCoolDown);
                    this.mUniqueSkillStick.SetPublicCoolDown(PublicCoolDown);
                    m_Skill0stick.Enable = false;
                }
            }
        }
        // Same flow as slot 0, for slot 1.
        if ((m_Skill1stick.down && !IsAutoFighting) || (this.autoAttackstick == this.m_Skill1stick && this.autoAttackstick != null))
        {
            if (m_Skill1stick.gameObject.activeInHierarchy)
            {
                this.autoAttackstick = null;
                m_iCurrSkill = 1;
                m_Skill1stick.CoolDown = mSkillControl.BeginSkillInSkillList(1, false);
                if (m_Skill1stick.CoolDown > 0f)
                {
                    m_Skill0stick.SetPublicCoolDown(PublicCoolDown);
                    m_Skill2stick.SetPublicCoolDown(PublicCoolDown);
                    m_Skill3stick.SetPublicCoolDown(PublicCoolDown);
                    m_FairySkillStict.SetPublicCoolDown(PublicCoolDown);
                    this.mUniqueSkillStick.SetPublicCoolDown(PublicCoolDown);
                    m_Skill1stick.Enable = false;
                }
            }
        }
        // Same flow as slot 0, for slot 2.
        if ((m_Skill2stick.down && !IsAutoFighting) || (this.autoAttackstick == this.m_Skill2stick && this.autoAttackstick != null))
        {
            if (m_Skill2stick.gameObject.activeInHierarchy)
            {
                this.autoAttackstick = null;
                m_iCurrSkill = 2;
                m_Skill2stick.CoolDown = mSkillControl.BeginSkillInSkillList(2, false);
                if (m_Skill2stick.CoolDown > 0f)
                {
                    m_Skill0stick.SetPublicCoolDown(PublicCoolDown);
                    m_Skill1stick.SetPublicCoolDown(PublicCoolDown);
                    m_Skill3stick.SetPublicCoolDown(PublicCoolDown);
                    m_FairySkillStict.SetPublicCoolDown(PublicCoolDown);
                    this.mUniqueSkillStick.SetPublicCoolDown(PublicCoolDown);
                    m_Skill2stick.Enable = false;
                }
            }
        }
        // Same flow as slot 0, for slot 3.
        if ((m_Skill3stick.down && !IsAutoFighting) || (this.m_Skill3stick == this.autoAttackstick && this.autoAttackstick != null))
        {
            if (m_Skill3stick.gameObject.activeInHierarchy)
            {
                this.autoAttackstick = null;
                m_iCurrSkill = 3;
                m_Skill3stick.CoolDown = mSkillControl.BeginSkillInSkillList(3, false);
                if (m_Skill3stick.CoolDown > 0f)
                {
                    m_Skill0stick.SetPublicCoolDown(PublicCoolDown);
                    m_Skill1stick.SetPublicCoolDown(PublicCoolDown);
                    m_Skill2stick.SetPublicCoolDown(PublicCoolDown);
                    m_FairySkillStict.SetPublicCoolDown(PublicCoolDown);
                    this.mUniqueSkillStick.SetPublicCoolDown(PublicCoolDown);
                    m_Skill3stick.Enable = false;
                }
            }
        }
        // The fairy button follows the same trigger rule but is ignored while the fighter is in
        // the waiting state. It uses slot number 5 for m_iCurrSkill and its icon.
        if ((m_FairySkillStict.down && !IsAutoFighting) || (this.m_FairySkillStict == this.autoAttackstick && this.autoAttackstick != null))
        {
            if (m_FairySkillStict.gameObject.activeInHierarchy)
            {
                if (this.mSkillControl.ActionControl.CurrStatus != (int)FighterState.Watting)
                {
                    this.autoAttackstick = null;
                    m_iCurrSkill = 5;
                    // With no valid fairy entry left, nothing is cast, but autoAttackstick is
                    // still cleared.
                    if (this.mCurFairyIndex >= 0)
                    {
                        bool skillMustValid = true;
                        // Unlike the regular slots, the fairy cast asks the skill controller to
                        // require a valid skill.
                        m_FairySkillStict.CoolDown = this.mSkillControl.BeginSkillInSkillList(this.mCurFairyIndex, skillMustValid);
                        if (m_FairySkillStict.CoolDown > 0f)
                        {
                            m_Skill0stick.SetPublicCoolDown(PublicCoolDown);
                            m_Skill1stick.SetPublicCoolDown(PublicCoolDown);
                            m_Skill2stick.SetPublicCoolDown(PublicCoolDown);
                            m_Skill3stick.SetPublicCoolDown(PublicCoolDown);
                            this.mUniqueSkillStick.SetPublicCoolDown(PublicCoolDown);
                            m_FairySkillStict.Enable = false;
                        }
                    }
                    // After a fairy cast, the button moves on to the next valid fairy entry.
                    // With none left, the index becomes -1, the cooldown display stops, and the
                    // button no longer casts.
                    if (m_FairySkillStict.CoolDown > 0f)
                    {
                        this.mCurFairyIndex = this.GetNextValidFairySkillIndex(this.mCurFairyIndex);
                        if (this.mCurFairyIndex < 0)
                        {
                            m_FairySkillStict.NeedUpdateCoolDown = false;
                            m_FairySkillStict.UpdateCoolDownSchedule(0f, false);
                        }
                        else
                        {
                            m_FairySkillStict.SetRoleSkillIcon(5, this.mSkillControl.FairySkillList[this.mCurFairyIndex].Icon);
                        }
                    }
                }
            }
        }
        // The unique skill also needs CheckPlayUniqueSkill to pass, which covers diamond cost and
        // whether uses remain.
        if ((this.mUniqueSkillStick.down && !IsAutoFighting) || (this.autoAttackstick == this.mUniqueSkillStick && this.autoAttackstick != null))
        {
            if (this.mUniqueSkillStick.gameObject.activeInHierarchy)
            {
                if (this.CheckPlayUniqueSkill())
                {
                    this.autoAttackstick = null;
                    this.m_iCurrSkill = SkillControl.UniqueSkillId;
                    this.mUniqueSkillStick.CoolDown = this.mSkillControl.BeginSkillInSkillList(SkillControl.UniqueSkillId, false);
                    // After a successful cast, the joystick state is reset, the use is reported to
                    // the manager, and the button is hidden until the cooldown check above brings
                    // it back.
                    if (this.mUniqueSkillStick.CoolDown > 0f)
                    {
                        this.m_Joystick.ResetJoyStickState();
                        Client.UniqueSkillManager.SendUseUniqueSkill();
                        this.mUniqueSkillStick.SetActiveWithStickMove(false);
                        // When no further use is allowed, a type other than Disable hides the
                        // button for good. Disable keeps it visible but stops its cooldown
                        // display.
                        if (!Client.UniqueSkillManager.CanContinueUse)
                        {
                            int cost = 0;
                            UniqueSkillType type = Client.UniqueSkillManager.GetOnceCost(out cost);
                            if (type != UniqueSkillType.Disable)
                            {
                                this.mUniqueSkillStick.IsDisplay = false;
                                this.mUniqueSkillStick.gameObject.SetActive(false);
                            }
                            else
                            {
                                this.mUniqueSkillStick.NeedUpdateCoolDown = false;
                                this.mUniqueSkillStick.UpdateCoolDownSchedule(0f, false);
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Ends the cooldown and enables each of the four regular skill buttons except the one at
    /// m_iCurrSkill. When the last cast was the fairy (5) or the unique skill, all four are reset.
    /// The fairy and unique buttons are not touched. Null checks let this run before SetProfession.
    /// </summary>
    public void BrushAllCdStick()
    {
        if (m_Skill0stick != null && m_iCurrSkill != 0)
        {
            m_Skill0stick.CoolDown = 0;
            m_Skill0stick.Enable = true;
        }
        if (m_Skill1stick != null && m_iCurrSkill != 1)
        {
            m_Skill1stick.CoolDown = 0;
            m_Skill1stick.Enable = true;
        }
        if (m_Skill2stick != null && m_iCurrSkill != 2)
        {
            m_Skill2stick.CoolDown = 0;
            m_Skill2stick.Enable = true;
        }
        if (m_Skill3stick != null && m_iCurrSkill != 3)
        {
            m_Skill3stick.CoolDown = 0;
            m_Skill3stick.Enable = true;
        }
    }

    /// <summary>
    /// Must run before Update does anything, since it assigns every skill button and sets
    /// m_bSetSkill at the end. Each slot i is shown with its icon only when SkillList has a
    /// non-null, valid entry at i. Otherwise it is deactivated and IsDisplay is cleared, so
    /// DisplayOperate never shows it again.
    /// </summary>
    public void SetProfession(int profession)
    {
        //技能图标
        m_Skill0stick = GameObject.Find("AttackSkill0").GetComponent<Attackstick>();
        if (mSkillControl.SkillList != null && mSkillControl.SkillList.Length > 0 && mSkillControl.SkillList[0] != null && mSkillControl.SkillList[0].Valid)
        {
            m_Skill0stick.SetRoleSkillIcon(0, mSkillControl.SkillList[0].Icon);
        }
        else
        {
            m_Skill0stick.gameObject.SetActive(false);
            m_Skill0stick.IsDisplay = false;
        }

        m_Skill1stick = GameObject.Find("AttackSkill1").GetComponent<Attackstick>();
        if (mSkillControl.SkillList != null && mSkillControl.SkillList.Length > 1 && mSkillControl.SkillList[1] != null && mSkillControl.SkillList[1].Valid)
        {
            m_Skill1stick.SetRoleSkillIcon(1, mSkillControl.SkillList[1].Icon);
        }
        else
        {
            m_Skill1stick.gameObject.SetActive(false);
            m_Skill1stick.IsDisplay = false;
        }

        m_Skill2stick = GameObject.Find("AttackSkill2").GetComponent<Attackstick>();
        if (mSkillControl.SkillList != null && mSkillControl.SkillList.Length > 2 && mSkillControl.SkillList[2] != null && mSkillControl.SkillList[2].Valid)
        {
            m_Skill2stick.SetRoleSkillIcon(2, mSkillControl.SkillList[2].Icon);
        }
        else
        {
            m_Skill2stick.gameObject.SetActive(false);
            m_Skill2stick.IsDisplay = false;
        }

        m_Skill3stick = GameObject.Find("AttackSkill3").GetComponent<Attackstick>();
        if (mSkillControl.SkillList != null && mSkillControl.SkillList.Length > 3 && mSkillControl.SkillList[3] != null && mSkillControl.SkillList[3].Valid)
        {
            m_Skill3stick.SetRoleSkillIcon(3, mSkillControl.SkillList[3].Icon);
        }
        else
        {
            m_Skill3stick.gameObject.SetActive(false);
            m_Skill3stick.IsDisplay = false;
        }

        // The unique button is shown only when the current scene allows unique skills and the
        // manager allows another use.
        this.mUniqueSkillStick = GameObject.Find("UniqueSkill").GetComponent<Attackstick>();
        if (this.mUniqueSkillStick != null)
        {
            if (UniqueSkillManager.CanUseUniqueSkill(Client.CurrentScene.ID) && Client.UniqueSkillManager.CanContinueUse)
            {
                this.mUniqueSkillStick.SetRoleSkillIcon(SkillControl.UniqueSkillId, this.mSkillControl.UniqueSkillModel.Icon);
                this.mUniqueSkillStick.SetActiveWithStickMove(true);
            }
            else
            {
                this.mUniqueSkillStick.IsDisplay = false;
                this.mUniqueSkillStick.SetActiveWithStickMove(false);
            }
        }

        // The fairy button appears only when at least one valid fairy entry exists. It starts on
        // the lowest valid index.
        m_FairySkillStict = GameObject.Find("FairySkill").GetComponent<Attackstick>();
        if (mSkillControl.FairySkillList != null && mSkillControl.FairySkillList.Length > 0 && this.GetValidFairySkillNum() > 0)
        {
            for (int i = 0; i < this.mSkillControl.FairySkillList.Length; i++)
            {
                if (this.mSkillControl.FairySkillList[i] != null)
                {
                    if (this.mSkillControl.FairySkillList[i].Valid)
                    {
                        this.mCurFairyIndex = i;
                        break;
                    }
                }
            }
            // Moves the layout: the fairy button takes the unique button's current offsets, and
            // the unique button moves to mNewUniqueSkillPos. Its StickMove start and end points
            // are set to the same spot, so its move stays in place.
            AlignMode myAlignMode = this.mUniqueSkillStick.GetComponent<AlignMode>();
            StickMove myStickMove = this.mUniqueSkillStick.GetComponent<StickMove>();
            AlignMode fairyAlignMode = this.m_FairySkillStict.GetComponent<AlignMode>();
            fairyAlignMode.LayoutOffsetX = myAlignMode.LayoutOffsetX;
            fairyAlignMode.LayoutOffsetY = myAlignMode.LayoutOffsetY;
            myAlignMode.LayoutOffsetX = (int)this.mNewUniqueSkillPos.x;
            myAlignMode.LayoutOffsetY = (int)this.mNewUniqueSkillPos.y;
            myStickMove.MoveFrom = this.mNewUniqueSkillPos;
            myStickMove.MoveTo = this.mNewUniqueSkillPos;
            this.m_FairySkillStict.SetRoleSkillIcon(5, this.mSkillControl.FairySkillList[this.mCurFairyIndex].Icon);
        }
        else
        {
            // IsDisplay is cleared so DisplayOperate keeps this button hidden.
            m_FairySkillStict.gameObject.SetActive(false);
            m_FairySkillStict.IsDisplay = false;
        }
        // From here on Update handles input.
        m_bSetSkill = true;
    }

    /// <summary>
    /// Counts entries in FairySkillList that are non-null and valid. For example [valid, null,
    /// invalid, valid] gives 2.
    /// </summary>
    private int GetValidFairySkillNum()
    {
        int validNum = 0;
        for (int i = 0; i < this.mSkillControl.FairySkillList.Length; i++)
        {
            if (this.mSkillControl.FairySkillList[i] != null)
            {
                if (this.mSkillControl.FairySkillList[i].Valid)
                {
                    validNum++;
                }
            }
        }
        return validNum;
    }

    /// <summary>
    /// Returns the first non-null entry after index, or -1 when none follows or index is not below
    /// MaxFairySkillCount. Only valid entries are returned.
    /// </summary>
    private int GetNextValidFairySkillIndex(int index)
    {
        // Starting from -1 scans from index 0. For example, with entries [valid, null, valid] and
        // index 0, the result is 2.
        if (index < SkillControl.MaxFairySkillCount)
        {
            for (int i = index + 1; i < this.mSkillControl.FairySkillList.Length; i++)
            {
                if (this.mSkillControl.FairySkillList[i] != null && this.mSkillControl.FairySkillList[i].Valid)
                {
                    return i;
                }
            }
        }
        return -1;
    }

    /// <summary>
    /// The getter reports m_bSetSkill. The setter shows each skill button only when the value is
    /// true and that button's IsDisplay flag allows it, and it toggles the joystick and attack
    /// button directly. Every stick must already be assigned, so SetProfession has to run first.
    /// </summary>
    public bool DisplayOperate
    {
        get
        {
            return m_bSetSkill;
        }
        set
        {
            m_Skill0stick.gameObject.SetActive(value && m_Skill0stick.IsDisplay);
            m_Skill1stick.gameObject.SetActive(value && m_Skill1stick.IsDisplay);
            m_Skill2stick.gameObject.SetActive(value && m_Skill2stick.IsDisplay);
            m_Skill3stick.gameObject.SetActive(value && m_Skill3stick.IsDisplay);
            this.m_FairySkillStict.gameObject.SetActive(value && this.m_FairySkillStict.IsDisplay);
            this.mUniqueSkillStick.gameObject.SetActive(value && this.mUniqueSkillStick.IsDisplay);
            m_Joystick.gameObject.SetActive(value);
            m_Attackstick.gameObject.SetActive(value);
            // This also turns Update's input handling on or off.
            m_bSetSkill = value;
        }
    }
    /// <summary>
    /// Sends the direction to MoveControl. The other arguments are fixed as 0, null, null and false
    /// for joystick movement.
    /// </summary>
    private void PlayerMove(Vector3 vDir)
    {
        mMoveControl.BeginMove(0, null, vDir, null, false);
    }

    /// <summary>
    /// Releases each stick through its own DestoryAll and drops all references. Init and
    /// SetProfession have to run again before Update or DisplayOperate can use them.
    /// </summary>
    public void DestoryAll()
    {
        if (m_Camera != null) { m_Camera = null; }
        if (m_Camera2D != null) { m_Camera2D = null; }
        if (mMoveControl != null) { mMoveControl = null; }
        if (mComAttackControl != null) { mComAttackControl = null; }
        if (mSkillControl != null) { mSkillControl = null; }

        if (m_Joystick != null)
        {
            m_Joystick.DestoryAll();
            m_Joystick = null;
        }
        if (m_Attackstick != null)
        {
            m_Attackstick.DestoryAll();
            m_Attackstick = null;
        }
        if (m_Skill0stick != null)
        {
            m_Skill0stick.DestoryAll();
            m_Skill0stick = null;
        }
        if (m_Skill1stick != null)
        {
            m_Skill1stick.DestoryAll();
            m_Skill1stick = null;
        }
        if (m_Skill2stick != null)
        {
            m_Skill2stick.DestoryAll();
            m_Skill2stick = null;
        }
        if (m_Skill3stick != null)
        {
            m_Skill3stick.DestoryAll();
            m_Skill3stick = null;
        }
        if (m_FairySkillStict != null)
        {
            m_FairySkillStict.DestoryAll();
            m_FairySkillStict = null;
        }
        if (mUniqueSkillStick != null)
        {
            mUniqueSkillStick.DestoryAll();
            mUniqueSkillStick = null;
        }
    }

    /// <summary>
    /// Set through SetAutoFight. While true, player presses on the stick and buttons are ignored,
    /// but autoAttackstick-driven casts still run.
    /// </summary>
    private bool IsAutoFighting = false;
    /// <summary>
    /// Records the flag and reapplies control visibility. Visibility comes from
    /// IsPlayerControlEnable only.
    /// </summary>
    public void SetAutoFight(bool auto)
    {
        IsAutoFighting = auto;

        ResetPlayerOperator();
    }

    /// <summary>
    /// Whether the player controls are shown and input is handled. It is applied through
    /// ResetPlayerOperator.
    /// </summary>
    bool IsPlayerControlEnable = true;
    public void SwitchPlayerOperator(bool bOp) 
    {
        IsPlayerControlEnable = bOp;
        ResetPlayerOperator();
    }

    /// <summary>
    /// Visibility and input handling follow IsPlayerControlEnable alone, through the DisplayOperate
    /// setter.
    /// </summary>
    private void ResetPlayerOperator()
    {
        DisplayOperate = IsPlayerControlEnable ;
    }

    /// <summary>
    /// Finds the button for a skill model by reference identity, not by equality.
    /// </summary>
    public Attackstick GetAttackstick(ModelSkill ms)
    {
        int skillIndex = -1;
        // A match in SkillList gives its index. Indices 0 to 3 map to the four skill buttons, and
        // a match the switch does not cover returns null.
        for (int index = 0, count = mSkillControl.SkillList.Length; index < count; index++)
        {
            if (System.Object.ReferenceEquals(ms, mSkillControl.SkillList[index]))
            {
                skillIndex = index;
                break;
            }
        }
        // Later checks override earlier ones. A fairy match gives 5 and a unique-model match gives
        // 4, even if the model also appears in SkillList.
        for (int i = 0, count = mSkillControl.FairySkillList.Length; i < count; i++)
        {
            if (System.Object.ReferenceEquals(ms, mSkillControl.FairySkillList[i]))
            {
                skillIndex = 5;
                break;
            }
        }
        if (System.Object.ReferenceEquals(ms, mSkillControl.UniqueSkillModel))
        {
            skillIndex = 4;
        }

        switch (skillIndex)
        {
            case 0:
                {
                    return m_Skill0stick;
                }
            case 1:
                {
                    return m_Skill1stick;
                }
            case 2:
                {
                    return m_Skill2stick;
                }
            case 3:
                {
                    return m_Skill3stick;
                }
            case 4:
                {
                    return mUniqueSkillStick;
                }
            case 5:
                {
                    return m_FairySkillStict;
                }
        }
        return null;
    }

    /// <summary>
    /// Decides whether the unique skill may be cast now, based on the cost type the manager
    /// reports.
    /// </summary>
    private bool CheckPlayUniqueSkill()
    {
        int cost = 0;
        UniqueSkillType type = Client.UniqueSkillManager.GetOnceCost(out cost);
        if (type == UniqueSkillType.Charge)
        {
            // Charge types compare the cost with blue plus red diamonds. For example, cost 50 with
            // 30 blue and 10 red gives 50 > 40, so prompt 5205 is shown and the cast is refused.
            if (cost > Client.BlueDiamond + Client.RedDiamond)
            {
                Client.DoTishiCentreSimple(5205, 1);
                return false;
            }
        }
        else if (type == UniqueSkillType.Disallow || type == UniqueSkillType.Disable)
        {
            // Disallow and Disable both refuse the cast.
            LKDebug.LogError("You can not use Unique Skill anymore!");
            return false;
        }
        // Any other type, or a charge the player can afford, allows the cast.
        return true;
    }

    /// <summary>
    /// Called on the client's experience-level event. It copies the role's level into the movement
    /// controller's data and refreshes the scene's level display. The levelUp argument is not
    /// consulted.
    /// </summary>
    private void RefreshRoleLevel(bool levelUp)
    {
        this.mMoveControl.Data.Level = (SafeInteger)Client.ClientRole.level;
        SceneControl.mSelf.RefreshRoleLevelUI();
    }


}
