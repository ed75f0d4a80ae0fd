/*
 * Draws one battle's map page: a background texture, one flag per scene and the hero/common map
 * switch. SetCellData picks the battle id and calls LoadMap. LoadMap places flags for passed
 * scenes first, then for scenes named by accepted and finishable quests, then for the remaining
 * scenes. AddFlag drops any scene already placed, so the first placement of a scene decides its
 * stars and fire state. Flag objects are pooled in FlagList and reused across loads, while m_Flags
 * is rebuilt on each load; client events for hero-map selection and star awards are hooked in
 * OnEnable and unhooked in OnDisable.
 */
using System.Collections.Generic;
using UnityEngine;

public class BattleUI : BasePageViewCell
{
    public UITexture m_BattleMap;
    public GameObject m_FlagObject;
    public GameObject FlagPrefab;
    public GameObject m_BattleMapLinePoint;
    /// <summary>
    /// Maps a scene id to the flag placed for it during the current LoadMap. It is cleared at each
    /// load and used to reject a second flag for the same scene.
    /// </summary>
    private Dictionary<int, SceneFlag> m_Flags = new Dictionary<int, SceneFlag>();
    public GameObject RadioBtns;

    public UIColorLabel m_Title;
    public BattleAwardSubController m_BattleAwardCtr;
    int mCurrentGetStarNum = 0;
    /// <summary>
    /// Set when the server reports the star award for the shown battle, so the award button shows
    /// text 7031 without checking again.
    /// </summary>
    bool bAddAward = false;

    /// <summary>
    /// mFlagIdx and mPosIdx both restart at 1 in LoadMap and each advance once per placed flag, so
    /// they name the same FlagList slot. mFlagIdx picks the slot to create or reactivate; mPosIdx
    /// picks the slot to position.
    /// </summary>
    private int mFlagIdx = 1;
    private int mPosIdx = 1;
    /// <summary>
    /// Pool of flag objects keyed from 1 upward. Entries survive LoadMap: they are deactivated,
    /// then reactivated as needed, instead of being recreated.
    /// </summary>
    private Dictionary<int, GameObject> FlagList = new Dictionary<int, GameObject>();

    public GameBattleMap m_GameBattleMap;
    public int m_BattleID = 0;
    /// <summary>
    /// 显示旗帜
    /// </summary>
    private bool displayFlag = false;
    private St_PerBattle mCurrBattleData;
    /// <summary>
    /// True when the hero map is chosen; flags are built in hero mode only if the battle also has a
    /// hero map.
    /// </summary>
    private bool bHeroMapState = false;
    public UIRadioButton CommonBtn;
    public UIRadioButton HeroBtn;

    /// <summary>
    /// Static, so loaded background materials are shared by every BattleUI, keyed by map path, and
    /// kept across battle switches.
    /// </summary>
    private static Dictionary<string, Material> mBackgroundMap = new Dictionary<string, Material>();
    bool bHaveHeroMap = false;
    /// <summary>
    /// True after a map-switch event, which stops LoadMap from redirecting to the hero button for a
    /// guide scene again; SetCellData clears it for a new battle.
    /// </summary>
    bool bHandChange = false;
    #region BattleUI Load

    /** 加载背景图*/
    private void LoadBackGround()
    {
        // Stretches the texture's x scale to the screen width.
        float width = GameObjectOperator.GetScreenSize().x;
        Vector3 localScale = m_BattleMap.transform.localScale;
        localScale.x = width;
        m_BattleMap.transform.localScale = localScale;

        string mapPath = CDataMgr.Battle.GetData<string>(m_BattleID, WDB_BattleField.MapPath);
        // A cached entry is applied only when the material and its texture are both still present.
        if (mBackgroundMap.ContainsKey(mapPath))
        {
            if (mBackgroundMap[mapPath] != null && mBackgroundMap[mapPath].mainTexture != null)
            {
                m_BattleMap.material = mBackgroundMap[mapPath];
            }
        }
        else
        {
            // The first request for a path loads "<path>.jpg" synchronously and caches the
            // resulting material under that path.
            m_BattleMap.material = Singleton<Client>.Instance.BundleManager.SyncLoadTex(mapPath + ".jpg", true);
            mBackgroundMap.Add(mapPath, m_BattleMap.material);
        }

        m_BattleMap.visibleFlag = 1;
        m_BattleMap.depth = 0;
    }

