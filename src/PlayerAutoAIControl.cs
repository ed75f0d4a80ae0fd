using System;
using System.Collections.Generic;
using UnityEngine;

public class PlayerAutoAIControl : ControlActionBase
{
	/// <summary>
	/// Gate for the whole state machine: Update does nothing while this is false, and only
	/// ChangeFightState changes it.
	/// </summary>
	private bool AutoAI;

	/// <summary>
	/// Minimum seconds between two AI ticks, so the chosen process runs at most about three times a
	/// second rather than every frame.
	/// </summary>
	private float m_fCheckTimeIntv = 0.3f;

	private float m_fLastCheckTime;

	/// <summary>
	/// Key into aiDelegates for the process that runs on the next tick; each process writes its own
	/// key (0 to 6) the first time it runs after another state.
	/// </summary>
	private int m_iAutoState;

	private Dictionary<int, AutoAiDelegate> aiDelegates = new Dictionary<int, AutoAiDelegate>();

	/// <summary>
	/// Counts follow-up ticks spent in state 2; Update zeroes it on any tick that starts in another
	/// state, and CommonAttackProcess gives up once it passes 4.
	/// </summary>
	private int commonAttackCount;

	/// <summary>
	/// Horizontal distances ahead of the player where a common attack can land, each pulled 10
	/// units inside the model's attack range by ChangeFightState; commonRangeHight is the full
	/// vertical band, centred on the player.
	/// </summary>
	private float commonRangeMin;

	private float commonRangeMax;

	private float commonRangeHight;

	private ModelGameObject m_mAttackObject;

	/// <summary>
	/// Destination cached for states 3 to 6; it is reset to null when one of those states is
	/// entered, so it is computed only once per visit.
	/// </summary>
	private Point m_pStopPoint;

	private MoveControl m_CMove;

	private ComAttackControl m_CComAttack;

	private SkillControl m_CSkill;

	private UnderAttackControl m_CUnderAttack;

	private PlayerControl m_PlayerCon;

	private SceneControl m_SceneControl;

	private bool m_AutoRelive;

	public new bool Working
	{
		get
		{
			return base.Working;
		}
		// Turning work off forgets the current target, so the next run picks a fresh one in
		// SetEnemy.
		set
		{
			base.Working = value;
			if (!value)
			{
				m_mAttackObject = null;
			}
		}
	}

	private void Awake()
	{
		Start();
		m_CMove = GetComponent<MoveControl>();
		if (m_CMove == null)
		{
		    UnityEngine.Debug.Log("no move control");
		}
		m_CComAttack = GetComponent<ComAttackControl>();
		m_CSkill = GetComponent<SkillControl>();
		m_CUnderAttack = GetComponent<UnderAttackControl>();
		m_PlayerCon = GetComponent<PlayerControl>();
		// Keys must match the values each process stores in m_iAutoState, because Update looks up
		// the next handler by that number.
		aiDelegates.Add(0, InitProcess);
		aiDelegates.Add(1, FightProcess);
		aiDelegates.Add(2, CommonAttackProcess);
		aiDelegates.Add(3, EscapeProcess);
		aiDelegates.Add(4, TransformProcess);
		aiDelegates.Add(5, WalkRightProcess);
		aiDelegates.Add(6, HealProcess);
		Working = true;
	}

	public bool IsAuto()
	{
		return AutoAI;
	}

	public bool IsAutoRelive()
	{
		return m_AutoRelive;
	}

	public void SetSceneControl(SceneControl control)
	{
		m_SceneControl = control;
		if (m_SceneControl != null)
		{
			// Prepares the auto-fight message but keeps it hidden until ChangeFightState(true)
			// shows it.
			m_SceneControl.DisplayAutoFightMessage(CDataMgr.GetText(502));
			m_SceneControl.ShowAutoFightMessage(false);
		}
	}

