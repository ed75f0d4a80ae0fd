/*
 * Moves a city monster between idle and walk states. Start takes the CityMonster on the same
 * object, caches its info and plays a random idle clip. While idle, each Update adds frame time,
 * and after more than five seconds it picks a random target inside the monster's walk box around
 * its home position. The walk state ends when the monster's Moving flag clears, and the monster
 * then goes back to idle. The info is cached once in Start, so CityMonster.Init must have set
 * mMonsterInfo by then.
 */
using UnityEngine;
using EasyMotion2D;

public class CityMonsterAIControl : MonoBehaviour 
{
	private CityMonster mMonster;
	private CityMonserInfo MonsterInfo;
	private ENUM_MONSTERSTATE mState = ENUM_MONSTERSTATE.ENUM_MONSTERSTATE_NONE;
	private float MIN_DISTANCE = 30;
	
	private float m_fTotalIdleTime;
	private float TOTAL_IDEL_TIME = 5.0f; //装呆5秒
	
	void Start () 
	{
		mMonster = this.gameObject.GetComponent<CityMonster>();
		MonsterInfo = mMonster.mMonsterInfo;
		Enterdle();
	}
	
	/// <summary>
	/// Offsets (x, y) by independent uniform amounts in [-fRadiusX, fRadiusX] and [-fRadiusY,
	/// fRadiusY]; e.g. (100, 50) with radii 40 and 20 gives x in 60..140 and y in 30..70.
	/// </summary>
	public static Point GetRandomPos(float x, float y, float fRadiusX, float fRadiusY)
	{
		Point p = new Point();

		float fRandomX = UnityEngine.Random.Range(-fRadiusX,fRadiusX); 
		float fRandomY = UnityEngine.Random.Range(-fRadiusY,fRadiusY);
		
		x += fRandomX;
		y += fRandomY;
		
		p.x = x;
		p.y = y;
		
		return p;
	}
	
	private void Enterdle()
	{
        // Integer Random.Range excludes 100, so value is 1..99: the 49 even values pick idle 1 and
        // the 50 odd values pick idle 2.
        int value = UnityEngine.Random.Range(1, 100);
        if (value % 2 == 0)
        {
            mMonster.PlayIdle1();
        }
        else
        {
            mMonster.PlayIdle2();
        }
		mState = ENUM_MONSTERSTATE.ENUM_MONSTERSTATE_IDLE;
	}

	private void EnterWalk()
	{
		m_fTotalIdleTime += Time.deltaTime;
		// The timer resets only when a move starts; if the drawn point is closer than MIN_DISTANCE
		// on both axes, the timer stays over the limit and a new point is drawn next frame.
		if (m_fTotalIdleTime > TOTAL_IDEL_TIME)
		{
			// Walk_X / 2 is integer division before conversion to float, so a walk width of 101
			// gives a radius of 50.
			Point StopPoint = GetRandomPos(MonsterInfo.Pos_X, MonsterInfo.Pos_Y,MonsterInfo.Walk_X / 2,MonsterInfo.Walk_Y / 2);
			Point CurrentPos = mMonster.GetPos();
			if (Mathf.Abs(StopPoint.x - CurrentPos.x) >= MIN_DISTANCE || Mathf.Abs(StopPoint.y - CurrentPos.y) >= MIN_DISTANCE)
			{
				mMonster.BeginMove(StopPoint);
				mState = ENUM_MONSTERSTATE.ENUM_MONSTERSTATE_WALK;
				
				m_fTotalIdleTime = 0;
			}
		}
	}

	void Update () 
	{
		if (mMonster==null)
		{
			return;
		}

		switch (mState)
		{
		    case ENUM_MONSTERSTATE.ENUM_MONSTERSTATE_IDLE:
			    EnterWalk();
		    	break;
		    case ENUM_MONSTERSTATE.ENUM_MONSTERSTATE_WALK:
			    if (!mMonster.Moving)
			    {
					Enterdle();
			    }
			    break;
		    default:
		    	break;
		}
	}
	
	void OnDestroy()
	{
		mMonster = null;
	}
}