    private void DestroyBackGround()
    {
        if (m_BattleMap != null)
        {
            m_BattleMap.ReleaseSyncLoadMaterial();
        }

        // Releases every cached material, including ones other pages may be showing, and empties
        // the static cache.
        if (mBackgroundMap != null && mBackgroundMap.Count > 0)
        {
            foreach (var texture in mBackgroundMap)
            {
                UITexture.ReleaseMaterialAndTexture(texture.Value);
            }
            mBackgroundMap.Clear();
        }
    }

    #endregion

    public GameObject CommonHightLight1;
    public GameObject CommonHightLigth2;
    public GameObject HeroHightLight1;
    public GameObject HeroHightLight2;

    /// <summary>
    /// true turns on CommonHightLight1 and HeroHightLight1 and hides the other two; false does the
    /// reverse. SelectHeroMapEve passes false for the hero map.
    /// </summary>
    void SwitchHighLight(bool swith)
    {
        CommonHightLight1.SetActive(swith);
        CommonHightLigth2.SetActive(!swith);
        HeroHightLight1.SetActive(swith);
        HeroHightLight2.SetActive(!swith);
    }

    void OnCommonBtn()
    {
        // Only raises the client request; the reload happens in SelectHeroMapEve, which is hooked
        // to the client's SelectHeroMapEve event.
        Client.DoSelectHeroMap(false);
    }

    void OnHeroBtn()
    {
        Client.DoSelectHeroMap(true);
    }

    void SelectHeroMapEve(bool state)
    {
        // Marks the change as manual before LoadMap so the guide redirect to the hero button is
        // skipped.
        bHeroMapState = state;
        bHandChange = true;
        LoadMap();
        if (state)
        {
            HeroBtn.SetBackSelect(true);
            CommonBtn.SetBackSelect(false);
            SwitchHighLight(false);
        }
        else
        {
            HeroBtn.SetBackSelect(false);
            CommonBtn.SetBackSelect(true);
            SwitchHighLight(true);
        }
    }


    void Awake()
    {
        // Hooked in Awake and unhooked in OnDestroy, unlike the other client events, so it stays
        // hooked while the page is disabled.
        Singleton<Client>.Instance.AwardGrowUpGain += AwardGrowUpGain;
    }

    void OnDestroy()
    {
        Singleton<Client>.Instance.AwardGrowUpGain -= AwardGrowUpGain;
        DestroyBackGround();
    }

    void OnEnable()
    {
        // Refreshes the map reference from the static instance each time the page is enabled;
        // AddFlagPos and the award methods use it.
        m_GameBattleMap = GameBattleMap.GameBattleMapInstance;
        Singleton<Client>.Instance.BattleStarAward += OnBattleStarAward;
        Singleton<Client>.Instance.ReleaseAwardGainItem += ReleaseGain;
        Singleton<Client>.Instance.SelectHeroMapEve += SelectHeroMapEve;
    }


    void ReleaseGain(int minType)
    {
    }

    public override void SetCellData(object cellData)
    {
        base.SetCellData(cellData);
        // cellData is a boxed int. Equals skips the reload when the same battle is set again, and
        // a non-int value makes the cast below throw.
        if (m_BattleID.Equals(cellData))
        {
            return;
        }
        m_BattleID = (int)cellData;
        // A new battle starts as not hand-changed, so the guide redirect may apply.
        bHandChange = false;
        LoadMap();
    }


    void OnDisable()
    {
        Singleton<Client>.Instance.BattleStarAward -= OnBattleStarAward;
        Singleton<Client>.Instance.ReleaseAwardGainItem -= ReleaseGain;
        Singleton<Client>.Instance.SelectHeroMapEve -= SelectHeroMapEve;
    }


    #region battle内容

