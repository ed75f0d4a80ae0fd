/*
 * Keeps a 2D camera centred on this object inside the level's move range and scrolls two
 * background layers with it. Awake reads the range and the "Middle" and "Far" layer objects,
 * places the camera, and snaps it straight onto the object when Working is set. After that, each
 * Update first moves the camera and then repositions the layers from the new camera position. The
 * horizontal axis follows at a capped speed and snaps to the object once its full screen-width
 * window fits the range. The vertical axis eases toward a goal that stays between 0 and
 * DepthRangeDefine.NearPixelRange.Range. One static callback, shared by all instances, is told
 * when a camera controller is enabled or disabled.
 */
using UnityEngine;
using EasyMotion2D;

public class CameraControl : MonoBehaviour
{
    /// <summary>
    /// Receives true on enable and false on disable, with the camera centre stored at that moment.
    /// </summary>
    public delegate void OnWorkStateHandle(bool bActive, Vector3 pos);

    private static OnWorkStateHandle mWorkHandle = null;
    /// <summary>
    /// Stores a single listener, so each call replaces the previous one rather than adding to it.
    /// </summary>
    public static void RegiestWorkHandle(OnWorkStateHandle handle)
    {
        mWorkHandle = handle;
    }

    private void OnEnable()
    {
        if (mWorkHandle != null)
        {
            mWorkHandle(true, m_vCurrentCameraPos);
        }
    }

    private void OnDisable()
    {
        if (mWorkHandle != null)
        {
            mWorkHandle(false, m_vCurrentCameraPos);
        }
    }

    private Camera2D m_Camera2D;
    private MoveRange m_Range;
    private MoveControl m_MoveControl;

    /// <summary>
    /// Camera centre in world units; every routine here reads and writes it before copying it to
    /// the Camera2D transform.
    /// </summary>
    private Vector3 m_vCurrentCameraPos = Vector3.zero;

    /// <summary>
    /// Added to the mover's horizontal speed so the camera can close a gap the object opens while
    /// moving at full speed.
    /// </summary>
    public float AddSpeed = 8.0f;
    
    private Transform m_MiddleTrans;
    private float m_fMiddleScrollSpeedX;
    private float m_fMiddleScrollSpeedY;

    private Transform m_FarTrans;

    private ActionControl mActionControl = null;

    public bool Working = true;

    void Awake()
    {
        m_MoveControl = GetComponent<MoveControl>();
        mActionControl = GetComponent<ActionControl>();
        m_Camera2D = GameObject.Find("Camera2D").GetComponent<Camera2D>();
        // InitMapDate must run first because InitCamera and RedressCamera read m_Range.
        InitMapDate();
        InitCamera();
        SceneMove();
        if (Working)
        {
            RedressCamera();
        }
        ScreenShake shake = m_Camera2D.GetComponent<ScreenShake>();
        if (null != shake)
        {
            shake.SetHandle();
        }
        gameObject.AddComponent< RoleUpgradeEffectController>();
     
    }

    /// <summary>
    /// A missing "Middle" or "Far" object only logs a message; SceneMove then skips all layer
    /// updates until both are present.
    /// </summary>
    public void InitMapDate()
    {
        m_Range = LevelMgr.gMoveRange;
        GameObject middle = GameObject.Find("Middle");
        if (middle == null)
        {
            Debug.Log("need a scene load");
        }
        else
        {
            m_MiddleTrans = middle.transform;
            m_fMiddleScrollSpeedX = middle.GetComponent<Scroll>().m_ScrollSpeedX;
            m_fMiddleScrollSpeedY = middle.GetComponent<Scroll>().m_ScrollSpeedY;
        }
        GameObject far = GameObject.Find("Far");
        if (far == null)
        {
            Debug.Log("need a scene load");
        }
        else
            m_FarTrans = far.transform;

    }

    void Update()
    {
        if (Working)
        {
            CameraMove();
            SceneMove();
        }
    }