	public void ChangeFightState(bool enable)
	{
		if (enable)
		{
			// Example: a model range of 20 to 25 becomes 30 and 15, and then max is raised to 30,
			// so the band collapses to a single distance rather than inverting.
			commonRangeMin = m_CComAttack.GetModelRangeXMin() + 10f;
			commonRangeMax = m_CComAttack.GetModelRangeXMax() - 10f;
			commonRangeHight = m_CComAttack.GetModelRangeHight();
			if (commonRangeMax < commonRangeMin)
			{
				commonRangeMax = commonRangeMin;
			}
			AutoAI = true;
			if (m_SceneControl != null)
			{
				m_SceneControl.ShowAutoFightMessage(true);
				m_SceneControl.SetAutoFight(true);
			}
		}
		else
		{
			AutoAI = false;
			if (m_SceneControl != null)
			{
				m_SceneControl.ShowAutoFightMessage(false);
				m_SceneControl.SetAutoFight(false);
			}
		}
	}

	private void Update()
	{
		if (!Working || !AutoAI)
		{
			return;
		}
		// Example: last check at 1.0 s; a frame at 1.25 s is skipped and one at 1.31 s runs a
		// tick.
		if (Time.time - m_fLastCheckTime >= m_fCheckTimeIntv)
		{
			m_fLastCheckTime = Time.time;
			// Only an uninterrupted run of state 2 keeps the attack count; any other starting
			// state restarts it.
			if (m_iAutoState != 2)
			{
				commonAttackCount = 0;
			}
			AutoAiDelegate value = null;
			if (m_iAutoState >= 0)
			{
				value = aiDelegates[m_iAutoState];
			}
			// A process returning false, or a negative state, sends control back to InitProcess in
			// the same tick to choose again.
			if (value == null || !value())
			{
				InitProcess();
			}
		}
	}

	private bool InitProcess()
	{
		// Claims state 0 and then hands off at once; the called process overwrites the state with
		// its own key.
		switch (m_iAutoState)
		{
		default:
			m_iAutoState = 0;
			break;
		case 0:
			break;
		}
		// Priority order: escape when hit, heal when HP is below 90% and a heal object exists,
		// fight, head for a transfer point, else walk right. It always returns true.
		if (m_aActionControl.CurrStatus == ActionControl.STATE_UNDERATTACK)
		{
			EscapeProcess();
			return true;
		}
		float hPPer = m_CUnderAttack.GetHPPer();
		if (hPPer < 0.9 && (GetHealBucket() != null || GetHealBlood() != null))
		{
			HealProcess();
			return true;
		}
		if (EnemyExist())
		{
			FightProcess();
			return true;
		}
		if (ChuanSongExist())
		{
			TransformProcess();
			return true;
		}
		WalkRightProcess();
		return true;
	}

	private bool FightProcess()
	{
		switch (m_iAutoState)
		{
		default:
			m_iAutoState = 1;
			break;
		case 1:
			break;
		}
		// A hit interrupts fighting; EscapeProcess switches to state 3, so later ticks keep
		// escaping until the escape point is reached.
		if (m_aActionControl.CurrStatus == ActionControl.STATE_UNDERATTACK)
		{
			EscapeProcess();
			return true;
		}
		SetEnemy();
		if (m_mAttackObject == null)
		{
			return false;
		}
		// While a skill plays, the player only walks toward the target's raw position, so it stays
		// close once the skill ends.
		if (m_aActionControl.CurrStatus == ActionControl.STATE_SKILL)
		{
			Walk(m_mAttackObject.GObject.transform.position);
			return true;
		}
		if (AttackSkill())
		{
			return true;
		}
		if (InCommonAttackRange(m_mAttackObject) && Attack(log: true))
		{
			return true;
		}
		// When the player may move but already stands at the attack point, it tries one more
		// attack; if that fails too, the target is dropped and InitProcess picks again. When it
		// may not move (for example mid-attack), the tick counts as handled.
		if (CanMove() && !WalkTo(m_mAttackObject))
		{
			if (Attack(log: true))
			{
				return true;
			}
			m_mAttackObject = null;
			return false;
		}
		return true;
	}