    /// <summary>
    /// 引导功能
    /// </summary>
    private bool IsGuideSceneHero(ref int battle)
    {
        // Reports whether the current guide scene has difficulty 2 and writes that scene's battle
        // type into battle. With no guide scene (-1), it returns false and leaves battle
        // unchanged.
        bool isHero = false;

        if (Client.BattleMgr.GuideScene != -1)
        {
            isHero = CDataMgr.GameScene.GetData<int>(Client.BattleMgr.GuideScene, WDB_GameSceneField.Difficulty) == 2;
            battle = CDataMgr.GameScene.GetData<int>(Client.BattleMgr.GuideScene, WDB_GameSceneField.BattleType);
        }

        return isHero;
    }

    /// <summary>
    /// Returns a guide type for at most one flag per LoadMap. displayFlag is reset at the start of
    /// LoadMap, set by the first match, and makes later calls return SGT_None. A scene matches only
    /// if it is in the same battle as the guide scene and is an opened quest scene, the guide scene
    /// itself, or the scene the guide scene connects to when the guide scene has difficulty 2.
    /// </summary>
    private SceneGuideType GetGuideType(int sceneId, bool isOpenScene)
    {
        if (Client.BattleMgr.GuideScene != -1)
        {
            int curBattle = Client.BattleMgr.GetScene(Client.BattleMgr.GuideScene).BattleId;
            int curScene2 = Client.BattleMgr.GetScene(sceneId).BattleId;

            if (displayFlag || curBattle != curScene2)
            {
                return SceneGuideType.SGT_None;
            }

            if (isOpenScene)
            {
                displayFlag = true;
                return Client.BattleMgr.GuideType;
            }

            if (sceneId == Client.BattleMgr.GuideScene)
            {
                displayFlag = true;
                return Client.BattleMgr.GuideType;
            }

            int conets = CDataMgr.GameScene.GetData<int>(Client.BattleMgr.GuideScene, WDB_GameSceneField.Connect);
            int difficulty = CDataMgr.GameScene.GetData<int>(Client.BattleMgr.GuideScene, WDB_GameSceneField.Difficulty);
            if (difficulty == 2 && sceneId == conets)
            {
                displayFlag = true;
                return Client.BattleMgr.GuideType;
            }

            return SceneGuideType.SGT_None;
        }

        return SceneGuideType.SGT_None;
    }

