/*
 * Shows mFlag while any achievement battle is playable, and re-checks every battle each time
 * Client.AchieveMgr raises a state event. It subscribes while enabled and runs one check at once,
 * so the flag is correct before the first event arrives.
 */
using UnityEngine;

/// <summary>
/// 可闯关标志，这个标志==true时，表示可以挑战闯关。
/// </summary>
public class AchieveFlag : MonoBehaviour
{
    public GameObject mFlag;

    private void OnEnable()
    {
        Client.AchieveMgr.OnReceiveStateEve += OnReceiveStateEve;
        OnReceiveStateEve(null);
    }

    private void OnDisable()
    {
        Client.AchieveMgr.OnReceiveStateEve -= OnReceiveStateEve;
    }

    private void OnReceiveStateEve(net_protocol.S2CAchieveStatus state)
    {
        GameObjectOperator.SetGameObjectUnActive(mFlag);
        var battles = Client.AchieveMgr.AchieveBattles;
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