	private bool CommonAttackProcess()
	{
		switch (m_iAutoState)
		{
		// Entered from Attack inside state 1. The following ticks run this directly with counts 1
		// to 4, and the fifth returns false, so at most four follow-up attacks run before
		// InitProcess picks again.
		default:
			m_iAutoState = 2;
			break;
		case 2:
			commonAttackCount++;
			if (commonAttackCount > 4)
			{
				return false;
			}
			break;
		}
		if (m_aActionControl.CurrStatus == ActionControl.STATE_UNDERATTACK || m_aActionControl.CurrStatus == ActionControl.STATE_DROPMOVE || m_aActionControl.CurrStatus == ActionControl.STATE_DEAD || m_aActionControl.CurrStatus == ActionControl.STATE_SKILL)
		{
			return false;
		}
		if (!CheckAttackObject())
		{
			return false;
		}
		Vector3 targetPos = new Vector3(m_mAttackObject.GObject.transform.position.x, m_mAttackObject.GObject.transform.position.y, m_mAttackObject.GObject.transform.position.z);
		if (m_aActionControl.m_fDirX > 0f)
		{
			// Aims at the target's near edge and never closer than commonRangeMin ahead. Example:
			// facing right at x 100, range min 30, target at 150 with width 60: 150 - 30 = 120,
			// clamped to 130. The width is truncated to int before halving, so width 61 also gives
			// 30.
			targetPos.x -= (int)m_mAttackObject.CUnderAttack.Data.Collider_Width / 2;
			if (targetPos.x < base.transform.position.x + commonRangeMin)
			{
				targetPos.x = base.transform.position.x + commonRangeMin;
			}
		}
		else
		{
			targetPos.x += (int)m_mAttackObject.CUnderAttack.Data.Collider_Width / 2;
			if (targetPos.x > base.transform.position.x - commonRangeMin)
			{
				targetPos.x = base.transform.position.x - commonRangeMin;
			}
		}
		ModelAttack validModel = m_CComAttack.GetValidModel(targetPos);
		if (validModel != null)
		{
			if (m_CComAttack.CommonAttackBegin(validModel, targetPos))
			{
				return true;
			}
		}
		return false;
	}

	private bool EscapeProcess()
	{
		switch (m_iAutoState)
		{
		default:
			m_iAutoState = 3;
			m_pStopPoint = null;
			break;
		case 3:
			break;
		}
		if (m_pStopPoint == null)
		{
			// Runs to whichever of the top and bottom edges is farther at the current x. Example:
			// y 40, top 100, bottom 0: top is 60 away and bottom 40, so top is chosen.
			Point rangeTopPoint = GetRangeTopPoint();
			Point rangeBottomPoint = GetRangeBottomPoint();
			if (Distance(rangeTopPoint) < Distance(rangeBottomPoint))
			{
				m_pStopPoint = rangeBottomPoint;
			}
			else
			{
				m_pStopPoint = rangeTopPoint;
			}
		}
		// Walk returns false on arrival, which ends the escape and lets InitProcess decide again.
		return Walk(m_pStopPoint);
	}

	private bool TransformProcess()
	{
		switch (m_iAutoState)
		{
		default:
			m_iAutoState = 4;
			m_pStopPoint = null;
			break;
		case 4:
			break;
		}
		if (m_pStopPoint == null)
		{
			// The destination comes from the static SceneControl.mSelf, while the existence check
			// below uses the inherited scene list; if the transfer object vanishes, the state is
			// given up.
			CrossControl chuansongControl = SceneControl.mSelf.GetChuansongControl();
			if (chuansongControl == null)
			{
				return false;
			}
			m_pStopPoint = new Point();
			m_pStopPoint.x = chuansongControl.transform.position.x;
			m_pStopPoint.y = chuansongControl.transform.position.y;
		}
		if (!ChuanSongExist())
		{
			return false;
		}
		return Walk(m_pStopPoint);
	}

	private bool WalkRightProcess()
	{
		switch (m_iAutoState)
		{
		default:
			m_iAutoState = 5;
			m_pStopPoint = null;
			break;
		case 5:
			break;
		}
		if (m_pStopPoint == null)
		{
			// Target stays 100 units inside the right edge of the movement range, at the height
			// the player had on entering.
			m_pStopPoint = GetRangeRightPoint();
		}
		if (m_aActionControl.CurrStatus == ActionControl.STATE_UNDERATTACK)
		{
			EscapeProcess();
			return true;
		}
		// Returning false as soon as an enemy shows up makes InitProcess switch to fighting in the
		// same tick.
		if (EnemyExist())
		{
			return false;
		}
		return Walk(m_pStopPoint);
	}

