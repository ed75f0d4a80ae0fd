/*
 * Drives a computer-controlled character: each frame it picks a hostile target, chooses a
 * weighted-random behaviour (stand or attack), walks into attack range, fires a skill or a common
 * attack, and falls back to following another object when it has no target. Update runs the chain
 * UpdateAttackGO, the state switch, ProcessFollow, then ProcessNextAI. These share state:
 * m_iCurrState (1 or 5 attack, 2 move, 3 stand), m_iAttackState (0 fresh, 1 approaching, 2 attack
 * started) and m_bProcessing, which blocks a new behaviour roll while true. LoadAIConfig must fill
 * and weight the behaviour list before any behaviour can be rolled.
 */
using UnityEngine;
using System.Collections.Generic;


public class PlayerAIControl : ControlActionBase 
{
	/// <summary>
	/// Behaviour entries sorted by ascending Probability; m_iFenMu holds the sum of their weights.
	/// </summary>
	private List<ModelMonsterAI> m_lModelAI;
	
	private float m_iFenMu;
	private float m_fTime;
	private float m_fBeginTime;
	private int m_iCurrState;
	
	private ModelGameObject mAttackObject;
	private int m_iAttackState;
	private bool m_bProcessing;
	
	private float mAttackLastCheckTime;
	private float mAttackMoveLastCheckTime;
	private float mAttackGoLastCheckTime;
	
	public float FollowedDistance = 150;
	
	private float mCheckIntervalTime = 5;
	
	private Vector3 m_vOldAttackPos = Vector3.zero;
	
	/// <summary>
	/// Sibling components cached in Awake; AttackSkill and AttackCom fetch them again if they are
	/// null.
	/// </summary>
	private MoveControl m_CMove;
	private ComAttackControl m_CComAttack;
	private SkillControl m_CSkill;
	

	public ModelGameObject FollowedGameObject { get; set; }
	
	void Awake()
	{
		// Calls Start before caching the sibling components.
		Start();
		m_CMove = GetComponent<MoveControl>();
		if(m_CMove == null)
		{
			Debug.Log("not movecontrol");
		}
		m_CComAttack = GetComponent<ComAttackControl>();
		m_CSkill = GetComponent<SkillControl>();
		
		m_sSceneControl = SceneControl.mSelf;
	}
	
