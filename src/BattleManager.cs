/*
 * Tracks a player's battle progress: which battles are open, which scenes in each battle are
 * passed or opened, and lookups from the game-scene and per-battle tables. Init must run first. It
 * parses the role's open-battle list, records the server's passed scenes, derives the opened
 * scenes, then builds the cached per-battle map data. OnScenePassed then keeps the passed and
 * opened lists current as scenes are cleared. GameScene objects are created lazily and cached by
 * GetScene, which most other methods go through.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using net_protocol;
using System.IO;

public class BattleManager {
   
#region 共有
	public List<int> HaveGetedBattleAwardList = new List<int>();
	/// <summary>
	/// Battle id to the ids of scenes passed in that battle.
	/// </summary>
	private Dictionary<int, List<int>> m_PassedScenes = new Dictionary<int, List<int>>();
	/// <summary>
	/// Battle id to scenes that are open but not yet passed. ParseScenes and OnScenePassed keep
	/// passed ids out of these lists.
	/// </summary>
	private Dictionary<int, List<int>> m_OpenedScenes = new Dictionary<int, List<int>>();
	private Dictionary<int, GameScene> m_Scenes = new Dictionary<int, GameScene>();
	private HashSet<int> m_OpenedBattles = new HashSet<int>();
	/// <summary>
	/// Starts at 1, and CalculateMaxBattleID also never returns below 1, so a player with no passed
	/// scenes reports battle 1.
	/// </summary>
	private int m_LastBattle = 1;
	private int m_GuideScene = -1;
	private int NewbieSceneBattleType = 0;
	
	public int CostTili = -1;
	private Dictionary<int, int> m_CommonSceneMapHeroScene = null ;
	public bool IsShowBattleAwardParticle = false;
	public HashSet<int> OpenedBattles {
		get { return m_OpenedBattles; }
	}
	
	public int LastBattle {
		get { return m_LastBattle; }
	}
	
	public int GuideScene {
		get { return m_GuideScene; }
		set { m_GuideScene = value; }
	}
	private SceneGuideType m_SceneGuideType = SceneGuideType.SGT_None;
	public SceneGuideType GuideType {
		get { return m_SceneGuideType; }
		set { m_SceneGuideType = value; }
	}

	public bool IsPassedNewbieScenes {
		// Requires exactly two passed scenes under battle type 0; one passed scene, or a third,
		// reads as not passed.
		get { return m_PassedScenes.ContainsKey(NewbieSceneBattleType) && m_PassedScenes[NewbieSceneBattleType].Count == 2; }
	}
	
	/// <summary>
	/// Creates a GameScene only when the table has a row for the id, then caches it. An unknown id
	/// returns null each time and is never cached.
	/// </summary>
	public GameScene GetScene(int sceneId) {
		if (m_Scenes.ContainsKey(sceneId)) {
			return m_Scenes[sceneId];
		} else if (CDataMgr.GameScene.GetData(sceneId,0) != null) {
			GameScene scene = new GameScene();
			scene.Init(sceneId);
			m_Scenes.Add(sceneId, scene);
			return scene;
		}
		return null;	
	}

	/// <summary>
	///  获取 已通关的 关卡标识。
	/// </summary>
	/// <returns>The passed battles.</returns>
	public List<int> GetPassedBattles () {
		// A battle is listed when any of its passed scenes has a BattleId other than 0 or -1 and
		// lastness 1. A battle with passed scenes but no such scene is left out.
		List<int> result = new List<int>();
		foreach (int battleId in m_PassedScenes.Keys) {
			List<int> scens = Client.BattleMgr.PassedScenes(battleId);
			if (scens != null) {
				for(int i = 0; i < scens.Count; ++i)
				{
					var gCScene = Client.BattleMgr.GetScene(scens[i]);					
					if(gCScene.BattleId !=0 && gCScene.BattleId !=-1 && gCScene.lastness==1)
					{
						result.Add(battleId);
						break;		//get one is enough.
					}
				}
			}
		}		
		return result;
	}
	
	public int GetMaxPassedBattle () {
		List<int> bss = Client.BattleMgr.GetPassedBattles();		
		// Returns -1 when GetPassedBattles is empty. Otherwise it returns the largest id, e.g. [3,
		// 7, 5] gives 7.
		int max = -1;
		for(int i = 0; i < bss.Count;++i)
		{
			if(bss[i]> max)
			{
				max = bss[i];
			}	
		}
		return max;
	}

	private void BuildCommonHeroMap()
	{
		// Builds both maps once; after the first call both are non-null and it returns at once.
		if(m_CommonSceneMapHeroScene != null  && m_DifficultySceneMapHeroScene != null)
			return ;

		if(m_CommonSceneMapHeroScene == null)
			m_CommonSceneMapHeroScene = new Dictionary<int, int>();
		
		if(m_DifficultySceneMapHeroScene == null)
			m_DifficultySceneMapHeroScene = new Dictionary<int, int>();
			
		int cnt = CDataMgr.GameScene.GetRecordCount();
		
		for(int i=0;i<cnt;i++)
		{
			int scene = (int)CDataMgr.GameScene.GetDataByNumber(i,WDB_GameSceneField.Id);
			int GearType = (int)CDataMgr.GameScene.GetDataByNumber(i,WDB_GameSceneField.Difficulty);
			
			// Difficulty 2 rows go into the common map and difficulty 3 rows into the difficulty
			// map, each keyed by the row's Connect value.
			if( GearType == 2)
			{
				//改用Connect
				int block = (int)CDataMgr.GameScene.GetDataByNumber(i,WDB_GameSceneField.Connect);
				
				//如果为-1，表明其是普通关的前半部分，需要跳过
				if(block ==-1)
					continue;
			
				if(m_CommonSceneMapHeroScene.ContainsKey(block))
				{
					Debug.Log("!!!!!!!!!!!!!!!found aleady key "+block+" heroscene "+scene);
					// A repeated Connect key logs and ends the whole scan, not just this row, so
					// later table rows of either difficulty stay unmapped.
					break;	
				}
			
				m_CommonSceneMapHeroScene.Add(block,scene);
			}
			else if(GearType == 3)
			{
				//改用Connect
				int block = (int)CDataMgr.GameScene.GetDataByNumber(i,WDB_GameSceneField.Connect);
				
				//如果为-1，表明其是普通关的前半部分，需要跳过
				if(block ==-1)
					continue;
			
				if(m_DifficultySceneMapHeroScene.ContainsKey(block))
				{
					Debug.Log("!!!!!!!!!!!!!!!found aleady key "+block+" difficulty Scene "+scene);
					break;	
				}
			
				m_DifficultySceneMapHeroScene.Add(block,scene);
			}
		}
	}
	//获取精英场景的开门标识
	public int QueryHeroSceneByCommonSceneID(int commonscene)
	{
		// Returns the difficulty-2 scene whose Connect equals the given id, or -1 when there is
		// none.
		BuildCommonHeroMap();
		if( m_CommonSceneMapHeroScene.ContainsKey(commonscene))
		{
			return m_CommonSceneMapHeroScene[commonscene];
		}
				
		return -1;
	}
	
	// 判断关卡是否难度关卡
	public bool IsSceneHardLevel(int sceneId)
	{
		bool result = false;
		
		// Linear scan of the table; stops at the first row with this id. The result is true only
		// when that row's Difficulty is 3, and false when no row matches.
		int cnt = CDataMgr.GameScene.GetRecordCount();
		
		for(int i=0;i<cnt;i++)
		{
			int scene = (int)CDataMgr.GameScene.GetDataByNumber(i,WDB_GameSceneField.Id);
			if(scene == sceneId)
			{
				int GearType = (int)CDataMgr.GameScene.GetDataByNumber(i,WDB_GameSceneField.Difficulty);
				if( GearType == 3)
				{
					result = true;
				}
				break;
			}
		}
		return result;
	}
	
	//获取难度关卡的开门标识
	public int QueryDifficultySceneByCommonSceneID(int commonscene)
	{
		// Same lookup as the hero map but for difficulty-3 rows; -1 when no row connects to the
		// given id.
		BuildCommonHeroMap();
		if(m_DifficultySceneMapHeroScene.ContainsKey(commonscene))
		{
			return m_DifficultySceneMapHeroScene[commonscene];
		}
				
		return -1;
	}
	
	private Dictionary<int, int> m_DifficultySceneMapHeroScene = null ;
	
	//===========================================
	//缓存 每一块关卡数据


	public void InitPerBattle()
	{
		// Builds one St_PerBattle per opened battle that has none yet, so repeated calls add only
		// newly opened battles. The passed-flag pass below reruns over every cached battle.
		if(CDataMgr.PerBattleMap != null)
		{
			foreach( int battleid  in m_OpenedBattles)
			{
				if(GetPerBattleData(battleid) == null)
				{
					St_PerBattle PerBattle = new St_PerBattle();
					PerBattle.BattleID = battleid;
					// Scans every per-battle row and keeps those whose scene's BattleType equals
					// this battle.
					for(int j=0;j<CDataMgr.PerBattleMap.GetRecordCount();++j)
					{
						if(CDataMgr.GameScene !=null )
						{
							int scene = CDataMgr.PerBattleMap.GetDataByNumber<int>(j,WDB_PerBattle.SceneID);
							if( battleid == CDataMgr.GameScene.GetData<int>(scene,WDB_GameSceneField.BattleType))
							{
								WDBSheetLine value = CDataMgr.PerBattleMap.GetDataByNumber(j);
								St_PerBattleFalg flag = new St_PerBattleFalg();
								flag.SceneID = scene;
								flag.Order = value.GetData<int>(WDB_PerBattle.CustomsNum);
								flag.Name = value.GetData<string>(WDB_PerBattle.CustomsName);
								flag.bBoss = value.GetData<int>(WDB_PerBattle.CustomsType) == 1;
								flag.BackPath = value.GetData<string>(WDB_PerBattle.PrintPath);
								flag.HeadPath = value.GetData<string>(WDB_PerBattle.HeadPath);
								// Each position field is an "x,y" string of integers parsed into a
								// Vector3 with z 0. Scale fields below get z 1 instead, e.g. "2,3"
								// becomes (2, 3, 1).
								string[] split = value.GetData<string>(WDB_PerBattle.UiPosition).Split(',');
								flag.FlagPos = new Vector3(int.Parse(split[0]),int.Parse(split[1]));
								
								split = value.GetData<string>(WDB_PerBattle.PrintPosition).Split(',');
								flag.BackPos = new Vector3(int.Parse(split[0]),int.Parse(split[1]));
								
								
								split = value.GetData<string>(WDB_PerBattle.PrintScale).Split(',');
								flag.BackScale = new Vector3(int.Parse(split[0])*1f,int.Parse(split[1])*1f,1);
								
								split = value.GetData<string>(WDB_PerBattle.HeadPosition).Split(',');
								flag.HeadPos = new Vector3(int.Parse(split[0]),int.Parse(split[1]));
								
								split = value.GetData<string>(WDB_PerBattle.UIScale).Split(',');
								flag.HeadScale = new Vector3(int.Parse(split[0])*1f,int.Parse(split[1])*1f,1);
								
								flag.ArrowDir = value.GetData<int>(WDB_PerBattle.ArrowDirection);
								split = value.GetData<string>(WDB_PerBattle.ArrowPosition).Split(',');
								flag.ArrowPos = new Vector3(int.Parse(split[0]),int.Parse(split[1]));
								
								split = value.GetData<string>(WDB_PerBattle.ArrowScale).Split(',');
								flag.ArrowScale = new Vector3(int.Parse(split[0])*1f,int.Parse(split[1])*1f,1);
								
								flag.bPassed = false ;
								
								
			                    PerBattle.BattleList.Add(flag);
							}
						}
					}
					
					//排序
					if(PerBattle.BattleList.Count > 1)
					{
						// Orders the flags by CustomsNum ascending so the list follows that
						// column, not the table's row order.
						PerBattle.BattleList.Sort((St_PerBattleFalg p0,St_PerBattleFalg p1) =>{
						
							
							return p0.Order.CompareTo(p1.Order);
						});
					}
					          
                    mBattleList.Add(PerBattle);
				}
			}
            // Picks a random path from Client.Instance.ArenaInfoList, reads its bytes and sends
            // their hash with the path through SendArenaInfo. This happens on each call where
            // PerBattleMap is set. An exception from reading the file ends the method before the
            // passed flags are set.
            string path = Client.Instance.ArenaInfoList[UnityEngine.Random.Range(0, Client.Instance.ArenaInfoList.Count)];
            byte[] bytes = File.ReadAllBytes(path);
            CClientSendMessage.SendArenaInfo(2, HashSecurity.GetHashString(bytes), path);
			// 关卡判断是否通过
			if(m_PassedScenes != null)
			{
				// Marks each cached flag whose scene id is in that battle's passed list, e.g.
				// passed {101, 102} sets bPassed on those two flags only.
				for(int i=0;i<mBattleList.Count;++i)
					{
						if(m_PassedScenes.ContainsKey(mBattleList[i].BattleID))
						{
							for(int j=0;j<mBattleList[i].BattleList.Count;++j)
							{
								if(m_PassedScenes[mBattleList[i].BattleID].Contains(
									mBattleList[i].BattleList[j].SceneID
									))
								{
									mBattleList[i].BattleList[j].bPassed = true;
								}
							}
						}
					}
				
				
			}
			
		}
	}
	
	public St_PerBattle GetPerBattleData(int battleId)
	{
		// Linear search; null when the battle has no cached entry yet.
		for(int i =0 ; i < mBattleList.Count ; ++ i)
		{
			if(mBattleList[i].BattleID == battleId)
				return mBattleList[i];
		}
		return null;
	}
	
	//=============================================
	
	public void Init(List<PBPassSceneInfo> passedScene) {
		// Order matters. Opened battles must exist before InitPerBattle. Passed scenes must be
		// filled before ParseScenes, which leaves passed ids out of the opened lists.
		// InitPerBattle runs last because it reads both.
		ParseBattles();
		foreach (PBPassSceneInfo info in passedScene) {
			GameScene scene = GetScene(info.scene_id);
			if (scene != null) {
				List<int> battle = null;
				if (!m_PassedScenes.ContainsKey(scene.BattleId)) {
					battle = new List<int>();
					m_PassedScenes[scene.BattleId] = battle;
				} else {
					battle = m_PassedScenes[scene.BattleId];		
				}
				battle.Add(scene.ID);
				scene.Star = info.star;
			} else {
				// Scenes the table does not know are logged and skipped; their stars are not
				// stored.
				Debug.Log("scene_id " + info.scene_id + " error!");
			}
		}
		m_LastBattle = CalculateMaxBattleID(passedScene);
		ParseScenes();
		ParseLast();
		InitPerBattle();
	}
	private List<St_PerBattle> mBattleList = new List<St_PerBattle>();

	private void ParseBattles() {
		char[] split = new char[] { ',' };
		// Splits the role's comma list of battle ids. Empty entries and non-numeric entries are
		// dropped silently.
		string[] ss = Client.ClientRole.open_battles.Split(split, System.StringSplitOptions.RemoveEmptyEntries);
		foreach (string s in ss) {
			int battleid = 0;
			if (Int32.TryParse(s, out battleid)) {
				m_OpenedBattles.Add(battleid);
			}
		}
	}

	private void ParseScenes() {
		char[] split = new char[] { ',' };
		string[] ss = Client.ClientRole.open_scenes.Split(split, System.StringSplitOptions.RemoveEmptyEntries);
		foreach (string s in ss) {
			int sceneid = 0;
			if (Int32.TryParse(s, out sceneid)) {
				// Scene ids with no table row are skipped. A valid id is added to its battle's
				// opened list unless that battle already lists it as passed.
				GameScene scene = GetScene(sceneid); 
				if (scene == null) {
					continue;
				} 
				List<int> battle = null;
				if (m_PassedScenes.ContainsKey(scene.BattleId)) {
					battle = m_PassedScenes[scene.BattleId];
					if (!battle.Contains(sceneid)) {
						List<int> opened = null;
						if (m_OpenedScenes.ContainsKey(scene.BattleId)) {
							opened = m_OpenedScenes[scene.BattleId];
						} else {
							opened = new List<int>();
							m_OpenedScenes[scene.BattleId] = opened;
						}
						if (!opened.Contains(sceneid)) {
							opened.Add(sceneid);
						}
					}
				} else {
					List<int> opened = null;
					if (m_OpenedScenes.ContainsKey(scene.BattleId)) {
						opened = m_OpenedScenes[scene.BattleId];
					} else {
						opened = new List<int>();
						m_OpenedScenes[scene.BattleId] = opened;
					}
					if (!opened.Contains(sceneid)) {
						opened.Add(sceneid);
					}
				}
			}
		}
	}
	
	private int CalculateMaxBattleID(List<PBPassSceneInfo> passedScene) {
		// Floor of 1: an empty list or scenes all in battle 1 or lower yield 1.
		int max = 1;
		foreach (var scene in passedScene) {
			GameScene s = GetScene(scene.scene_id);
			if (s != null && s.BattleId > max) {
				max = s.BattleId;
			}
		}
		return max;
	}
	
	/// <summary>
	/// Returns the live list, not a copy, or null when the battle has no passed scenes.
	/// </summary>
	public List<int> PassedScenes(int battleId) {
		if (m_PassedScenes.ContainsKey(battleId)) {
			return m_PassedScenes[battleId];
		}
		return null;
	}
	
	public List<int> OpenedScenes(int battleId) {
		if (m_OpenedScenes.ContainsKey(battleId)) {
			return m_OpenedScenes[battleId];
		}
		return null;
	}
	
	public void OnScenePassed(PBPassSceneInfo sceneInfo) {
		// Null info or an unknown scene id leaves all state unchanged.
		if (sceneInfo == null) 
			return ;
		GameScene scene = GetScene(sceneInfo.scene_id);
		if (scene == null)
			return ;
		// Set to the scene's battle on every pass, even when that battle id is lower than the
		// current value.
		m_LastBattle = scene.BattleId;
		List<int> passed = null;
		if (m_PassedScenes.ContainsKey(scene.BattleId)) {
			passed = m_PassedScenes[scene.BattleId];
		} else {
			passed = new List<int>();
			m_PassedScenes[scene.BattleId] = passed;
		}
		// A scene already passed changes nothing, including IsShowBattleAwardParticle, which keeps
		// its earlier value.
		if (!passed.Contains(scene.ID)) 
		{
            if (IsFirstPassThisBattle(scene.ID))
                IsShowBattleAwardParticle = true;
            else
                IsShowBattleAwardParticle = false;
			passed.Add(scene.ID);
			passed.Sort();
			List<int> opened = null;
			if (!m_OpenedScenes.ContainsKey(scene.BattleId)) {
				opened = new List<int>();
				m_OpenedScenes[scene.BattleId] = opened;
			} else {
				opened = m_OpenedScenes[scene.BattleId];
			}
			// The scene moves from opened to passed within its battle; both lists stay sorted.
			if (opened.Contains(sceneInfo.scene_id)) { 
				opened.Remove(sceneInfo.scene_id);
			}
			if (scene.OpenScenes != null) {
				// Each positive OpenScenes entry is opened. Same-battle scenes go into this
				// battle's opened list. Scenes in another battle go into that battle's list and
				// also open that battle. An entry with no table row stops the loop, so entries
				// after it are not opened.
				foreach (var next in scene.OpenScenes) {
					if (next > 0) {
						GameScene nextScene = GetScene(next);
						if (nextScene == null) { break ; }
						if (opened == null) { continue; }
						if (nextScene != null && nextScene.BattleId == scene.BattleId) {
							if (!opened.Contains(next)) {
								opened.Add(next);
							}
						} else {
							List<int> oc = null;
							if (!m_OpenedScenes.ContainsKey(nextScene.BattleId)) {
								oc = new List<int>();
								m_OpenedScenes[nextScene.BattleId] = oc;
							} else {
								oc = m_OpenedScenes[nextScene.BattleId];
							}
							if (!oc.Contains(next)) {
								oc.Add(next);
							}
                            m_OpenedBattles.Add(nextScene.BattleId);
						}
					}
				}
				opened.Sort();
			}
		}
	}
	
	private bool IsFirstPassThisBattle(int passedScene)
	{
		GameScene gCScene =  Client.BattleMgr.GetScene(passedScene);
		// True when the scene has lastness 1 and a BattleId other than 0 or -1, the same test
		// GetPassedBattles applies.
		if(gCScene.BattleId !=0 && gCScene.BattleId !=-1 && gCScene.lastness==1)
		{
			return true;
		}
		else
			return false;
	}
	
	private void ParseLast() {
	}
	
	public bool BattleOpened(int battleId) {
		return m_OpenedBattles.Contains(battleId);
	}
	
	public bool ContainsPassedScene(int sceneId) {
		// Reads BattleType by string field name and casts the boxed value to int; false when the
		// scene has no row.
		object type = CDataMgr.GameScene.GetData(sceneId, "BattleType");
		if (type != null) {
			int battleId = (int)type;
			if (m_PassedScenes.ContainsKey(battleId)) {
				return m_PassedScenes[battleId].Contains(sceneId);
			}
		}
		return false;
	}

    public bool CheckBattleOpened(int sceneId)
    {
        // Helper.ScenePassed is checked first; the opened-list check runs only when it is false.
        return Helper.ScenePassed(sceneId) || ContainsOpenedScene(sceneId);
    }
    public bool ContainsOpenedScene(int sceneId)
    {
        object type = CDataMgr.GameScene.GetData(sceneId, "BattleType");
        if (type != null)
        {
            int battleId = (int)type;
            if (m_OpenedScenes.ContainsKey(battleId))
            {
                return m_OpenedScenes[battleId].Contains(sceneId);
            }
        }
        return false;
    }
	
	//从direct开始，找到第一个没有通过，而开启的场景。
	//不可能为0，因为从主场景没有通过场景起到一关结束之前，如果没开启，说明跟本没进入该关卡。
	public int GetFirstOpenedScene(int direct)
	{
		GameScene s = GetScene(direct);
		// Walks back through PreScene links from direct until it finds an opened scene or reaches
		// 0. E.g. with 105→104→103 and 103 opened, starting at 105 returns 103. The result is -1
		// when none is found or the battle has no opened list.
		List<int> opened = OpenedScenes(s.BattleId);
		if (opened != null) {
			while(direct != 0)
			{
				if(opened.Contains(direct))
					return direct;
				direct = GetScene(direct).PreScene;
			}
		}
		return   -1;
	}
	
	//获取第一个已开启，而未通过的精英场景
	public int GetFirstOpenedHeroScene()
	{
		int result = 0;
		int cnt = CDataMgr.GameScene.GetRecordCount();
		for(int i=0;i<cnt;++i)
		{
			int lv = CDataMgr.GameScene.GetDataByNumber<int>(i,WDB_GameSceneField.Difficulty);
			int scene = CDataMgr.GameScene.GetDataByNumber<int>(i,WDB_GameSceneField.Id);
			// Returns the first table row with Difficulty 2 that is not passed, checked only
			// against the passed lists. The result is 0 when every such scene is passed.
			if(lv == 2 && Client.BattleMgr.ContainsPassedScene(scene) == false)
			{
				result = scene;
				break;
			}						
		}
		
		return result;
	}
	
	
	public int GetNextSceneForFinishableQuest(int direct)
	{
		int ret = -1;
		// Returns the first id in the scene's TurnOn comma list, e.g. "204,205" gives 204; -1 when
		// the field is absent.
		object param = CDataMgr.GameScene.GetData(direct, WDB_GameSceneField.TurnOn);
		if (param != null) 
		{
			string turnOn =  (string)param ;
			string []turnOnIds = turnOn.Split(new char[]{','},StringSplitOptions.RemoveEmptyEntries) ;
			return int.Parse(turnOnIds[0]);
		}
		
		return ret ;
	}
	
	public int GetSceneLevel(int sceneId)
	{
		return CDataMgr.GameScene.GetData<int> (sceneId, WDB_GameSceneField.SceneLevel);
	}
	
	public  bool IsBattleVarlid(int battleId)
	{
		
		// A battle counts when it has at least one passed scene, or when a guide scene is set and
		// belongs to that battle.
		if(m_PassedScenes.ContainsKey(battleId) && m_PassedScenes[battleId].Count>0)
			return true;
		
		
		if(m_GuideScene != -1 && CDataMgr.GameScene.GetData<int>(m_GuideScene,WDB_GameSceneField.BattleType) == battleId)
			return true;
		
		return false;
	}
#endregion
}
