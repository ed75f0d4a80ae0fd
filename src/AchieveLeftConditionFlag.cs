/*
 * Shows mFlag while any battle with the assigned condition type is playable, and recomputes on
 * each state event from Client.AchieveMgr. Enabling only hides the flag, so the first real check
 * happens when ConditionType is set.
 */
using UnityEngine;

/// <summary>
/// 可闯关标志，这个标志==true时，表示可以挑战闯关。
/// </summary>
public class AchieveLeftConditionFlag : MonoBehaviour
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
            // Setting the type re-runs the check at once; null is passed because the handler never
            // reads its argument.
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

        var battles = Client.AchieveMgr.GetBattlesByConditionType(ConditionType);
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
