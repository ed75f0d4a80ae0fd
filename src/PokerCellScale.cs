/*
 * Scales and masks a card on a rotating wheel by its horizontal distance from a middle position,
 * and lets drags on the card turn the wheel. OnPress and OnDrag turn horizontal pointer movement
 * into Z rotation of RotationTarget. Release starts a short TweenRotation that is handed to the
 * PokerMiddleCircle on that target. Update recomputes scale through m_Curve and messages Target
 * with this card's PokerCell when the scale first passes 0.65. Momentum and the pressed flag are
 * static, so all instances share them.
 */
using table = net_protocol;
using UnityEngine;

public class PokerCellScale :IgnoreTimeScale
{
    public AnimationCurve m_Curve;
    GameObject go;
    /// <summary>
    /// Setting this also caches the transform and the PokerMiddleCircle, which Update, OnPress and
    /// LateUpdate read, so it must be assigned before those run.
    /// </summary>
    public GameObject RotationTarget
    {
        get
        {
            return go;
        }
        set
        {
            go = value;
            target = go.transform;
            MiddleCircle = go.GetComponent<PokerMiddleCircle>();
        }
    }
    public GameObject Target;
    private Transform target;

    public Vector3 scale = new Vector3(1f, 0f, 0f);

    public float momentumAmount = 525f;


    private Vector3 mOfffset = Vector3.zero;
    private PokerMiddleCircle MiddleCircle;

    public string FunctionName = "OnPokerCellMiddle";

    /// <summary>
    /// Each world unit of horizontal drag becomes this many degrees of wheel rotation.
    /// </summary>
    public static int PositionToRotationRate = 15;

    static Vector3 mMomentum = Vector3.zero;
    static bool mPressed = false;
    private PokerCell mPokerCell;
    private Vector3 mLastPos;
    private Plane mPlane;
    /// <summary>
    /// Starts at -1 until Start or OnEnable reads the parent's Z angle; Update compares the wheel
    /// angle against it to detect movement.
    /// </summary>
    private float lastRotationZ = -1f;
    private UISprite mMaskSprite;
    /// <summary>
    /// Limits the message to Target to one per pass; it is cleared whenever Update skips.
    /// </summary>
    private bool mHaveSendMessage = false;

    void Start()
    {
        // Must be fetched before AddMaskSprite, which borrows the card's atlas.
        mPokerCell = GetComponent<PokerCell>();
        lastRotationZ = transform.parent.localEulerAngles.z;
        AddMaskSprite();
        RefreshScaleByCurve();
    }

    public void AddMaskSprite(bool isImmediate = true)
    {
        if (mMaskSprite == null)
        {
            mMaskSprite = NGUITools.AddWidget<UISlicedSprite>(gameObject);
            mMaskSprite.atlas = mPokerCell.LeftTopNum.atlas;
            mMaskSprite.spriteName = "alpha_mengban";
        }
        Bounds b = NGUIMath.CalculateRelativeWidgetBounds(transform);
        mMaskSprite.transform.localScale = b.size;
        if (isImmediate)
        {
            Color c = mMaskSprite.color;
            c.a = 1;
            mMaskSprite.color = c;
            GameObjectOperator.SetGameObjectActive(mMaskSprite);
        }
        else
        {
            Color c = mMaskSprite.color;
            c.a = 0;
            mMaskSprite.color = c;
            c.a = 1;
            GameObjectOperator.SetGameObjectActive(mMaskSprite);
            TweenColor.Begin(mMaskSprite.gameObject, 0.3f, c);
        }
    }

    private void OnEnable()
    {
        if (transform.parent == null)
        {
            return;
        }
        lastRotationZ = transform.parent.localEulerAngles.z;
    }
    /// <summary>
    /// 部分牌当它经过中心点时，需要放大，在提示可以组合
    /// </summary>
    bool IsInScaleRange()
    {
        Vector3 pos = transform.position;
        // A card left of x = 0 or of LeftFirstPosX, or above RightFirstPosY, is out of range.
        if (pos.x < 0)
        {
            return false;
        }
        if(pos.x < PokerMainUIController.LeftFirstPosX || pos.y > PokerMainUIController.RightFirstPosY)
        {
            return false;
        }
        return true;
    }
	/// <summary>
	/// Monitor the scale and release the event at the appropriate value.
	/// </summary>
    void Update()
    {
        float curAngle = target.localEulerAngles.z;
        // && binds tighter than ||, so Update skips when the card is out of range and the angle is
        // unchanged, or whenever the middle circle's rotation tween is running. Example: a card
        // out of range whose wheel just turned is still rescaled.
        if (!IsInScaleRange() && lastRotationZ == curAngle || MiddleCircle.GetComponent<TweenRotation>().enabled)
        {
            mHaveSendMessage = false;
            return;
        }
        lastRotationZ = curAngle;
        RefreshScaleByCurve();
    }

    void RefreshScaleByCurve()
    {
        // t is the distance from MiddlePosX divided by RightFirstPosY minus MiddlePosX. The curve
        // value s sets mask alpha to 1 - s and scale to 0.6 + 0.1 s. Example: s = 1 gives a clear
        // mask and scale 0.7; s = 0.5 gives exactly 0.65, which does not pass the threshold, so no
        // message is sent.
        float x = transform.position.x;
        float bottom = PokerMainUIController.RightFirstPosY - PokerMainUIController.MiddlePosX;
        float t = System.Math.Abs(x - PokerMainUIController.MiddlePosX) / bottom;
        float s = m_Curve.Evaluate(t);
        float maskAlpha = 1f - s;
        Color col = mMaskSprite.color;
        col.a = maskAlpha;
        mMaskSprite.color = col;
        float scale = 0.6f + s * 0.1f;
        if (scale > 0.65f && mHaveSendMessage == false)
        {
            Target.SendMessage(FunctionName, mPokerCell, SendMessageOptions.DontRequireReceiver);
            mHaveSendMessage = true;
        }
        // Only x and y change; z keeps its value.
        Vector3 localScale = transform.localScale;
        localScale.x = scale;
        localScale.y = scale;
        transform.localScale = localScale;
    }