	//---------------------------------------------------------------------------
	void Update()
	{
		if(!Working)
		{
			return;
		}
		
		// These interrupt states end the current behaviour, so ProcessNextAI can roll a new one
		// once the interrupt is over.
		if(m_aActionControl.CurrStatus == ActionControl.STATE_UNDERATTACK ||
			m_aActionControl.CurrStatus == ActionControl.STATE_DEAD ||
			m_aActionControl.CurrStatus == ActionControl.STATE_DIZZY ||
			m_aActionControl.CurrStatus == ActionControl.STATE_DROPMOVE)
		{
			m_bProcessing = false;
		}
		
		// Target reselection runs before the state switch, so every check below sees this frame's
		// target.
		UpdateAttackGO();
		if(m_bProcessing)
		{
			if( CheckAttack() )
			{
				Attack();
				if( m_iCurrState == 1 && m_iAttackState == 2 )
				{
					// CheckAttack has already set state 1 with attack state 2, so this frame ends
					// here and ProcessFollow and ProcessNextAI are skipped.
					return;
				}
			}
			switch(m_iCurrState)
			{
				case 2:  //move
					if (!m_aActionControl.Moving)
					{
						m_bProcessing = false;
					}
				break;
				
				
				case 3: // stand
					if(Time.time - m_fBeginTime >= m_fTime)
					{
						m_bProcessing = false;
					}
				break;
				
				case 1: // attack
				case 5: // attack
					// Attack state 1 means the character is still walking to the point from
					// GetAttackPoint; once it stops, it attacks, and if no attack starts the
					// behaviour ends.
					if(m_iAttackState == 1)
					{
						if(CheckAttack())
						{
							Attack();
						}
						if( !m_aActionControl.Moving && m_iAttackState == 1 )
						{
							Attack();
							if(m_iAttackState != 2)
							{
								m_bProcessing = false;
							}
						}
					}
					else if(mAttackObject != null)
					{
						// While a skill that allows movement is running, a new move is issued only
						// when the target's x or y has changed since the last one, so a still
						// target is not sent the same move every frame.
						if( m_aActionControl.CurrStatus == ActionControl.STATE_SKILL && m_aActionControl.CanSkillMove )
						{
							if( (m_vOldAttackPos.x != mAttackObject.GObject.transform.position.x ||
								m_vOldAttackPos.y != mAttackObject.GObject.transform.position.y) )
							{
								m_vOldAttackPos.x = mAttackObject.GObject.transform.position.x;
								m_vOldAttackPos.y = mAttackObject.GObject.transform.position.y;
								Point p = new Point();
								p.x = m_vOldAttackPos.x;
								p.y = m_vOldAttackPos.y;
								m_CMove.BeginMove(0, p, Vector3.zero, null);
							}
						}
						else if((m_CSkill == null || m_CSkill.GetValidSkillForAI(mAttackObject.GObject.transform.position) == null) &&
							m_aActionControl.CurrStatus == ActionControl.STATE_ATTACK &&
							m_CComAttack.IsNextAttackValid())
						{
							AttackCom();
						}
						else if(m_aActionControl.CurrStatus == ActionControl.STATE_RUN)
						{
							m_bProcessing = false;
							//attack
							if(CheckAttack())
							{
								Attack();
							}
						}
					}
					
					// Every mCheckIntervalTime seconds the approach point is worked out again, so
					// the character follows a target that has moved.
					if(IsTimeToCheckAttackMove())
					{
						AttackBegin();
						mAttackMoveLastCheckTime = Time.time;
					}
				break;
				
			}
		}
		ProcessFollow();
		ProcessNextAI();
	}
	
	
	public ModelPlayer Data
	{
		set
		{
			base.Data = value;
			if(value != null)
			{
				// The interval is never below half a second: a Check_Time of 0.2 becomes 0.5.
				mCheckIntervalTime = Mathf.Max(base.Data.Check_Time, 0.5f);
			}
		}
	}
	
	private bool CheckAttack()
	{
		// Rate-limited by mCheckIntervalTime, and allowed only while standing, moving, or
		// approaching during an attack.
		if(IsTimeToCheckAttack() && ( m_iCurrState == 3 || m_iCurrState == 2 || (m_iCurrState == 1 && m_iAttackState == 1) ) )
		{
			if(m_aActionControl.CurrStatus != ActionControl.STATE_UNDERATTACK &&
				m_aActionControl.CurrStatus != ActionControl.STATE_DIZZY && 
				m_aActionControl.CurrStatus != ActionControl.STATE_DROPMOVE && 
				m_aActionControl.CurrStatus != ActionControl.STATE_ATTACK && 
				m_aActionControl.CurrStatus != ActionControl.STATE_SKILL && 
				IsAttackObjectValid())
			{
				mAttackLastCheckTime = Time.time;
				// Success commits the state to 1 with attack state 2 before the caller runs
				// Attack.
				m_iCurrState = 1;
				m_iAttackState = 2;
				return true;
			}
		}
		return false;
	}
	
	
	private bool IsTimeToCheckAttack()
	{
		if((Time.time - mAttackLastCheckTime) >= mCheckIntervalTime)
		{
			return true;
		}
		
		return false;
	}
	private bool IsTimeToCheckAttackGo()
	{
		// Target validity is rechecked at a fixed half-second pace, apart from the configurable
		// attack interval.
		if((Time.time - mAttackGoLastCheckTime) >= 0.5f)
		{
			return true;
		}
		
		return false;
	}
	