    /// <summary>
    /// Puts the camera's left edge on the range's left bound. For example, left 0 and screenWidth
    /// 1280 give x = 640. The y value is the object's y, raised to at least half the screen height
    /// so the bottom edge never drops below 0.
    /// </summary>
    public void InitCamera()
    {
        float currentPos_x = m_Range.left + m_Camera2D.screenWidth / 2;
        float currentPos_y = transform.position.y;
        if (transform.position.y < m_Camera2D.screenHeight / 2)
        {
            currentPos_y = m_Camera2D.screenHeight / 2;
        }
        m_vCurrentCameraPos.x = currentPos_x;
        m_vCurrentCameraPos.y = currentPos_y;
        m_Camera2D.transform.position = m_vCurrentCameraPos;
    }

    /// <summary>
    /// Snaps the camera onto the object, clamped to the range on both axes. If the range is
    /// narrower than the screen, the right-side clamp runs last and wins.
    /// </summary>
    public void RedressCamera()
    {
        //设置左侧位置
        float currentPos_x = transform.position.x;
        if (transform.position.x - m_Range.left < m_Camera2D.screenWidth / 2)
        {
            currentPos_x = m_Range.left + m_Camera2D.screenWidth / 2;
        }

        //设置右侧位置
        if (m_Range.right - transform.position.x < m_Camera2D.screenWidth / 2)
        {
            currentPos_x = m_Range.right - m_Camera2D.screenWidth / 2;
        }

        float currentPos_y = transform.position.y;
        //设置下位置
        if (null != m_Range)
        {
            // The top limit is tested first, so the bottom clamp only applies when the top edge is
            // already inside the limit.
            if (currentPos_y + m_Camera2D.screenHeight / 2 > DepthRangeDefine.NearPixelRange.Range)
            {
                currentPos_y = DepthRangeDefine.NearPixelRange.Range - m_Camera2D.screenHeight / 2;
            }
            else if (null != m_Range && currentPos_y - m_Camera2D.screenHeight / 2 < 0)
            {
                currentPos_y = m_Camera2D.screenHeight / 2;
            }
        }
        m_vCurrentCameraPos.x = currentPos_x;
        m_vCurrentCameraPos.y = currentPos_y;
        m_Camera2D.transform.position = m_vCurrentCameraPos;

        SceneMove();
    }

