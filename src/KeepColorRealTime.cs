/*
 * Holds a sprite's colour by rewriting the renderer colour in the animation's MATERIAL0 update
 * hook while enabled. Begin sets the colour and an optional timeout; End or the timeout disables
 * the component and restores white.
 */
using UnityEngine;
using EasyMotion2D;

public class KeepColorRealTime : MonoBehaviour
{
    bool mIsExclusive = false;

    EasyMotion2D.SpriteRenderer mSpriteRenderer;
    SpriteAnimation mSpriteAnim;

    Color mKeepingColor = Color.white;

    /*
     @duration 若小于0，则一直维持，需要调用End来停止
     @isExclusive 若为true则不会取消已由其他调用者开始的颜色维持
     */
    public void Begin(Color color, float duration = -1f, bool isExclusive = false)
    {
        // A non-exclusive Begin is ignored while an exclusive hold is active; any other call
        // replaces the current hold.
        if (!mIsExclusive || (mIsExclusive && isExclusive))
        {
            mKeepingColor = color;

            enabled = true;

            // Drops any pending DisableSelf so an earlier timeout cannot end this hold.
            CancelInvoke();

            if (duration > 0f)
            {
                Invoke("DisableSelf", duration);
            }

            mIsExclusive = isExclusive;
        }
    }

    public void End()
    {
        // An exclusive hold ends only by its timeout or by disabling the component.
        if (!mIsExclusive)
        {
            DisableSelf();
        }
    }

    void DisableSelf()
    {
        enabled = false;
        mIsExclusive = false;
        mSpriteRenderer.color = Color.white;
    }

    void ColorUpdateHandler(SpriteAnimation spriteAnim)
    {
        if (enabled)
        {
            mSpriteRenderer.color = mKeepingColor;
        }
    }

    void Awake()
    {
        mSpriteRenderer = GetComponent<EasyMotion2D.SpriteRenderer>();
        mSpriteAnim = GetComponent<SpriteAnimation>();

        mSpriteAnim.AddComponentUpdateHandler(SpriteAnimationComponentUpdateType.MATERIAL0, ColorUpdateHandler);
    }

    void OnDestroy()
    {
        mSpriteAnim.RemoveComponentUpdateHandler(SpriteAnimationComponentUpdateType.MATERIAL0, ColorUpdateHandler);
    }

    void OnDisable()
    {
        DisableSelf();
    }
}