	private bool IsTimeToCheckAttackMove()
	{
		if((Time.time - mAttackMoveLastCheckTime) >= mCheckIntervalTime)
		{
			return true;
		}
		
		return false;
	}
	
	
	public bool IsAttackObjectValid()
	{
		// A target counts only if it is valid, visible, displayed, alive and in the scene's
		// current order.
		if(mAttackObject != null &&
			mAttackObject.Valid &&
			mAttackObject.Visible &&
			mAttackObject.Display &&
			!mAttackObject.IsDead &&
			m_sSceneControl.IsBelongToCurrentOrder(mAttackObject)
			)
		{
			return true;
		}
		return false;
	}
	
	
	private List<ModelGameObject> mCacheSearchedAttackGoList = new List<ModelGameObject>(10);
	/// <summary>
	/// When no hostile object survives the filters, mAttackObject keeps its previous value.
	/// </summary>
	public void SetAttackObject()
	{
		mCacheSearchedAttackGoList.Clear();
		Dictionary<long, ModelGameObject>.Enumerator iter = SceneControl.mSelf.ModelGoDicEnumerator;
		while(iter.MoveNext())
		{
			ModelGameObject modelgo = iter.Current.Value;
			if(SceneControl.IsHostility(modelgo.GroupType, this.GroupType))
			{
				mCacheSearchedAttackGoList.Add(modelgo);
			}
		}
		
		// A positive View drops objects whose horizontal distance exceeds it or that are outside
		// the current order; zero or less keeps every hostile object.
		if(m_CMove.Data.View > 0)
		{
			mCacheSearchedAttackGoList.RemoveAll
			(
				delegate(ModelGameObject modelGo) 
				{
					if(Mathf.Abs(modelGo.GObject.transform.position.x - transform.position.x) > m_CMove.Data.View ||
						!m_sSceneControl.IsBelongToCurrentOrder(modelGo))
					{
						return true;
					}
					return false;
				}
			);
		}
		
		if(mCacheSearchedAttackGoList.Count > 0)
		{
			Debug.Log("mCacheSearchedAttackGoList.Count: " + mCacheSearchedAttackGoList.Count);
			// In the balance tower cave, an attackable Type 6 object is preferred, then Type 7,
			// and only then a random pick.
			if(SceneControl.mSelf.SceneType == SceneStage.Cave && Client.CurrentScene.PveMoreType == EPveMoreType.E_PVE_BALANCE_TOWER)
			{
				bool hasFind = false;
				for(int i=0; i<mCacheSearchedAttackGoList.Count; i++)
				{
					if(mCacheSearchedAttackGoList[i].ModelPlayer.Type == 6 &&
						mCacheSearchedAttackGoList[i].CanAttack)
					{
						mAttackObject = mCacheSearchedAttackGoList[i];
						hasFind = true;
						break;
					}
				}
				if(!hasFind)
				{
					for(int i=0; i<mCacheSearchedAttackGoList.Count; i++)
					{
						if(mCacheSearchedAttackGoList[i].ModelPlayer.Type == 7 &&
							mCacheSearchedAttackGoList[i].CanAttack)
						{
							mAttackObject = mCacheSearchedAttackGoList[i];
							hasFind = true;
							break;
						}
					}
				}
				if(!hasFind)
				{
					int randomIndex = Random.Range(0, mCacheSearchedAttackGoList.Count);
					mAttackObject = mCacheSearchedAttackGoList[randomIndex];
				}
			}
			else
			{
				int randomIndex = Random.Range(0, mCacheSearchedAttackGoList.Count);
				mAttackObject = mCacheSearchedAttackGoList[randomIndex];
			}
		}
		
		mCacheSearchedAttackGoList.Clear();
	}
	
	/// <summary>
	/// Selection sort by ascending Probability that also adds each weight into m_iFenMu.
	/// </summary>
	private void ProbabilityListSort()
	{
		if(m_lModelAI != null)
		{
			int i = 0;
			ModelMonsterAI minModel;
			for(i = 0 ; i < m_lModelAI.Count; i++)
			{
				int minIndex = i;
				minModel = m_lModelAI[minIndex];
 
				for(int j = i + 1 ; j < m_lModelAI.Count; j++)
				{
					if(minModel.Probability > m_lModelAI[j].Probability)
					{
						minModel = m_lModelAI[j];
						minIndex = j;
					}
				}
				if(minIndex != i)
				{
					m_lModelAI[minIndex] = m_lModelAI[i];
					m_lModelAI[i] = minModel;
				}
				m_iFenMu += m_lModelAI[i].Probability;
			}
		}
	}
	
