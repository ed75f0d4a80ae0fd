/*
 * Base behaviour for animated city sprites. It keeps three clip names (two idles and a run), plays
 * them on the attached SpriteAnimation, and moves the object toward a stop point at a fixed speed.
 * While moving it flips the sprite to face the direction of travel and refreshes its sort depth.
 * Callers load clips with InitClip, then call BeginMove, which clamps the target into the move
 * range and starts the run; Update moves the object each frame and returns to idle 1 when a
 * non-looping clip has finished. When InitNpcAI has attached an NpcAIController, Update runs that
 * controller first and skips the clip-name checks.
 */
using UnityEngine;
using EasyMotion2D;

public class CityObject : MonoBehaviour 
{
    protected SpriteRenderer RenderObject;

    /// <summary>
    /// Reset from LevelMgr.gMoveRange on each UpdateDepth call; BeginMove clamps targets against
    /// it, so it depends on an earlier UpdateDepth or a direct assignment.
    /// </summary>
    public MoveRange m_Range;
	
    private SpriteRenderer m_sRender;
	private SpriteAnimation	m_sAnimation;

	/// <summary>
	/// Length of the current clip, set by SetCurrentAnim; Move compares it with m_fCurrentTime.
	/// </summary>
	private float m_fLength = 0;
	private float m_fCurrentTime = 0;
  	private string m_strCurrAnimation;
  	
  	private string m_strIdle1;
  	private string m_strIdle2;
  	private string m_strRun;

    /// <summary>
    /// Units per second along the unit direction vector; InitNpcAI overrides it.
    /// </summary>
    private float m_fSpeed = 200;
  	private bool m_bMoving = false;
  	
  	private Point m_pStopPoint = null;
    public float m_fDirX = 0;
	public float m_fDirY = 0;
    public bool Moving
    {
        get { return m_bMoving; }
        set { m_bMoving = value; }
    }

    /// <summary>
    /// Horizontal scale used for facing: an x of -1 mirrors the sprite to face left.
    /// </summary>
    private Vector2 m_v2Left = new Vector2(-1, 1);
    private Vector2 m_v2Right = new Vector2(1, 1);

    private NpcAIController mNpcAI;

    private Equip mEquip = new Equip();
    public bool m_ReceiveClickEvent = true;

    public void SetDefaultEquip(string strBody, string strWeapon)
    {
		mEquip.SetDefault(strBody, strWeapon);
    }

    public void SetEquip(string strBody, string strWeapon)
    {
		mEquip.SetEquip(strBody, strWeapon);
    }
	
    public void InitNpcAI(Vector3 initPos, float speed, float minTime, float maxTime, int radius)
    {
    	m_fSpeed = speed;
    	
    	mNpcAI = new NpcAIController();
        mNpcAI.InitData(this, initPos, minTime, maxTime, radius);
    }
  
    /// <summary>
    /// Names are taken from the clips as passed, before mEquip.Change may substitute them.
    /// </summary>
    public void InitClip(SpriteAnimationClip clip1, SpriteAnimationClip clip2, SpriteAnimationClip clip3, float scale)
	{
 		if (clip1 != null)
 		{
	    	m_strIdle1 = clip1.name;
	   	}

 		if (clip2 != null)
 		{
	    	m_strIdle2 = clip2.name;
	   	}
	   	
 		if (clip3 != null)
 		{
	    	m_strRun = clip3.name;
	   	}

  		// The scale factor is applied only when the renderer is first fetched here, so a renderer
  		// already fetched by SetDir or an earlier call keeps its old scale.
  		if (m_sRender == null)
  		{
  			m_sRender = this.GetComponent<SpriteRenderer>();
           	m_sRender.scaleFactor = scale;
  		}
  		
  		if (m_sAnimation == null)
  		{
			m_sAnimation = this.GetComponent<SpriteAnimation>();
  		}
  		
  		// Clear removes all earlier clips, so the animation holds only this set.
  		m_sAnimation.Clear();
  		
	   	if (clip1 != null)
	   	{
    		clip1 = mEquip.Change(clip1);
    		m_sAnimation.AddClip(clip1, clip1.name);
    	}

	   	if (clip2 != null)
	   	{
    		clip2 = mEquip.Change(clip2);
    		m_sAnimation.AddClip(clip2, clip2.name);
    	}
    	
	   	if (clip3 != null)
	   	{
    		clip3 = mEquip.Change(clip3);
    		m_sAnimation.AddClip(clip3, clip3.name);
    	}
    	
    	PlayIdle1();

        UpdateDepth();
	}
	
