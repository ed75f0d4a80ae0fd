/*
 * Drives an on-screen touch attack button. Each frame it counts a skill cooldown down, tests
 * touches against a circle around the button and derives press and down states. Cooldown progress,
 * enable state and a press effect go to a shared DrawStick renderer under the slot index that
 * SetRoleSkillIcon records. Until that call sets the index, the cooldown and enable calls to the
 * renderer are skipped. Update advances the cooldown before reading touches, so a button accepts
 * touches on the same frame its cooldown reaches zero.
 */
using System;
using UnityEngine;

public class Attackstick : MonoBehaviour
{
    public bool NeedCheckPressEffect = false;
    private float m_EffectTime = 0.0f;
    public DrawStick GLDrawStick = null;
    public int StickBackIndex = 3;
    public float PressEffectTime = 3f;
    public bool NeedUpdateCoolDown = true;
    private Texture2D MainTexture;
    private float m_CoolDown = 0.0f;
    private float m_TotalCoolDown = 0.0f;
    public Material CoolDownMaterial = null;

    public float ScaleMax = 1f;
    public float ScaleMin = 1f;

    private Texture mBackTexture;
    private string mIconBundleName;

    private bool mEnable = true;
    public bool IsDisplay = true;

    private int mIdx = -1;

    private StickMove mStickMove;

    private bool m_bPressed = false;
    private bool m_bDown = false;

    public bool Enable
    {
        get
        {
            return mEnable;
        }

        set
        {
            // Turning the button off clears both press flags, so a touch held at that moment is
            // not still reported after it is turned back on.
            if (value != mEnable)
            {
                if (!value)
                {
                    m_bDown = false;
                    m_bPressed = false;
                }
                mEnable = value;
            }
        }
    }

    public float CoolDown {
        get{
            return m_CoolDown;
        }
        set {
            m_CoolDown = value;
            // Setting both values starts the progress ratio at 1, which gives a drawn progress of
            // 0 on the next step.
            m_TotalCoolDown = m_CoolDown;
            // UpdateCoolDown skips work once the value is zero, so the renderer is reset here with
            // -1 instead.
            if (value == 0f)
            {
                // 强制置为初始贴图, 否则会延迟
                if (mIdx != -1)
                {
                    GLDrawStick.SetCoolDown(mIdx, -1.0f);
                }
            }
        }
    }
    public bool press { get { return m_bPressed; } }
    public bool down { get { return m_bDown; } set { m_bDown = value; } }

    void Awake()
    {
        // This texture's size sets the hit radius in HitTest; while it is null, no touch ever
        // hits.
        this.mBackTexture = Singleton<Client>.Instance.BundleManager.LoadBundleResource(DrawStick.ResStringArray[StickBackIndex], string.Empty, true, typeof(UnityEngine.Object)) as Texture2D;
        mStickMove = this.GetComponent<StickMove>();
    }
    
    public void SetPublicCoolDown(float fTime)
    {
        // Only starts a cooldown when none is running, so it never shortens or extends an active
        // one.
        if (this.m_CoolDown == 0)
        {
            this.m_CoolDown = fTime;
            this.m_TotalCoolDown = fTime;
        }
    }

    void OnEnable()
    {
        if (mIdx != -1)
        {
            GLDrawStick.SetEnable(mIdx, true);
        }
    }


    void OnDisable()
    {
        if (mIdx != -1)
        {
            GLDrawStick.SetEnable(mIdx, false);
        }
        // Press state is cleared so the button reports nothing after being deactivated.
        m_bDown = m_bPressed = false;
    }

    public void SetRoleSkillIcon(int idx, string icon)
    {
        // An empty icon leaves mIdx at its previous value, which is -1 if no icon was ever set.
        if (!string.IsNullOrEmpty(icon))
        {
            this.mIconBundleName = "Assets/Resources/Textures/UI/SkillIcon/" + icon + ".png";
            MainTexture = Singleton<Client>.Instance.BundleManager.LoadBundleResource(this.mIconBundleName,string.Empty, true, typeof(UnityEngine.Object)) as Texture2D;
            GLDrawStick.SetAttackButton(idx, this.MainTexture);
            this.mIdx = idx;
            GLDrawStick.SetEnable(mIdx, true);
        }
    }