	private ModelMonsterAI GetRandomAIState()
	{
		if(m_lModelAI != null)
		{
			// Cumulative weight draw: with weights 10, 30, 60 (total 100), a draw of 25 passes 10
			// and stops at 40, choosing the second entry. A total of zero draws 0 and returns the
			// first entry.
			float probability = Random.Range(0, m_iFenMu);
		
			float curr_value = 0;
			foreach(ModelMonsterAI current_model in m_lModelAI)
			{
				curr_value = curr_value + current_model.Probability;
				if(probability <= curr_value)
				{
					return current_model;
				}
			}
		}
		return null;
	}
	
	//---------------------------------------------------------------------------
	private void ProcessNextAI()
	{
		if(m_bProcessing)
		{
			return;
		}
		if(m_aActionControl.tree == null)
		{
			return;
		}
		// No new behaviour starts while dead, interrupted or already attacking or casting.
		if(m_aActionControl.CurrStatus == ActionControl.STATE_DEAD ||
			m_aActionControl.CurrStatus == ActionControl.STATE_UNDERATTACK ||
			m_aActionControl.CurrStatus == ActionControl.STATE_DIZZY ||
			m_aActionControl.CurrStatus == ActionControl.STATE_DROPMOVE ||
			m_aActionControl.CurrStatus == ActionControl.STATE_ATTACK ||
			m_aActionControl.CurrStatus == ActionControl.STATE_SKILL)
		{
			return;
		}
		ModelMonsterAI model_ai = GetRandomAIState();
		if(model_ai != null)
		{
			m_iCurrState = model_ai.Type;
			// Other types set m_iCurrState but start nothing; m_bProcessing stays false, so the
			// next frame rolls again.
			m_iAttackState = 0;
			switch(m_iCurrState)
			{
				
				case 3: // stand
					Stand(model_ai.MinTime, model_ai.MaxTime);
				break;
				
				
				case 1:
				case 5: // attack
					AttackBegin();
				break;
				
			}
		}
	}
	
	private void Stand(float minTime, float maxTime)
	{
		if( m_aActionControl.CurrStatus == ActionControl.STATE_DROPMOVE ||
			m_aActionControl.CurrStatus == ActionControl.STATE_ATTACK || 
			m_aActionControl.CurrStatus == ActionControl.STATE_UNDERATTACK ||
			m_aActionControl.CurrStatus == ActionControl.STATE_DIZZY)
		{
			m_bProcessing = false;
			return;
		}
		
		m_fBeginTime = Time.time;
		// The bounds are treated as milliseconds: minTime 1000 and maxTime 3000 with a draw of
		// 2345.6 floor to 2345, giving 2.345 seconds.
		m_fTime = Mathf.Floor(Random.Range(minTime, maxTime))/1000;
		m_CMove.StopMove(Direction);
		m_bProcessing = true;
	}
	
	private void AttackBegin()
	{
		// Tries an immediate attack first; if the target is valid and an approach point exists, it
		// then moves toward that point and sets attack state 1.
		if(CheckAttack())
		{
			Attack();
		}
		if(IsAttackObjectValid())
		{
			Point p = GetAttackPoint();
			if(p != null)
			{
				m_iCurrState = 1;
				m_CMove.BeginMove(0, p, Vector3.zero, null);
				m_iAttackState = 1;
				m_bProcessing = true;
			}
		}
	}
	