	public void SetCurrentAnim(string strAnim)
	{
		m_strCurrAnimation = strAnim;
		// The clip length is looked up only when at least one clip exists; the timer restarts so
		// Move measures elapsed time from zero.
		if (m_sAnimation.GetClipCount()>0)
		{
			m_fLength = m_sAnimation[strAnim].length;
			m_fCurrentTime = 0;
		}
	}
	
	public void PlayAnim(string strAnim)
	{
	    // A null or empty name is ignored, so an unset clip leaves the current animation playing.
	    if (!string.IsNullOrEmpty(strAnim))
	    {
    		m_sAnimation.StopAll();
            m_sAnimation.UpdateInternal(0);
    		m_sAnimation.Play(strAnim);
    		m_sAnimation.CalculateData();
    		SetCurrentAnim(strAnim);
    	}
    }
	
	public void PlayIdle1()
	{
		PlayAnim(m_strIdle1);
	}
	
	public void PlayIdle2()
	{
		PlayAnim(m_strIdle2);
	}
	
	public void PlayerRun()
	{
		PlayAnim(m_strRun);
	}
	
	public void Idle1()
	{
		// Unlike PlayIdle1, this also stops movement.
		m_bMoving = false;
		PlayIdle1();
	}
	
	public void Idle2()
	{
		m_bMoving = false;
		PlayIdle2();
	}
	
	public void Run()
	{
		m_bMoving = true;
		
		SetDir();
		
		PlayerRun();
	}
	
	/// <summary>
	/// The caller's Point object is modified in place.
	/// </summary>
	public void BeginMove(Point pt)
	{
		m_pStopPoint = pt;
		
		// A target outside the range is pulled 20 units inside the crossed edge; e.g. left 0 and x
		// -15 give x 20. top is the upper y bound and bottom the lower one.
		if (m_pStopPoint.x < m_Range.left)
		{
			m_pStopPoint.x = m_Range.left + 20;
		}
		   
		if (m_pStopPoint.x > m_Range.right)
		{
			m_pStopPoint.x = m_Range.right - 20;
		}
		
		if (m_pStopPoint.y > m_Range.top)
		{
			m_pStopPoint.y = m_Range.top - 20;
		}
		
		if (m_pStopPoint.y < m_Range.bottom)
		{
			m_pStopPoint.y = m_Range.bottom + 20;
		}
		
		Run();
	}

    public Point GetPos()
    {
    	Point pt = new Point();
    	pt.x = transform.position.x;
    	pt.y = transform.position.y;
    	
    	return pt;
    }

	public void SetDir(float fx,float fy)
	{
		// A zero vector keeps the previous direction, and a purely vertical direction (fx 0) keeps
		// the current facing.
		if ( (fx == 0) && (fy == 0 ) )
		{
			return;
		}

		m_fDirX = fx;
		m_fDirY = fy;

		if (m_sRender == null)
		{
			m_sRender = GetComponent<SpriteRenderer>();
		}

		if (m_fDirX > 0.0f)
		{
			m_sRender.localScale = m_v2Right;
		}
		else if (m_fDirX < 0.0f)
		{
			m_sRender.localScale = m_v2Left;
		}
	}
	