    /// <summary>
    /// Clamps the horizontal move each frame to at most (Speed_Xdir + AddSpeed) * deltaTime. For
    /// example, 200 + 8 at 0.02 s gives 4.16 units per frame, and the step is trimmed so the screen
    /// edge stops exactly on the range bound.
    /// </summary>
    private void CameraMove()
    {
        float preCurrentPos_x = m_vCurrentCameraPos.x;
        float preCurrentPos_y = m_vCurrentCameraPos.y;

        float move_x_delta = (m_MoveControl.Speed_Xdir + AddSpeed) * Time.deltaTime;
        // The rightward step is also taken when the camera's left edge is already past the left
        // bound, which pushes it back inside.
        if (((transform.position.x - preCurrentPos_x > move_x_delta)
            && (preCurrentPos_x + m_Camera2D.screenWidth / 2) < m_Range.right)
            || (preCurrentPos_x - m_Camera2D.screenWidth / 2 < m_Range.left))
        {
            if (preCurrentPos_x + move_x_delta + m_Camera2D.screenWidth / 2 > m_Range.right)
            {
                move_x_delta = m_Range.right - preCurrentPos_x - m_Camera2D.screenWidth / 2;
            }
            preCurrentPos_x += move_x_delta;
        }
        else if ((preCurrentPos_x - transform.position.x > move_x_delta)
            && preCurrentPos_x - m_Camera2D.screenWidth / 2 > m_Range.left)
        {

            if (preCurrentPos_x - move_x_delta - m_Camera2D.screenWidth / 2 < m_Range.left)
            {
                move_x_delta = preCurrentPos_x - m_Camera2D.screenWidth / 2 - m_Range.left;
            }
            preCurrentPos_x -= move_x_delta;
        }
        else if (((transform.position.x + m_Camera2D.screenWidth / 2) <= m_Range.right)
            && (transform.position.x - m_Camera2D.screenWidth / 2 >= m_Range.left))
        {
            // The camera is set onto the object only when the gap is within one step and a full
            // screen around the object fits the range; otherwise x does not change this frame.
            preCurrentPos_x = transform.position.x;
        }


        if (null != m_Range)
        {
            // Aims at the object's raised height, not at its feet.
            float hostHeight = transform.position.y + mActionControl.ObjectHeight;

            // If a full screen fits around hostHeight it becomes the goal; otherwise the goal is
            // pinned to the top or bottom limit on the side the object lies.
            if (((hostHeight + m_Camera2D.screenHeight / 2) <= DepthRangeDefine.NearPixelRange.Range)
                && (hostHeight - m_Camera2D.screenHeight / 2 >= 0))
            {
                preCurrentPos_y = hostHeight;
            }
            else
            {
                if ((hostHeight > preCurrentPos_y) && (preCurrentPos_y + m_Camera2D.screenHeight / 2 < DepthRangeDefine.NearPixelRange.Range))
                {
                    preCurrentPos_y = DepthRangeDefine.NearPixelRange.Range - m_Camera2D.screenHeight / 2;
                }
                else if (hostHeight < preCurrentPos_y && (preCurrentPos_y - m_Camera2D.screenHeight / 2 > 0))
                {
                    preCurrentPos_y = m_Camera2D.screenHeight / 2;
                }
            }
        }
        
        // X takes its new value at once, while Y below only moves partway toward its goal.
        m_vCurrentCameraPos.x = preCurrentPos_x;

        if (!Mathf.Approximately(m_vCurrentCameraPos.y, preCurrentPos_y))
        {
            float direction = preCurrentPos_y > m_vCurrentCameraPos.y ? 1.0f : -1.0f;
            // The vertical speed comes from the mover's current move model, so the camera rises or
            // falls at the object's own vertical pace.
            float delta = direction * m_MoveControl.GetCurrentMoveModel().MoveY_Speed;
            float move_y_delta = delta * Time.deltaTime;

            if (preCurrentPos_y > m_vCurrentCameraPos.y)
            {
                // Min and Max stop the step at the goal, so a large deltaTime cannot overshoot it.
                m_vCurrentCameraPos.y = Mathf.Min(m_vCurrentCameraPos.y + move_y_delta, preCurrentPos_y);
            }
            else
            {
                m_vCurrentCameraPos.y = Mathf.Max(m_vCurrentCameraPos.y + move_y_delta, preCurrentPos_y);
            }
        }
        m_Camera2D.transform.position = m_vCurrentCameraPos;
    }

    private void SceneMove()
    {
        if (null == m_MiddleTrans || null == m_FarTrans)
            return;
        Vector3 newMidd = m_MiddleTrans.position;
        // The middle layer's x is the camera's left edge scaled by its scroll factor, and its y is
        // the bottom edge scaled and kept within 0 to 20.
        newMidd.x = (m_vCurrentCameraPos.x - m_Camera2D.screenWidth * 0.5f) * m_fMiddleScrollSpeedX;
        newMidd.y = Mathf.Clamp((m_vCurrentCameraPos.y - m_Camera2D.screenHeight * 0.5f) * m_fMiddleScrollSpeedY, 0, 20);
        if (null != m_MiddleTrans)
        {
            m_MiddleTrans.position = newMidd;
        }

        Vector3 newFar = m_FarTrans.position;
        // The far layer's x tracks the camera's left edge one to one.
        newFar.x = m_vCurrentCameraPos.x - m_Camera2D.screenWidth * 0.5f;
        if (null != m_FarTrans)
        {
            m_FarTrans.position = newFar;
        }
    }
}