	private Point GetAttackPoint()
	{
		if(mAttackObject == null)
		{
			return null;
		}
		// -99999 marks "no range found"; the skill's far model is preferred and the common
		// attack's far model is the fallback.
		float x_dis = -99999;
		float att_width = -99999;
		float att_height = -99999;
		if(m_CSkill != null)
		{
			ModelSkill tempModelSkill = m_CSkill.GetAttackFarModel();
			if(tempModelSkill != null)
			{
				x_dis = tempModelSkill.X_Dis;
				att_width = tempModelSkill.Attack_Width;
				att_height = tempModelSkill.Attack_Height;
			}
		}
		if(x_dis == -99999)
		{
			ModelAttack tempModelAttack = m_CComAttack.GetAttackFarModel();
			if(tempModelAttack != null)
			{
				x_dis = tempModelAttack.X_Dis;
				att_width = tempModelAttack.Attack_Width;
				att_height = tempModelAttack.Attack_Height;
			}
		}
		if(x_dis != -99999 && att_width != -99999 && att_height != -99999)
		{
			Point p = new Point();
			// The point lies on the character's side of the target: with the target at x 500, the
			// character at x 200, X_Dis 50 and width 100, an offset of 80 gives x 420. The y
			// offset of up to half the attack height is also taken toward the character.
			float x_off = Random.Range(x_dis, x_dis + att_width);
			p.x = mAttackObject.GObject.transform.position.x;
			if(mAttackObject.GObject.transform.position.y > transform.position.y)
			{
				p.y = Random.Range(mAttackObject.GObject.transform.position.y - att_height/2, mAttackObject.GObject.transform.position.y);
			}
			else
			{
				p.y = Random.Range(mAttackObject.GObject.transform.position.y, mAttackObject.GObject.transform.position.y + att_height/2);
			}
			if(mAttackObject.GObject.transform.position.x >= transform.position.x)
			{
				p.x -= x_off;
			}
			else
			{
				p.x += x_off;
			}
			return p;
		}
		return null;
	}
	
	private void Attack()
	{
		if( m_aActionControl.CurrStatus == ActionControl.STATE_DROPMOVE ||
			m_aActionControl.CurrStatus == ActionControl.STATE_ATTACK || 
			m_aActionControl.CurrStatus == ActionControl.STATE_UNDERATTACK ||
			m_aActionControl.CurrStatus == ActionControl.STATE_DIZZY)
		{
			m_bProcessing = false;
			return;
		}
		
		if(mAttackObject != null && IsAttackObjectValid())
		{
			// A skill is tried first; a common attack is used only when no skill starts.
			if(!AttackSkill())
			{
				AttackCom();
			}
		}
		else
		{
			m_bProcessing = false;
		}
	}
	
	private bool AttackCom()
	{
		if(m_CComAttack != null)
		{
			ModelAttack digest = m_CComAttack.GetValidModel(mAttackObject.GObject.transform.position);//digest
			if(digest != null)
			{
				if(m_CComAttack == null)
				{
					m_CComAttack = GetComponent<ComAttackControl>();
				}
				// Succeeds only if the common attack actually starts; the state then commits to
				// attacking with attack state 2.
				if(m_CComAttack.CommonAttackBegin(digest, mAttackObject.GObject.transform.position))
				{
					m_iCurrState = 1;
					m_iAttackState = 2;
					m_bProcessing = true;
					return true;
				}
			}
		}
		return false;
	}
	
	private bool AttackSkill()
	{
		if(m_CSkill == null)
		{
			m_CSkill = GetComponent<SkillControl>();
		}
		if(m_CSkill != null)
		{
			ModelSkill model_skill = m_CSkill.GetValidSkillForAI(mAttackObject.GObject.transform.position);
			if(model_skill != null)
			{
				float res = 0;
				// Skill type 10 is the only type that passes true to BeginSkillForAI.
				if(model_skill.Skill_Type == 10)
				{
					res = m_CSkill.BeginSkillForAI(model_skill, mAttackObject.GObject.transform.position, true);
				}
				else
				{
					res = m_CSkill.BeginSkillForAI(model_skill, mAttackObject.GObject.transform.position, false);
				}
				// A positive result counts as a started skill.
				if(res > 0)
				{
					m_iCurrState = 1;
					m_iAttackState = 2;
					m_bProcessing = true;
					return true;
				}
			}
		}
		return false;
	}
	
	private int IntDir
	{
		get
		{
			// Any direction with x of zero or more gives 1.
			int dir = 1;
			if(Direction.x < 0)
			{
				dir = -1;
			}
			return dir;
		}
	}
	