    /// <summary>
    /// 获取某个战役的普通场景是否已满星
    /// </summary>
    public static bool GetBattleStarNumBySceneId(int battleId)
    {
        // Full means the passed normal-difficulty scenes, other than the default scene, hold at
        // least three stars per entry of the battle's map asset. Example: an asset with 4 entries
        // needs 12 stars, and passed normal scenes with 3, 3, 3 and 2 stars give 11, so the result
        // is false. Stars from other difficulties never count.
        int starCount = 0;
        BattleMapAsset mConfig = Singleton<DataLoader>.Instance.LoadCommonData("CommonData/BattleMap/Battle" + battleId) as BattleMapAsset;
        // The asset is loaded from "CommonData/BattleMap/Battle" plus the id and must exist, since
        // m_Data is read without a check.
        int allStarNum = mConfig.m_Data.Count * 3;
        List<int> passedScene = Client.BattleMgr.PassedScenes(battleId);

        if (passedScene != null)
        {
            foreach (int i in passedScene)
            {
                GameScene gameScene = Client.BattleMgr.GetScene(i);
                if (gameScene != null)
                {
                    if (gameScene.ID == CPlayerConfig.DefaultScene) { continue; }
                    if (gameScene.Difficulty == GameScene.ESceneDifficulty.E_SD_Normal)
                    {
                        starCount += gameScene.Star;
                    }
                }
            }
        }

        if (starCount >= allStarNum)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Adds a copy of FlagPrefab as a child of m_FlagObject.
    /// </summary>
    private GameObject CreateFlag(int sceneId)
    {
        return NGUITools.AddChild(m_FlagObject, FlagPrefab);
    }
    #endregion

    /// <summary>
    /// Rebuilds the flags for the current battle and hero-map state.
    /// </summary>
    public void LoadMap()
    {
        // Reset first so each load can show one guide flag again, even when it takes one of the
        // early returns below.
        displayFlag = false;
        // Id 0 means no battle has been set yet.
        if (m_BattleID == 0) { return; }
        // The background is loaded only when the texture has no material yet.
        if (m_BattleMap != null && m_BattleMap.material == null) { LoadBackGround(); }
        mCurrBattleData = Client.BattleMgr.GetPerBattleData(m_BattleID);
        m_Title.text = (string)CDataMgr.Battle.GetData(m_BattleID, WDB_BattleField.Name);

        // The title is set even when the battle has no per-battle data; in that case no flags
        // change.
        if (mCurrBattleData == null)
        {
            return;
        }
        bHaveHeroMap = mCurrBattleData.HasHeroBattle();
        if (bHaveHeroMap)
        {
            RadioBtns.SetActive(true);
            int battle = -1;
            // On an automatic load of the battle that holds a hero guide scene, the page hands off
            // to the hero button and stops here. SelectHeroMapEve sets bHandChange before
            // reloading, so this redirect is not repeated.
            if (!bHandChange && IsGuideSceneHero(ref battle))
            {
                if (battle == m_BattleID)
                {
                    HeroBtn.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
                    return;
                }
            }
        }
        else
        {
            RadioBtns.SetActive(false);
        }

        // 升级进度星级置0
        mCurrentGetStarNum = 0;
        // Both slot counters restart so flags fill FlagList from slot 1 again.
        mPosIdx = 1;
        mFlagIdx = 1;


        // 旗帜位置读取

        ClearFlags();

        // Every pooled flag is hidden; AddFlag reactivates one slot per placed scene, and any
        // extras stay hidden.
        foreach (var member in FlagList.Values)
        {
            GameObjectOperator.SetGameObjectUnActive(member);
        }



        // Passed scenes go first, carrying their earned stars and shown with their level.
        List<int> passedScene = Client.BattleMgr.PassedScenes(m_BattleID);
        if (passedScene != null)
        {
            for (int i = 0; i < passedScene.Count; i++)
            {
                St_PerBattleFalg flagData = mCurrBattleData.GetPerBattleFlag(passedScene[i]);
                if (flagData != null)
                {
                    GameScene gameScene = Client.BattleMgr.GetScene(passedScene[i]);
                    AddFlag(flagData, gameScene.Star, false, false, GetGuideType(flagData.SceneID, false), true);
                }
            }
        }

        List<int> openedScene = Client.BattleMgr.OpenedScenes(m_BattleID);
        if (openedScene != null)
        {
            // Accepted quests whose Direct value is above 1000 and names a scene in this battle
            // mark that scene's first opened scene as fire and new, with zero stars.
            foreach (int questId in Client.QuestMgr.AcceptedQuests)
            {
                Quest quest = Client.QuestMgr.GetQuest(questId);
                if (quest.Direct > 1000)
                {
                    if (m_BattleID == (int)CDataMgr.GameScene.GetData(quest.Direct, WDB_GameSceneField.BattleType))
                    {
                        int sceneId = Client.BattleMgr.GetFirstOpenedScene(quest.Direct);
                        if (sceneId != -1)
                        {
                            St_PerBattleFalg flagData = mCurrBattleData.GetPerBattleFlag(sceneId);
                            if (flagData != null)
                            {
                                AddFlag(flagData, 0, true, true, GetGuideType(flagData.SceneID, true), true);
                            }
                        }
                    }
                }
            }

            foreach (int questId in Client.QuestMgr.FinishableQuests)
            {
                Quest quest = Client.QuestMgr.GetQuest(questId);
                if (quest.Direct > 1000)
                {
                    if (m_BattleID == (int)CDataMgr.GameScene.GetData(quest.Direct, WDB_GameSceneField.BattleType))
                    {
                        int sceneId = Client.BattleMgr.GetFirstOpenedScene(quest.Direct);
                        if (sceneId != -1)
                        {
                            // Finishable quests add a flag only while the pool size differs from
                            // the battle's scene count.
                            if (FlagList.Count != mCurrBattleData.BattleList.Count)
                            {
                                St_PerBattleFalg flagData = mCurrBattleData.GetPerBattleFlag(sceneId);
                                if (flagData != null)
                                {
                                    AddFlag(flagData, 0, true, true, GetGuideType(flagData.SceneID, true), true);
                                }
                            }
                        }
                    }
                }
            }
        }

        // Scenes not yet passed get flags last, with their current stars and needShowLevel false.
        // Scenes the quest loops already placed keep that placement.
        for (int i = 0; i < mCurrBattleData.BattleList.Count; i++)
        {
            int sceneId = mCurrBattleData.BattleList[i].SceneID;
            if (passedScene == null || !passedScene.Contains(sceneId))
            {
                St_PerBattleFalg flagData = mCurrBattleData.BattleList[i];
                if (flagData != null)
                {
                    GameScene gameScene = Client.BattleMgr.GetScene(sceneId);
                    AddFlag(flagData, gameScene.Star, false, false, GetGuideType(flagData.SceneID, false), false);
                }
            }
        }

        // The award panel is hidden on every load, and flag x positions are then scaled to the
        // screen width.
        m_BattleAwardCtr.gameObject.SetActive(false);
        ReposFlags();
    }

    #region GiftMap

    /// <summary>
    /// True when any passed scene lists an opened scene from a different battle. Zeros in
    /// OpenScenes are skipped as empty slots, and a null list gives false.
    /// </summary>
    private bool IsPassAllInThisBattle(List<int> passedScene)
    {
        if (passedScene != null)
        {
            for (int i = 0; i < passedScene.Count; i++)
            {
                int[] OpenScenes = Client.BattleMgr.GetScene(passedScene[i]).OpenScenes;

                for (int j = 0; j < OpenScenes.Length; j++)
                {
                    if (OpenScenes[j] == 0)
                    {
                        continue;
                    }

                    GameScene gameScene = Client.BattleMgr.GetScene(OpenScenes[j]);
                    if (gameScene.BattleId != m_BattleID)
                    {
                        return true;
                    }
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Returns false when the battle id is in the received-award list and true otherwise.
    /// </summary>
    private bool IsGiftHaveGeted()
    {
        if (Client.BattleMgr.HaveGetedBattleAwardList.Contains(m_BattleID))
        {
            return false;
        }

        return true;
    }

    private void ReposFlags()
    {
        float width = GameObjectOperator.GetScreenSize().x;
        // Flag x positions are laid out for a 960-wide screen, and scale stretches them. Example:
        // a screen width of 1280 gives 1.333, so x -380 becomes about -506.7. Only x is scaled,
        // and every pooled flag is touched, including hidden ones.
        float scale = width / 960;

        foreach (var member in FlagList.Values)
        {
            Vector3 newPos = member.transform.localPosition;
            newPos.x *= scale;
            member.transform.localPosition = newPos;
        }
    }

    /// <summary>
    /// Only forgets the scene-to-flag links; pooled objects stay in FlagList.
    /// </summary>
    private void ClearFlags()
    {
        m_Flags.Clear();
    }

    private void AddFlag(St_PerBattleFalg data, int star, bool bFire, bool bNew, SceneGuideType guideType, bool needShowLevel)
    {
        // A scene already placed keeps its first flag; a later call can only turn on a guide
        // marker for it.
        if (m_Flags.ContainsKey(data.SceneID))
        {
            if (guideType != SceneGuideType.SGT_None)
            {
                m_Flags[data.SceneID].SetGuideVisible(guideType);
            }

            return;
        }

        // The slot at mFlagIdx is created the first time it is needed and reactivated on later
        // loads.
        if (!FlagList.ContainsKey(mFlagIdx))
        {
            GameObject flag = CreateFlag(data.SceneID);
            if (flag != null)
            {
                FlagList.Add(mFlagIdx, flag);
            }
        }
        else
        {
            GameObjectOperator.SetGameObjectActive(FlagList[mFlagIdx]);
        }

        mFlagIdx++;

        AddFlagPos(FlagList, data, star, bFire, bNew, guideType, needShowLevel);
    }

    private void AddFlagPos(Dictionary<int, GameObject> FlagList, St_PerBattleFalg data, int star, bool bFire, bool bNew, SceneGuideType guideType, bool needShowLevel)
    {
        // Stars of every placed flag are added into mCurrentGetStarNum.
        mCurrentGetStarNum += star;
        // mPosIdx equals the slot AddFlag just filled, because both counters move together.
        GameObject flagObj = FlagList[mPosIdx];
        flagObj.name = "Flag" + data.SceneID.ToString();
        Transform trans = flagObj.transform;
        trans.parent = m_FlagObject.transform;
        Vector3 pos = trans.localPosition;
        // FlagPos uses a 960x640 space with a top-left origin; this shifts it to a centred origin
        // with y pointing up. Example: FlagPos (100, 50) gives (-380, 270).
        pos.x = data.FlagPos.x - 480;
        pos.y = 320 - data.FlagPos.y;
        pos.z = 0;
        trans.localPosition = pos;
        Vector3 scale = trans.localScale;
        scale.x = 1;
        scale.y = 1;
        scale.z = 1;
        trans.localScale = scale;

        mPosIdx++;

        SceneFlag sceneFlag = flagObj.GetComponent<SceneFlag>();
        // Hero mode needs both the hero map selected and a hero map in this battle.
        bool bHero = (bHeroMapState && bHaveHeroMap);
        sceneFlag.Init(m_GameBattleMap, data, m_GameBattleMap.m_SceneUI, star, bFire, bNew, guideType, bHero);
        // Add throws on a duplicate id, which the check in AddFlag rules out.
        m_Flags.Add(data.SceneID, sceneFlag);
    }

    #endregion

    #region BattleAward

    private void OnBattleStarAwardBtn()
    {
        // Ids outside 1 to MaxMapSize do nothing.
        if (m_BattleID < 1 || m_BattleID > m_GameBattleMap.MaxMapSize)
        {
            return;
        }

        // Once the server has reported this battle's award, text 7031 is shown without asking the
        // map again.
        if (bAddAward)
        {
            Client.DoTishiCentre(0, CDataMgr.GetText(7031), 2);
            return;
        }

        if (m_GameBattleMap.ReadClientRoleBattleAwardInfo(m_BattleID))
        {
            Client.DoTishiCentre(0, CDataMgr.GetText(7031), 2);
        }
        else
        {
            ShowStarAward();
        }
    }

    private void ShowStarAward()
    {
        // The popup is added as a child of this page and moved to local z -5.
        GameObject StarAwardPrefab = (GameObject)Resources.Load("Prefab/UI/HeroMap/BattleStarAward", typeof(GameObject));
        GameObject starAward = NGUITools.AddChild(gameObject, StarAwardPrefab);
        Vector3 vec = starAward.transform.localPosition;
        vec.z = -5;
        starAward.transform.localPosition = vec;
        BattleStarAwardContorller controller = starAward.GetComponent<BattleStarAwardContorller>();
        if (mCurrBattleData == null) { return; }
        // Full star here means every scene in the battle list has been passed, not a star total.
        controller.Init(m_BattleID, m_GameBattleMap, mCurrBattleData.GetPassedSceneCount() == mCurrBattleData.BattleList.Count);
    }

    private void OnBattleStarAward(int battleId, List<net_protocol.PBAward> awardList, string battle)
    {
        // The award string is stored on the client role for every battle, but only the shown
        // battle's id sets bAddAward.
        Client.ClientRole.battle_award = battle;
        if (battleId == m_BattleID)
        {
            bAddAward = true;
        }
        m_BattleAwardCtr.RefreshData(false);
    }

    private void OnGetPassBattleAward()
    {
        // Requests the pass award for the shown battle from the server.
        CClientSendMessage.SendAwardBattleGain(m_BattleID);
    }

    private void AwardGrowUpGain(int battleId)
    {

    }

    #endregion
}
