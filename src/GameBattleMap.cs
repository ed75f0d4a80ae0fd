using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The campaign map: the stage flags of each campaign open their stage panel (m_SceneUI) on it.
/// It tells its listeners when it is shown.
/// </summary>
public class GameBattleMap : MonoBehaviour
{
    public delegate void OnBattleMapActive();
    public event OnBattleMapActive BattleMapActive;

    public static GameBattleMap GameBattleMapInstance;

    public GameObject m_SceneUI;
    public PageViewController m_PageView;
    private GameObject mGuideOb;

    /// <summary>
    /// The campaigns run from 1 to the count of the Battle table.
    /// </summary>
    public int MaxMapSize
    {
        get { return CDataMgr.Battle.GetRecordCount(); }
    }

    void Awake()
    {
        GameBattleMapInstance = this;
    }

    /// <summary>
    /// One page a campaign the role may enter, turned to the guide scene's campaign, else the last.
    /// </summary>
    void OnEnable()
    {
        List<int> battles = new List<int>();
        int page = 0;
        int guideBattle = Client.BattleMgr.GuideScene != -1 ? CDataMgr.GameScene.GetData<int>(Client.BattleMgr.GuideScene, WDB_GameSceneField.BattleType) : Client.BattleMgr.LastBattle;
        for (int i = 1; i <= MaxMapSize; i++)
        {
            if (Client.BattleMgr.BattleOpened(i) || Client.BattleMgr.IsBattleVarlid(i))
            {
                if (i == guideBattle)
                {
                    page = battles.Count;
                }
                battles.Add(i);
            }
        }
        if (m_PageView != null)
        {
            m_PageView.SetDataSources(battles, page);
        }
        if (BattleMapActive != null)
        {
            BattleMapActive();
        }
    }

    /// <summary>
    /// The role's battle_award holds one character a campaign, '1' once its star award is taken.
    /// </summary>
    public bool ReadClientRoleBattleAwardInfo(int battleId)
    {
        string award = Client.ClientRole.battle_award;
        return award != null && battleId >= 1 && battleId <= award.Length && award[battleId - 1] == '1';
    }

    /// <summary>
    /// The one guide marker of the map, made from the prefab the first time.
    /// </summary>
    public GameObject GetGuideOb(GameObject prefab)
    {
        if (mGuideOb == null)
        {
            mGuideOb = NGUITools.AddChild(gameObject, prefab);
        }
        return mGuideOb;
    }
}
