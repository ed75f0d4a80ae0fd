/*
 * Shared base for the joysticks: hit-tests a circle of radius FingureRange, scaled by
 * CameraSetting.m_UIScale, around the object's position read as a screen fraction, and exposes
 * Position and Force. Update calls Update_Impl each frame, and subclasses call the base first to
 * zero m_fDistance, so Force is 0 on frames with no accepted touch. The enable hooks keep
 * DrawStick's joystick visibility in step with this component, so GLDrawStick must be assigned
 * before OnEnable runs.
 */
using UnityEngine;

public abstract class JoystickBase : MonoBehaviour
{
    public DrawStick GLDrawStick;
	public float FingureRange = 100.0f;
    public bool Working = true;

    protected Vector2 m_Position = Vector2.zero;
    protected float m_FingureRange = 0.0f;
    protected float m_fDistance = 0.0f;

    public float Force
    {
        get
        {
            return m_fDistance;
        }
    }

	public virtual Vector2 Position
    {
		get
        {
            return m_Position;
        }
	}

    void OnEnable()
    {
        GLDrawStick.SetJoystickEnable(true);
    }
    void OnDisable()
    {
        GLDrawStick.SetJoystickEnable(false);
        ResetJoyStickState();
    }
	void Start () 
    {
        // For example, a FingureRange of 100 at a UI scale of 1.5 gives a radius of 150 pixels.
        m_FingureRange = FingureRange * CameraSetting.m_UIScale;
		// Starts pointing up, at (0, 1), before any touch arrives.
		m_Position.y = 1;
	}

	void Update ()
	{
		Update_Impl ();
	}

	protected virtual void Update_Impl()
	{
        m_fDistance = 0;
    }

	/// <summary>
	/// Comparing squared values avoids a square root, and the test is strict, so a touch exactly on
	/// the radius misses.
	/// </summary>
	protected bool HitTest(float fx, float fy)
	{
		if (PointDistanceSqr (fx, fy) < m_FingureRange * m_FingureRange)
		{
			return true;
		}
		return false;
	}

	protected float PointDistanceSqr(float fx, float fy)
	{
		float centerX = transform.position.x * Screen.width;
		float centerY = transform.position.y * Screen.height;

		fx -= centerX;
		fy -= centerY;

		return (fx * fx + fy * fy ); 
	}

    /// <summary>
    /// Leaves Position at zero rather than Start's (0, 1); the eight-way Position then reports (0,
    /// 1).
    /// </summary>
    public void ResetJoyStickState()
    {
        m_fDistance = 0;
        m_Position = Vector2.zero;
    }

    public void DestoryAll()
    {
        GameObject.Destroy(this.gameObject);
    }
}
