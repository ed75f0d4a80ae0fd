using UnityEngine;
using net_protocol;

/// <summary>
/// The boss challenge's screen (scene ChallengeBoss): the fighting power the server told and the
/// bosses of the Challenge table it meets; its buttons begin the fight and ask for the clearance
/// box and the rank rewards, which come back as ChallengeBoxRewardsUI and ChallengeRewardsUI.
/// </summary>
public class ChallengeBossController : MonoBehaviour
{
    public UILabel m_PowerLabel;
    public GameObject m_BoxRewardsPrefab;
    public GameObject m_RewardsPrefab;

    void Start()
    {
        S2CChallenge info = Client.ChallengeBossMgr.ChallengeInfo;
        if (info != null)
        {
            Client.ChallengeBossMgr.MonsterList = WDB_Challenge.GetChallengeData(info.combat_power);
            m_PowerLabel.text = info.combat_power.ToString();
        }
        Client.Instance.ChallengeBoxRewards += OnBoxRewards;
        Client.Instance.ChallengeRewards += OnRewards;
    }

    void OnDestroy()
    {
        Client.Instance.ChallengeBoxRewards -= OnBoxRewards;
        Client.Instance.ChallengeRewards -= OnRewards;
    }

    void OnBeginClick()
    {
        CClientSendMessage.SendChallengeBegin();
    }

    void OnBoxClick()
    {
        CClientSendMessage.SendChallengeBox();
    }

    void OnRewardsClick()
    {
        CClientSendMessage.SendChallengeRewards();
    }

    void OnBoxRewards(S2CChallenge data)
    {
        NGUITools.AddChild(gameObject, m_BoxRewardsPrefab).GetComponent<ChallengeBoxRewardsUI>().Rank = data.player.rank;
    }

    void OnRewards(S2CChallenge data)
    {
        NGUITools.AddChild(gameObject, m_RewardsPrefab).GetComponent<ChallengeRewardsUI>().Data = data.player;
    }
}