    // Update is called once per frame
    void Update()
    {
        if (NeedUpdateCoolDown)
        {
            UpdateCoolDown();
        }
        // Read once after the countdown, so every later step in this frame sees the same cooldown
        // state.
        bool bCoolDown = IsCoolDown();
        if (!bCoolDown)
        {
            m_TotalCoolDown = 0f;
        }

        if (this.mEnable)
        {
            int touchCount = Input.touchCount;
            int i = 0;
            for (; i < touchCount; ++i)
            {
                Touch touch = Input.GetTouch(i);
                // The first touch inside the circle wins. m_bDown is true only on the first frame
                // of a press and false while it is held.
                if (!bCoolDown && HitTest(touch.position))
                {
                    if (!m_bPressed)
                    {
                        m_bDown = true;
                    }
                    else
                    {
                        m_bDown = false;
                    }
                    m_bPressed = true;
                    break;
                }
            }

            // The loop ran to the end without a break, meaning there were no touches, no hit, or
            // the button is cooling down.
            if (i == touchCount)
            {
                m_bPressed = false;
                m_bDown = false;
            }
        }
        // 按下时立即开始CD
        if (this.m_bDown)
        {
            this.m_CoolDown = this.m_TotalCoolDown;
        }

        if (NeedCheckPressEffect)
        {
            if (PressEffectTime > 0)
            {
                if (m_bPressed)
                {
                    // m_EffectTime rises while pressed and falls after release, clamped to
                    // 0..PressEffectTime. With 3 s and a 0.5 s frame, it takes six frames to fill.
                    if (m_EffectTime < PressEffectTime)
                    {
                        m_EffectTime += Time.deltaTime;
                        if (m_EffectTime > PressEffectTime)
                        {
                            m_EffectTime = PressEffectTime;
                        }
                    }
                }
                else if (m_EffectTime > 0.0f)
                {
                    m_EffectTime -= Time.deltaTime;
                    if (m_EffectTime < 0.0f)
                    {
                        m_EffectTime = 0.0f;
                    }
                }

                if (m_EffectTime > 0)
                {
                    // At ratio 0.5, alpha is 0.65 and the scale is halfway from ScaleMax to
                    // ScaleMin.
                    float fAlpha = Mathf.Lerp(0.3f, 1.0f, m_EffectTime / PressEffectTime);
                    float fValue = Mathf.Lerp(ScaleMax, ScaleMin, m_EffectTime / PressEffectTime);

                    GLDrawStick.SetPressEffect(true, fValue, fAlpha);
                }
                else
                {
                    GLDrawStick.SetPressEffect(false, 0, 0);
                }
            }
            else
            {
                GLDrawStick.SetPressEffect(false, 0, 0);
            }
        }
    }

    //点击检测
    private bool HitTest(Vector3 position)
    {
        if (this.mBackTexture == null) {
            return false;
        }
        // The transform position is read as a 0–1 screen fraction and scaled to pixels.
        float centerX = (transform.position.x) * Screen.width;
        float centerY = (transform.position.y) * Screen.height;

        position.x = position.x - centerX;
        position.y = position.y - centerY;
        float dis1 = mBackTexture.width / 2 * CameraSetting.m_UIScale;
        float dis2 = mBackTexture.height / 2 * CameraSetting.m_UIScale;
        // Compares squared distance with half-width times half-height. For a 128x128 texture at
        // scale 1 the limit is 4096, so touches within 64 px hit.
        if ((position.x * position.x + position.y * position.y) < (dis1 * dis2))
        {
            return true;
        }
        return false;
    }
    public bool IsCoolDown()
    {
        if (this.m_CoolDown > 0)
        {
            return true;
        }
        return false;
    }
    
    public void SetActiveWithStickMove(bool isActive)
    {
        // Goes through the Enable setter so that turning the button off also clears press state.
        this.Enable = isActive;
        if (this.mStickMove != null)
        {
            if (isActive)
            {
                this.mStickMove.MoveIn();
            }
            else
            {
                this.mStickMove.MoveOut();
            }
        }
    }

    /// <summary>
    /// Unlike UpdateCoolDownSchedule, this does nothing unless a cooldown is running.
    /// </summary>
    public void UpdateCoolDown()
    {
        // 在cd中才做
        if (m_CoolDown > 0)
        {
            UpdateCoolDown_Impl(Time.deltaTime, true);
        }
    }

    public void UpdateCoolDownSchedule(float deltaTime, bool needShowCD)
    {
        UpdateCoolDown_Impl(deltaTime, needShowCD);
    }

    private void UpdateCoolDown_Impl(float deltaTime, bool needShowCD){
        this.m_CoolDown -= deltaTime;
        if (m_CoolDown <= 0)
        {
            // Clamps at zero and sends -1 so the renderer returns to its resting look.
            m_CoolDown = 0;
            if (mIdx != -1)
            {
                GLDrawStick.SetCoolDown(mIdx, -1.0f);
            }
        }
        else
        {
            // The drawn progress grows from 0 to 1. With a total of 10 and 2.5 remaining, the
            // ratio is 0.25, giving 0.75.
            float fT = Mathf.Lerp(1, 0, Mathf.Clamp01(m_CoolDown / m_TotalCoolDown));
            if (mIdx != -1)
            {
                GLDrawStick.SetCoolDown(mIdx, fT);
            }
        }
    }

    public Vector3 GetSkillPosRelativeToCamera2D(){
        return GLDrawStick.GetSkillPosRelativeToCamera2D(this.mIdx);
    }

    public void DestoryAll()
    {
        // The icon bundle is released only if its texture loaded, and then the whole GameObject is
        // destroyed.
        if (this.MainTexture != null)
        {
            Singleton<Client>.Instance.BundleManager.DestroyBundle(this.mIconBundleName, false, false, false);
        }
        GameObject.Destroy(gameObject);
    }
}
