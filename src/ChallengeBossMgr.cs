using System.Collections.Generic;
using net_protocol;

/// <summary>
/// The boss challenge: what the server said of it, the bosses of the fight in turn and the one
/// being fought, and the bosses made in the scene.
/// </summary>
public class ChallengeBossMgr
{
    public S2CChallenge ChallengeInfo;
    public S2CChallengeEnd EndData;
    public List<ChallengeBossData> MonsterList;
    public int BossListIndex;
    public List<ModelGameObject> MonsterObj = new List<ModelGameObject>();
}
