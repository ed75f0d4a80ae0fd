/*
 * Holds the game scenes for the current battle type along with the current battle scene and room
 * ids. Setting CurrBattleTp to a new value clears the list and rebuilds it from the
 * CDataMgr.GameScene sheet, keeping the rows whose BattleType matches and sorting them by
 * UnLockLevel, highest first. Every assignment also updates Client.CurrentScene.PveMoreType for
 * two battle types. GetMGameScene finds a scene by id, and when it is absent it loads that row
 * from the sheet and appends it.
 */
using UnityEngine;
using System.Collections.Generic;

public class HeroPveMoreMgr
{
    //当前状态
    public int CurrState;

    //当前战斗场景ID
    public int CurrBattleSceneId;

    //当前战斗房间ID
    public int CurrBattleRoomId;

    //当前战斗类型
    private BattleTypes mCurrBattleTp = BattleTypes.BT_None;
    /// <summary>
    /// Init runs only when the value changes, so assigning the same type again keeps the list. The
    /// switch below still runs on every assignment, and types other than these two leave
    /// PveMoreType unchanged.
    /// </summary>
    public BattleTypes CurrBattleTp
    {
        get
        {
            return mCurrBattleTp;
        }
        set
        {
            if (mCurrBattleTp != value)
            {
                mCurrBattleTp = value;

                //初始化
                this.Init();
            }

            switch (mCurrBattleTp)
            {
                case BattleTypes.BT_PVEMore:
                    Client.CurrentScene.PveMoreType = 1;                    
                    break;
                case BattleTypes.BT_CASTLE:
                    Client.CurrentScene.PveMoreType = 4;
                    break;
            }
        }
    }

    //游戏场景
    private List<ModelGameScene> mMGameScenes = new List<ModelGameScene>();
    public List<ModelGameScene> MGameScenes
    {
        get
        {
            return mMGameScenes;
        }
    }

    //初始化
    public void Init()
    {
        mMGameScenes.Clear();

        this.InitSceneData();
    }

    //初始化场景信息
    void InitSceneData()
    {
        if (CDataMgr.GameScene != null)
        {
            int sceneCount = CDataMgr.GameScene.GetRecordCount();
            if (sceneCount > 0)
            {
                int index = 0;
                if (CDataMgr.GameScene.GetFieldByName("BattleType", out index))
                {
                    bool hasResult = false;
                    int resultNum = 0;
                    // The scan treats matching rows as one block: after at least one match, the
                    // first row that does not match ends the loop, so matches lower in the sheet
                    // are not added.
                    for (int i = 0; i < sceneCount; i++)
                    {
                        int result = CDataMgr.GameScene.GetDataByNumber<int>(i, index);
                        if (result == (int)mCurrBattleTp)
                        {
                            this.AddGameScene(CDataMgr.GameScene.GetDataByNumber(i));
                            hasResult = true;
                            resultNum++;
                        }
                        else
                        {
                            if (hasResult) break;
                        }
                    }

                    if (mMGameScenes.Count > 1)
                    {
                        // Comparing p1 to p0 gives descending order, so unlock levels 10, 30, 20
                        // become 30, 20, 10, and CreateRoom lists the highest-level scenes at the
                        // top.
                        mMGameScenes.Sort(delegate(ModelGameScene p0, ModelGameScene p1)
                        {
                            return p1.UnLockLevel.CompareTo(p0.UnLockLevel);
                        });
                    }
                }
            }
        }
    }

    //添加场景信息
    void AddGameScene(WDBSheetLine line)
    {
        if(CDataMgr.GameScene != null && line != null)
        {
            ModelGameScene model = new ModelGameScene();
            // LoadConfig receives both the sheet and the row, so the model reads the fields of
            // that row.
            model.LoadConfig(CDataMgr.GameScene, line);
            mMGameScenes.Add(model);            
        }
    }

    //添加游戏场景
    void AddGameScene(int id)
    {
        // Ids of 0 or below are ignored, and an id with no row in the sheet adds nothing.
        if (id > 0 && CDataMgr.GameScene != null)
        {
            WDBSheetLine line = CDataMgr.GameScene.GetData(id);
            if (line != null)
            {
                this.AddGameScene(line);
            }
        }
    }

    //获取指定游戏场景
    public ModelGameScene GetMGameScene(int id)
    {
        // Returns null when id is 0 or below or when neither the list nor the sheet has the scene.
        if (id > 0 && mMGameScenes != null)
        {
            foreach (ModelGameScene model in mMGameScenes)
            {
                if (model.SceneID == id)
                {
                    return model;
                }
            }

            // The loaded scene is appended whatever its BattleType and the list is not sorted
            // again, so the scene sits at the end and CreateRoom also shows it if it is unlocked.
            AddGameScene(id);

            foreach (ModelGameScene model in mMGameScenes)
            {
                if (model.SceneID == id)
                {
                    return model;
                }
            }
        }
        return null;
    }
}