	public void SetDir()
	{
		if (m_pStopPoint != null)
		{
			float fx = 0;
			float fy = 0;
			
			// Normalizes the offset to the target; e.g. offset (30, 40) has length 50, which gives
			// direction (0.6, 0.8). Run computes this once, so the direction stays fixed for the
			// whole move.
			float fDx = m_pStopPoint.x - transform.position.x;
			float fDy = m_pStopPoint.y - transform.position.y;
			
			float fLength = Mathf.Sqrt(fDx * fDx + fDy * fDy);
			
			fx = fLength == 0 ? 0 : fDx /fLength;
			fy = fLength == 0 ? 0 : fDy/fLength;
			
			SetDir(fx,fy);
		}
	}
	
	public void Update()
	{
        // With an NPC AI the clip-name checks are skipped; otherwise all three names must be set
        // before movement or the idle fallback runs.
        if (mNpcAI != null)
        {
        	mNpcAI.Update();
        	Move();
        	return;
        }

		if (string.IsNullOrEmpty(m_strIdle1))
		{
			return;
		}
		
		if (string.IsNullOrEmpty(m_strIdle2))
		{
			return;
		}

		if (string.IsNullOrEmpty(m_strRun))
		{
			return;
		}
		
		Move();
	}

	private void Move()
	{
		if (m_bMoving && (m_pStopPoint != null))
		{
			float fx = 0;
			float fy = 0;
			float fDeltaTime = Time.deltaTime;

			// The step is direction × speed × frame time; at 200 and 0.02 s, direction (0.6, 0.8)
			// gives (2.4, 3.2).
			fx = m_fDirX * m_fSpeed * fDeltaTime;
			fy = m_fDirY * m_fSpeed * fDeltaTime;
			
			// An axis that would reach or pass the stop point is cut to land exactly on it, so the
			// object does not overshoot.
			if ((m_fDirX > 0.0f) && (transform.position.x + fx >= m_pStopPoint.x) || (m_fDirX < 0.0f) && (transform.position.x + fx <= m_pStopPoint.x))
			{
				fx = m_pStopPoint.x - transform.position.x;
			}

			if ((m_fDirY > 0.0f) && (transform.position.y + fy >= m_pStopPoint.y) || (m_fDirY < 0.0f) && (transform.position.y + fy <= m_pStopPoint.y))
			{
				fy = m_pStopPoint.y - transform.position.y;
			}

           	// Translate keeps z; UpdateDepth then sets the sorting depth from the new position.
           	transform.Translate(fx, fy, 0f);

            UpdateDepth();

			// Moving clears only when both coordinates match the target; CityMonsterAIControl
			// polls this flag to return to idle.
			if (Mathf.Approximately(transform.position.x , m_pStopPoint.x))
			{
				if (Mathf.Approximately(transform.position.y , m_pStopPoint.y))
				{
					m_bMoving = false;
				}
			}
		}
		
		// This runs whether or not the object is moving. Once a non-looping clip has run its
		// length, idle 1 plays and the timer restarts; looping clips never take this branch.
		m_fCurrentTime += Time.smoothDeltaTime;
		if (m_fCurrentTime >= m_fLength && (m_sAnimation[m_strCurrAnimation].wrapMode != WrapMode.Loop))
		{
			PlayIdle1();
			m_fCurrentTime = 0;
		}
	}

    /// <summary>
    /// Depth is updated only after m_sRender has been fetched by InitClip or SetDir; RenderObject
    /// is filled here but not used for depth.
    /// </summary>
    public void UpdateDepth()
    {
        m_Range = LevelMgr.gMoveRange;

        if (RenderObject == null)
        {
            RenderObject = this.GetComponent<SpriteRenderer>();
        }

        if (m_sRender != null)
        {
            DepthRangeDefine.UpdateMovableObjectDepth(m_sRender, m_Range);
        }
    }

	void OnDestroy () 
	{
        if (m_sAnimation != null)
        {
			m_sAnimation = null;
		}
		
        if (m_sRender != null)
        {
			m_sRender = null;
		}

        mEquip = null;
            
        // The NPC AI is told to DestroyAll before its reference is dropped.
        if (mNpcAI != null)
        {
            mNpcAI.DestroyAll();
            mNpcAI = null;
        }
    }
}