	private bool HealProcess()
	{
		switch (m_iAutoState)
		{
		default:
			m_iAutoState = 6;
			m_pStopPoint = null;
			break;
		case 6:
			break;
		}
		// Entry needs HP below 0.9 and exit needs above 0.9, so at exactly 0.9 an active heal
		// continues.
		if ((double)m_CUnderAttack.GetHPPer() > 0.9)
		{
			return false;
		}
		// A blood object is reached by walking onto its position. A bucket is reached by standing
		// at attack distance and hitting it with a common attack. Blood is tried first.
		CrossControl healBlood = GetHealBlood();
		if (healBlood != null)
		{
			return Walk(healBlood.transform.position);
		}
		CrossControl healBucket = GetHealBucket();
		if (healBucket != null)
		{
			Point targetPoint = GetTargetPoint(healBucket.transform.position);
			if (Arrived(targetPoint))
			{
				// On arrival with no attack model for that position, the method falls through to
				// false.
				ModelAttack validModel = m_CComAttack.GetValidModel(healBucket.transform.position);
				if (validModel != null)
				{
					return m_CComAttack.CommonAttackBegin(validModel, healBucket.transform.position);
				}
			}
			else
			{
				return Walk(targetPoint);
			}
		}
		return false;
	}

	private bool CheckAttackObject()
	{
		if (m_mAttackObject == null || !m_mAttackObject.Valid || !m_mAttackObject.Visible || !m_mAttackObject.Display)
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// Shares the status guard of AttackSkill, but it offsets the aim point to the target's near
	/// edge and, when no skill fits, falls back to a common attack.
	/// </summary>
	private bool Attack(bool log)
	{
		if (m_aActionControl.CurrStatus == ActionControl.STATE_UNDERATTACK || m_aActionControl.CurrStatus == ActionControl.STATE_DROPMOVE || m_aActionControl.CurrStatus == ActionControl.STATE_DEAD || m_aActionControl.CurrStatus == ActionControl.STATE_SKILL)
		{
			return false;
		}
		if (!CheckAttackObject())
		{
			return false;
		}
		Vector3 targetPos = new Vector3(m_mAttackObject.GObject.transform.position.x, m_mAttackObject.GObject.transform.position.y, m_mAttackObject.GObject.transform.position.z);
		// A positive product means the target is behind the facing direction. The player turns,
		// its pending stop point is cleared and movement stops before aiming.
		if (m_aActionControl.m_fDirX * (base.transform.position.x - targetPos.x) > 0f)
		{
			m_aActionControl.SetDir((0f - m_aActionControl.m_fDirX), m_aActionControl.m_fDirY, true);
			m_aActionControl.StopPoint = null;
			m_aActionControl.Moving = false;
		}
		if (m_aActionControl.m_fDirX > 0f)
		{
			targetPos.x -= (int)m_mAttackObject.CUnderAttack.Data.Collider_Width / 2;
			if (targetPos.x < base.transform.position.x + commonRangeMin)
			{
				targetPos.x = base.transform.position.x + commonRangeMin;
			}
		}
		else
		{
			targetPos.x += (int)m_mAttackObject.CUnderAttack.Data.Collider_Width / 2;
			if (targetPos.x > base.transform.position.x - commonRangeMin)
			{
				targetPos.x = base.transform.position.x - commonRangeMin;
			}
		}
		// Any valid skill counts as handled, even when no stick is found for it.
		if (m_PlayerCon.AutoUseSkill)
		{
			ModelSkill validSkillForAI = m_CSkill.GetValidSkillForAI(targetPos);
			if (validSkillForAI != null)
			{
				Attackstick attackstick = m_PlayerCon.GetAttackstick(validSkillForAI);
				if (attackstick != null)
				{
					m_PlayerCon.autoAttackstick = attackstick;
				}
				return true;
			}
		}
		return CommonAttackProcess();
	}

	private bool AttackSkill()
	{
		if (m_aActionControl.CurrStatus == ActionControl.STATE_UNDERATTACK || m_aActionControl.CurrStatus == ActionControl.STATE_DROPMOVE || m_aActionControl.CurrStatus == ActionControl.STATE_DEAD || m_aActionControl.CurrStatus == ActionControl.STATE_SKILL)
		{
			return false;
		}
		if (!CheckAttackObject())
		{
			return false;
		}
		Vector3 targetPos = new Vector3(m_mAttackObject.GObject.transform.position.x, m_mAttackObject.GObject.transform.position.y, m_mAttackObject.GObject.transform.position.z);
		if (m_aActionControl.m_fDirX * (base.transform.position.x - targetPos.x) > 0f)
		{
			m_aActionControl.SetDir((0f - m_aActionControl.m_fDirX), m_aActionControl.m_fDirY, true);
			m_aActionControl.StopPoint = null;
			m_aActionControl.Moving = false;
		}
		// The skill is chosen for the target's raw centre, not the edge-adjusted point used by
		// Attack; a matching stick also re-enables the player control component.
		if (m_PlayerCon.AutoUseSkill)
		{
			ModelSkill validSkillForAI = m_CSkill.GetValidSkillForAI(targetPos);
			if (validSkillForAI != null)
			{
				Attackstick attackstick = m_PlayerCon.GetAttackstick(validSkillForAI);
				if (attackstick != null)
				{
					m_PlayerCon.autoAttackstick = attackstick;
					m_PlayerCon.enabled = true;
				}
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Returns the first visible E_BUILD object belonging to the current attack order, or null;
	/// GetHealBlood does the same for E_BLOOD.
	/// </summary>
	private CrossControl GetHealBucket()
	{
		List<CrossControl> crossControlList = m_sSceneControl.CrossControlList;
		for (int i = 0; i < crossControlList.Count; i++)
		{
			if (crossControlList[i].Data.CrossType == ECrossType.E_BUILD && crossControlList[i].SceneOrderId == m_sSceneControl.CurrAttackOrder && crossControlList[i].Visible)
			{
				return crossControlList[i];
			}
		}
		return null;
	}

	private CrossControl GetHealBlood()
	{
		List<CrossControl> crossControlList = m_sSceneControl.CrossControlList;
		for (int i = 0; i < crossControlList.Count; i++)
		{
			if (crossControlList[i].Data.CrossType == ECrossType.E_BLOOD && crossControlList[i].SceneOrderId == m_sSceneControl.CurrAttackOrder && crossControlList[i].Visible)
			{
				return crossControlList[i];
			}
		}
		return null;
	}

	private void SetEnemy()
	{
		List<ModelGameObject> allEnemies = GetAllEnemies();
		// A target that is dead, gone or hidden is dropped and the nearest live enemy is chosen by
		// raw distance. A live target is kept unless another is strictly closer to its own attack
		// standing point; the null check inside cannot trigger here.
		if (m_mAttackObject != null)
		{
			if (m_mAttackObject.IsDead || m_mAttackObject.Disappear || !m_mAttackObject.Valid || !m_mAttackObject.Visible || !m_mAttackObject.Display)
			{
				m_mAttackObject = null;
			}
			else
			{
				foreach (ModelGameObject item in allEnemies)
				{
					if (!item.IsDead && item.Valid && item.Visible && item.Display)
					{
						if (m_mAttackObject == null)
						{
							m_mAttackObject = item;
						}
						else if (DistanceAttackRange(item) < DistanceAttackRange(m_mAttackObject))
						{
							m_mAttackObject = item;
						}
					}
				}
				return;
			}
		}
		foreach (ModelGameObject item2 in allEnemies)
		{
			if (!item2.IsDead && item2.Valid && item2.Visible && item2.Display)
			{
				if (m_mAttackObject == null)
				{
					m_mAttackObject = item2;
				}
				else if (Distance(item2) < Distance(m_mAttackObject))
				{
					m_mAttackObject = item2;
				}
			}
		}
	}

	private bool WalkTo(ModelGameObject obj)
	{
		// Returns false when the player is already at the attack point; FightProcess reads that as
		// the moment to attack or give up.
		Point targetPoint = GetTargetPoint(obj);
		if (Arrived(targetPoint))
		{
			return false;
		}
		return Walk(targetPoint);
	}

	private bool Walk(Vector3 v)
	{
		Point point = new Point();
		point.x = v.x;
		point.y = v.y;
		return Walk(point);
	}

	private bool Walk(Point targetPoint)
	{
		// Null or arrived gives false. Arrival is within 5 units on each axis; it stops the move
		// and turns to face the point.
		if (targetPoint != null)
		{
			if (Arrived(targetPoint))
			{
				m_CMove.StopMove(m_aActionControl.CurrDir());
				if (m_aActionControl.m_fDirX * (base.transform.position.x - targetPoint.x) > 0f)
				{
					m_aActionControl.SetDir((0f - m_aActionControl.m_fDirX), m_aActionControl.m_fDirY, true);
				}
				return false;
			}
			// An ongoing move is left alone rather than restarted each tick, so a move already
			// under way is not redirected to a new point.
			if (!m_aActionControl.Moving)
			{
				m_CMove.BeginMove(0, targetPoint, Vector3.zero, null, false);
			}
			return true;
		}
		return false;
	}

	/// <summary>
	/// Picks the x where the player should stand to hit pos, keeping pos.y. Example: range 30 to
	/// 120 and target at 500. A player at 300 goes to 380, and at 400 stays put. At 480 it goes to
	/// 470, or to 530 if 470 is not inside the left edge. At 510 it goes to 530, or to 470 if 530
	/// is not inside the right edge. At 600 it stays, and at 700 it goes to 620.
	/// </summary>
	private Point GetTargetPoint(Vector3 pos)
	{
		Point point = new Point();
		point.y = pos.y;
		point.x = pos.x;
		float x = base.transform.position.x;
		if (x < point.x - commonRangeMax)
		{
			point.x -= commonRangeMax;
		}
		else if (x < point.x - commonRangeMin)
		{
			point.x = x;
		}
		else if (x <= point.x)
		{
			if (point.x - commonRangeMin > m_aActionControl.m_Range.left)
			{
				point.x -= commonRangeMin;
			}
			else
			{
				point.x += commonRangeMin;
			}
		}
		else if (x < point.x + commonRangeMin)
		{
			if (point.x + commonRangeMin < m_aActionControl.m_Range.right)
			{
				point.x += commonRangeMin;
			}
			else
			{
				point.x -= commonRangeMin;
			}
		}
		else if (x < point.x + commonRangeMax)
		{
			point.x = x;
		}
		else
		{
			point.x += commonRangeMax;
		}
		return point;
	}

	/// <summary>
	/// True when the target's collider span overlaps the band commonRangeMin to commonRangeMax on
	/// either side of the player and its centre lies within half of commonRangeHight vertically.
	/// Example: player at 0, band 30 to 120, target at 140 with width 60: the span 110 to 170
	/// overlaps.
	/// </summary>
	private bool InCommonAttackRange(ModelGameObject obj)
	{
		Vector3 position = obj.GObject.transform.position;
		float x = base.transform.position.x;
		float y = base.transform.position.y;
		float left = position.x - (int)obj.CUnderAttack.Data.Collider_Width / 2;
		float right = position.x + (int)obj.CUnderAttack.Data.Collider_Width / 2;
		if (right > x - commonRangeMax && left < x - commonRangeMin && position.y > y - commonRangeHight / 2f && position.y < y + commonRangeHight / 2f)
		{
			return true;
		}
		if (left < x + commonRangeMax && right > x + commonRangeMin && position.y > y - commonRangeHight / 2f && position.y < y + commonRangeHight / 2f)
		{
			return true;
		}
		return false;
	}

	private Point GetTargetPoint(ModelGameObject obj)
	{
		return GetTargetPoint(obj.GObject.transform.position);
	}

	private Point GetRangeRightPoint()
	{
		return new Point
		{
			x = m_aActionControl.m_Range.right - 100f,
			y = base.transform.position.y
		};
	}

	private Point GetRangeTopPoint()
	{
		return new Point
		{
			x = base.transform.position.x,
			y = m_aActionControl.m_Range.top
		};
	}

	private Point GetRangeBottomPoint()
	{
		return new Point
		{
			x = base.transform.position.x,
			y = m_aActionControl.m_Range.bottom
		};
	}

	/// <summary>
	/// Strictly under 5 units on both axes; a null point never matches, so Arrived(null) is false.
	/// </summary>
	private bool SamePosition(Point from, Point to)
	{
		if (from == null || to == null)
		{
			return false;
		}
		float dx = Mathf.Abs(from.x - to.x);
		float dy = Mathf.Abs(from.y - to.y);
		if (dy < 5f && dx < 5f)
		{
			return true;
		}
		return false;
	}

	private bool Arrived(Point pos)
	{
		Point point = new Point();
		point.x = base.transform.position.x;
		point.y = base.transform.position.y;
		return SamePosition(point, pos);
	}

	/// <summary>
	/// Measures the distance to where the player would stand to attack, not to the enemy itself.
	/// </summary>
	private float DistanceAttackRange(ModelGameObject obj)
	{
		Point point = GetTargetPoint(obj);
		return Distance(point);
	}

	private float Distance(ModelGameObject obj)
	{
		Point point = new Point();
		point.x = obj.GObject.transform.position.x;
		point.y = obj.GObject.transform.position.y;
		return Distance(point);
	}

	private float Distance(Point p)
	{
		float dx = p.x - base.transform.position.x;
		float dy = p.y - base.transform.position.y;
		return Mathf.Sqrt(dx * dx + dy * dy);
	}

	/// <summary>
	/// The margin widens only the right edge, letting enemies that stand partly past it still
	/// count.
	/// </summary>
	private bool InRange(Vector3 pos, float rightMargin)
	{
		bool result = false;
		if (pos.x >= m_aActionControl.m_Range.left && pos.x <= m_aActionControl.m_Range.right + rightMargin && pos.y >= m_aActionControl.m_Range.bottom && pos.y <= m_aActionControl.m_Range.top)
		{
			result = true;
		}
		return result;
	}

	private List<ModelGameObject> GetAllEnemies()
	{
		List<ModelGameObject> list = new List<ModelGameObject>();
		// Group 1 models with an AI controller are always listed. Others need the current scene
		// order and a position inside the range widened by the attack reach plus half their width.
		Dictionary<long, ModelGameObject>.Enumerator modelGoDicEnumerator = SceneControl.mSelf.ModelGoDicEnumerator;
		while (modelGoDicEnumerator.MoveNext())
		{
			ModelGameObject value = modelGoDicEnumerator.Current.Value;
			if (value.GroupType == 1)
			{
				if (value.PlayerAIController != null)
				{
					list.Add(value);
				}
				else if (m_sSceneControl.IsBelongToCurrentOrder(value) && InRange(value.GObject.transform.position, commonRangeMax + (int)value.CUnderAttack.Data.Collider_Width / 2))
				{
					list.Add(value);
				}
			}
		}
		return list;
	}

	private bool EnemyExist()
	{
		// Builds the full enemy list on every call.
		List<ModelGameObject> allEnemies = GetAllEnemies();
		if (allEnemies.Count > 0)
		{
			return true;
		}
		return false;
	}

	private bool ChuanSongExist()
	{
		// Any visible E_CHUANSONG object counts, whatever its scene order.
		List<CrossControl> crossControlList = m_sSceneControl.CrossControlList;
		for (int i = 0; i < crossControlList.Count; i++)
		{
			if (crossControlList[i].Visible && crossControlList[i].Data.CrossType == ECrossType.E_CHUANSONG)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Unlike the attack guards, this one also rejects STATE_ATTACK, so FightProcess does not walk
	/// off during an attack.
	/// </summary>
	private bool CanMove()
	{
		if (m_aActionControl.CurrStatus == ActionControl.STATE_UNDERATTACK || m_aActionControl.CurrStatus == ActionControl.STATE_DROPMOVE || m_aActionControl.CurrStatus == ActionControl.STATE_DEAD || m_aActionControl.CurrStatus == ActionControl.STATE_SKILL || m_aActionControl.CurrStatus == ActionControl.STATE_ATTACK)
		{
			return false;
		}
		return true;
	}
}
