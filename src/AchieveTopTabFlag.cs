/*
 * Shows mFlag while any battle in one part is playable. The value stored in ConditionType is
 * compared against Part through GetBattlesByPart. Enabling only hides the flag until that value is
 * set, and after that each state event triggers a recheck.
 */
using UnityEngine;

/// <summary>
/// 可闯关标志，这个标志==true时，表示可以挑战闯关。
/// </summary>
public class AchieveTopTabFlag : MonoBehaviour
{
    public GameObject mFlag;

    private int conditionType;
    public int ConditionType
    {
        get
        {
            return conditionType;
        }
        set
        {
            conditionType = value;
            OnReceiveStateEve(null);
        }
    }

    private void OnEnable()
    {
        Client.AchieveMgr.OnReceiveStateEve += OnReceiveStateEve;

        GameObjectOperator.SetGameObjectUnActive(mFlag);
    }

    private void OnDisable()
    {
        Client.AchieveMgr.OnReceiveStateEve -= OnReceiveStateEve;
    }

    private void OnReceiveStateEve(net_protocol.S2CAchieveStatus state)
    {
        GameObjectOperator.SetGameObjectUnActive(mFlag);

        var battles = Client.AchieveMgr.GetBattlesByPart(ConditionType);
        foreach (var battle in battles)
        {
            if (battle.CanPlay)
            {
                GameObjectOperator.SetGameObjectActive(mFlag);
                break;
            }
        }
    }
}
