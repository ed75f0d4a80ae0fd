/*
 * Shows one of three sprites at a given position as a short pop-up. State 1 grows the scale by 0.2
 * each frame up to MaxScale. State 2 holds for KeepShowTime seconds. State 3 hides the effect.
 * Setting Visible switches the renderer, the GameObject and the Working flag together, so hiding
 * also stops Update from running.
 */
using UnityEngine;
using EasyMotion2D;
public class AttackEffect : MonoBehaviour
{
    public long								DisplayTime = 700;
    public float							KeepShowTime = 0.7f;
    public float							MaxScale = 1.55f;
    public EasyMotion2D.Sprite				SBaoji;
    public EasyMotion2D.Sprite				SGeDang;
    public EasyMotion2D.Sprite				SPojia;

    /// <summary>
    /// Indexed by the type passed to PlayEffect: 1 GeDang, 2 Baoji, 3 Pojia. Slot 0 is left empty.
    /// </summary>
    private EasyMotion2D.Sprite[]			mEffectSprite = new EasyMotion2D.Sprite[4];
    private int								m_iWobbleMaxCount = 1;
    private EasyMotion2D.SpriteRenderer		m_sRender;
    private int								m_iStates = 1;
    private bool							m_bWorking = false;
    private int								m_iWobbleCount = 0;
    private float							mWaitime = 0f;
    void Awake()
    {
        m_sRender = GetComponent<EasyMotion2D.SpriteRenderer>();
        mEffectSprite[1] = SGeDang;
        mEffectSprite[2] = SBaoji;
        mEffectSprite[3] = SPojia;
    }
    void Update()
    {
        if (Working)
        {
            if (m_iStates == 1)
            {
                // The growth is per frame, not per second. Starting at 0.2 with MaxScale 1.55, the
                // scale exceeds the limit on the seventh frame (1.6) and is clamped.
                m_sRender.scaleFactor += 0.2f;
                if (m_sRender.scaleFactor > MaxScale)
                {
                    m_sRender.scaleFactor = MaxScale;
                    m_iStates = 2;
                }
            }
            else if (m_iStates == 2)
            {
                mWaitime += Time.deltaTime;
                if (mWaitime > KeepShowTime)
                {
                    mWaitime = 0f;
                    m_iStates = 3;
                }
            }
            else
            {
                // Deactivating the object stops further updates. The state stays 3 until
                // PlayEffect resets it.
                Visible = false;
                
            }
        }
    }
    public void PlayEffect(float x, float y ,int type)
    {
        // Only x and y are replaced, so the current z is kept.
        Vector3 position = transform.position;
        position.x = x;
        position.y = y;
        transform.position = position;
        Visible = true;
        m_sRender.scaleFactor = 0.2f;
        Color c = m_sRender.color;
        c.a = 1.0f;
        m_sRender.color = c;
        m_iStates = 1;
        // Removes the previously attached sprite before attaching the one for this type.
        m_sRender.Clear();

        m_sRender.AttachSprite(mEffectSprite[type]);

    }
    public bool Visible
    {
        get { return gameObject.activeSelf; }
        set
        {
            m_sRender.visible = value;
            gameObject.SetActive(value);
            m_bWorking = value;
        }
    }
    public bool Working
    {
        get { return m_bWorking; }
    }
}
