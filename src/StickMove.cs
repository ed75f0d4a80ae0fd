/*
 * Slides one skill button between two offsets over Duration seconds, pushing each frame's position
 * to DrawStick, to the AlignMode on the same object and to an optional attached effect. MoveIn and
 * MoveOut each start a linear tween from MoveFrom or MoveTo respectively, cancel the other and
 * reset the elapsed time. Update stops once the time passes Duration, snapping to the end point.
 */
using UnityEngine;

[AddComponentMenu("Scripts/StickMove")]
public class StickMove : MonoBehaviour
{
    /// <summary>
    /// 真实逻辑坐标
    /// </summary>
    public Vector2 MoveFrom;
    /// <summary>
    /// 真实逻辑坐标
    /// </summary>
    public Vector2 MoveTo;
    public float Duration = 1;
    public DrawStick StickDrawer;
    public int IndexInStickDraw;
    public GameObject AttachedEffect;
    public EasyMotion2D.Camera2D EasyMotionCamera;
    private AlignMode mAlignMode;
    private bool mIsMoveIn = false;
    private bool mIsMoveOut = false;
    private float mPassedTime = 0;

    public void MoveIn()
    {
        // A repeated MoveIn during an inward move is ignored; once the move finishes the flags
        // clear, so the next call restarts from MoveFrom.
        if (!mIsMoveIn)
        {
            mIsMoveOut = false;
            mIsMoveIn = true;
            mPassedTime = 0;
            if (AttachedEffect != null)
            {
                AttachedEffect.SetActive(true);
            }
        }
    }
    public void MoveOut()
    {
        if (!mIsMoveOut)
        {
            mIsMoveIn = false;
            mIsMoveOut = true;
            mPassedTime = 0;
            if (AttachedEffect != null)
            {
                AttachedEffect.SetActive(false);
            }
        }
    }

    void Start()
    {
        // Update and UpdateAttachEffectPos both read mAlignMode, so the AlignMode must be on this
        // object.
        mAlignMode = this.GetComponent<AlignMode>();
        UpdateAttachEffectPos(MoveFrom);
    }

    void Update()
    {
        if (mIsMoveIn == false && mIsMoveOut == false)
            return;
        float dt = Time.deltaTime;
        Vector2 newPos = Vector2.zero;
        mPassedTime += dt;
        // Example: with MoveFrom (0, 0), MoveTo (100, 0) and a Duration of 1, the position at 0.25
        // seconds is (25, 0).
        if (mPassedTime < Duration)
        {
            if (mIsMoveIn)
                newPos = (MoveTo - MoveFrom) * (mPassedTime / Duration) + MoveFrom;
            else
                newPos = (MoveFrom - MoveTo) * (mPassedTime / Duration) + MoveTo;
        }
        else
        {
            if (mIsMoveIn)
                newPos = MoveTo;
            else
                newPos = MoveFrom;
            mIsMoveIn = mIsMoveOut = false;
            mPassedTime = 0;
        }

        // The cast truncates toward zero, so 25.7 becomes 25; the effect still receives the
        // unrounded position.
        int newPosX = (int)newPos.x;
        int newPosY = (int)newPos.y;
        StickDrawer.UpdateSkillButtonPos(IndexInStickDraw, newPosX, newPosY);
        mAlignMode.UpdatePos(newPosX, newPosY);

        UpdateAttachEffectPos(newPos);
    }

    void OnEnable()
    {
        // The effect reappears unless a move-out is under way; OnDisable always hides it.
        if (!mIsMoveOut && AttachedEffect != null)
        {
            AttachedEffect.SetActive(true);
        }
    }

    void OnDisable()
    {
        if (AttachedEffect != null)
        {
            AttachedEffect.SetActive(false);
        }
    }

    void UpdateAttachEffectPos(Vector2 newPos)
    {
        if (AttachedEffect != null)
        {
            // Converts bottom-right offsets into camera-centered coordinates shifted by half the
            // AlignMode size, the same sum CalcLayoutPos uses, so the effect lands on the button's
            // center.
            newPos.x = (EasyMotionCamera.screenWidth * 0.5f - newPos.x) - (mAlignMode.CustomWidth * 0.5f);
            newPos.y = (-EasyMotionCamera.screenHeight * 0.5f + newPos.y) + (mAlignMode.CustomHeight * 0.5f);

            AttachedEffect.transform.localPosition = new Vector3(newPos.x, newPos.y, 0);
        }
    }
}
