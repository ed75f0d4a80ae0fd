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

    void OnEnable()
    {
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