	private void UpdateAttackGO()
	{
		if(IsTimeToCheckAttackGo())
		{
			// An invalid target is replaced every half second; the timer is reset only when a
			// search runs.
			if(!IsAttackObjectValid())
			{
				SetAttackObject();
				mAttackGoLastCheckTime = Time.time;
			}
		}
		
		// In the balance tower cave the target is re-picked every half second even while it is
		// valid, so the Type 6 and 7 preference can win. If the first block searched this frame,
		// its timer reset skips this one.
		if(SceneControl.mSelf.SceneType == SceneStage.Cave && Client.CurrentScene.PveMoreType == EPveMoreType.E_PVE_BALANCE_TOWER)
		{
			if(IsTimeToCheckAttackGo())
			{
				SetAttackObject();
				mAttackGoLastCheckTime = Time.time;
			}
		}
	}
	
	
	private void ProcessFollow()
	{
		if(FollowedGameObject == null)
		{
			return;
		}
		// Following applies only while there is no valid target.
		if(IsAttackObjectValid())
		{
			return;
		}
		
		// Hysteresis: with FollowedDistance 150 the character moves only beyond 225 units, and it
		// moves to 150 units left of the followed object, facing that object's direction.
		if(Mathf.Abs(FollowedGameObject.GObject.transform.position.x - transform.position.x) > FollowedDistance * 1.5f)
		{
			Point p = new Point();
			p.x = FollowedGameObject.GObject.transform.position.x - FollowedDistance;
			p.y = FollowedGameObject.GObject.transform.position.y;
			m_CMove.BeginMove(0, p, FollowedGameObject.CAction.CurrDir(), null);
		}
	}
	
	public Vector3 Direction
	{
		get
		{
			// Faces the target, choosing right when the x positions are equal; with no target it
			// keeps the current direction.
			if (mAttackObject != null)
			{
				if (mAttackObject.GObject.transform.position.x >= transform.position.x) 
				{
					return m_aActionControl.RightDir;
				}
				else
				{
					return m_aActionControl.LeftDir;
				}	
			}
			else
			{
				return m_aActionControl.CurrDir();
			}
		}
	}
	
	public void LoadAIConfig(string ais)
	{
		m_iFenMu = 0;
		if(ais != null && ais != string.Empty)
		{
			List<int> id_io_list = new List<int>();
			List<int> probability_list = new List<int>();
			// ids and probabilities are filled as parallel lists, so probability_list[i] belongs
			// to id_io_list[i]; ids missing from the table are skipped.
			MonsterAIControl.AnalyseAIstr(ais, id_io_list, probability_list);
			if(id_io_list == null || id_io_list.Count <= 0)
			{
				return;
			}
			if(CDataMgr.MonsterAIs == null)
			{
				return;
			}
			if(m_lModelAI == null)
			{
				m_lModelAI = new List<ModelMonsterAI>();
			}
			for(int i = 0; i < id_io_list.Count; ++i)
			{
				WDBSheetLine wdb_line = CDataMgr.MonsterAIs.GetData(id_io_list[i]);
				if(wdb_line != null)
				{
					ModelMonsterAI model_ai = new ModelMonsterAI();
					model_ai.LoadConfig(CDataMgr.MonsterAIs, wdb_line);
					model_ai.Probability = probability_list[i];
					m_lModelAI.Add(model_ai);
				}
			}
			ProbabilityListSort();
		}
	}
	
	
	/// <summary>
	/// Hides the base property, so turning the AI off here also drops the current target.
	/// </summary>
	public new bool Working
	{
		get
		{
			return base.Working;
		}
		set
		{
			base.Working = value;
			if(value == false)
			{
				mAttackObject = null;
			}
		}
	}
	
	/// <summary>
	/// Releases the behaviour list, the target and the cached components.
	/// </summary>
	public void DestoryAll()
	{
		if(m_lModelAI != null)
		{
			for(int i = m_lModelAI.Count - 1; i >= 0; --i)
			{
				m_lModelAI[i] = null;
			}
			m_lModelAI.Clear();
			m_lModelAI = null;
		}
		
		mAttackObject = null;
		m_CMove = null;
		m_CComAttack = null;
		m_CSkill = null;
	}
}