    public void RefreshScale()
    {
        if (mPokerCell == null)
        {
            return;
        }
        // The -1250 offsets cancel, so (x2, y2) is the local position rotated by lastRotationZ
        // degrees, and angle1 is its angle from the vertical in degrees. Within 2 degrees the card
        // counts as centred: it tweens to 0.7 and its mask fades out. Otherwise it tweens to 0.6.
        // Example: local (0, 500) at angle 0 gives x2 = 0 and angle1 = 0, so the card is centred.
        float angle = (float)(lastRotationZ * System.Math.PI / 180d);
        float y = gameObject.transform.localPosition.x;
        float x = (float)((gameObject.transform.localPosition.y) + (-1250));
        float y1 = 0f;
        float x1 = -1250f;

        float x2 = (float)(y1 + (y - y1) * System.Math.Cos(angle) - (x - x1) * System.Math.Sin(angle));
        float y2 = (float)(x1 + (y - y1) * System.Math.Sin(angle) + (x - x1) * System.Math.Cos(angle)) - x1;
        float radius = (float)(System.Math.Abs(x2 / y2));
        double angle1 = System.Math.Atan(radius) * 180 / System.Math.PI;
        if (angle1 < 2 && y2 > x1)
        {
            Target.SendMessage(FunctionName, mPokerCell, SendMessageOptions.DontRequireReceiver);
            TweenScale.Begin(gameObject, 0.3f, new Vector3(0.7f,0.7f,0f));
            mPokerCell.RemoveMaskSprite(false);
        }
        else
        {
            TweenScale.Begin(gameObject, 0.3f, new Vector3(0.6f,0.6f,0f));
            // A mask that is already active at full alpha is left alone, since
            // AddMaskSprite(false) would restart it from alpha 0.
            if (mPokerCell.MaskSprite != null)
            {
                if (mPokerCell.MaskSprite.gameObject.activeSelf)
                {
                    if (mPokerCell.MaskSprite.color.a == 1)
                    {
                        return;
                    }
                }
            }
            mPokerCell.AddMaskSprite(false);
        }
    }


    /// <summary>
    /// Record the touch.
    /// </summary>

    void OnPress(bool pressed)
    {
        mPressed = pressed;

        if (pressed)
        {
            // Pressing stops the middle circle's update, clears the accumulated drag and momentum,
            // and halts any running rotation tween.
            PokerMainUIController.IsDeactiveChild = false;
            MiddleCircle.mUpdate = false;
            mOfffset = Vector3.zero;
            mMomentum = Vector3.zero;
            TweenRotation t = RotationTarget.GetComponent<TweenRotation>();
            if (t != null) t.enabled = false;

            // The current hit needs to be saved in order to drag along its plane
            mLastPos = UICamera.lastHit.point;

            // Dragging by the object's own plane, not the world plane of the collider
            Transform tr = UICamera.lastCamera.transform;
            mPlane = new Plane(tr.rotation * Vector3.back, mLastPos);
        }
        else
        {
            Debug.LogWarning(mOfffset);
            // On release the wheel tweens for 0.2 s past its current angle by a further third of
            // the rotation the accumulated drag produced. Example: an x offset of 2 turned it by
            // -30 degrees, so the tween adds another -10.
            TweenRotation tr = TweenRotation.Begin(target.gameObject, 0.2f, Quaternion.AngleAxis((target.transform.localEulerAngles.z - mOfffset.x * PositionToRotationRate / 3), Vector3.forward));
            MiddleCircle.SetTweenRotationCallback(tr);
        }
    }

    /// <summary>
    /// Drag the object along the plane.
    /// </summary>

    private void OnDrag(Vector2 delta)
    {
        if (RotationTarget == null)
        {
            return;
        }

        // The pointer is projected onto the plane saved at press, so motion is measured in the
        // camera-facing plane through the first hit point.
        Ray ray = UICamera.lastCamera.ScreenPointToRay(UICamera.lastTouchPosition);
        float dist = 0f;

        if (mPlane.Raycast(ray, out dist))
        {
            Vector3 currentPos = ray.GetPoint(dist);
            Vector3 offset = currentPos - mLastPos;
            mLastPos = currentPos;
            MiddleCircle.Offset = offset;

            // Adjust the momentum
            mMomentum = Vector3.Lerp(mMomentum, offset * (realTimeDelta * momentumAmount), 0.5f);

            mOfffset += offset;
            RotationTarget.transform.localEulerAngles += new Vector3(0f, 0f,-(offset.x * PositionToRotationRate));
        }
    }
    /// <summary>
    /// Spring the object's momentum over time.
    /// </summary>

    void LateUpdate()
    {
        float delta = UpdateRealTimeDelta();

        if (target == null) return;

        // After release, momentum decays through SpringDampen with strength 9, and each step adds
        // to mOfffset; the 0.0001 threshold stops once momentum is negligible.
        if (!mPressed && mMomentum.magnitude > 0.0001f)
        {
            MiddleCircle.mUpdate = false;
            Vector3 offset = NGUIMath.SpringDampen(ref mMomentum, 9f, delta);
            mOfffset += offset;
        }
    }
}
