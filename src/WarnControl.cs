/*
 * Opens the WarnUI banner for two events. The first is the first awake of a boss monster with a
 * non-zero WillWarning, which uses two fixed text entries. The second is any skill played by a
 * model with WillWarning set, which uses the first two parts of the skill's Warn string. Both
 * handlers are attached in Awake and detached in OnDestroy.
 */
using UnityEngine;

public class WarnControl : MonoBehaviour
{
    private bool mBossWarnOpened;

    void Awake()
    {
        Client.Instance.MonsterAwake += new Client.OnMonsterAwake(OnMonsterAwake);
        Client.Instance.SkillPlaying += new Client.OnSkillPlaying(OnSkillPlaying);
    }

    void OnMonsterAwake(ModelGameObject modelGo)
    {
        if (modelGo.ActorType != (int)ActorType.Actor_Monster_Boss)
        {
            return;
        }

        // The boss warning shows once per component.
        if (mBossWarnOpened)
        {
            return;
        }

        if (modelGo.ModelPlayer.WillWarning == 0)
        {
            return;
        }

        GameObject go = Client.DoUINodeShow("WarnUI", true);
        if (go != null)
        {
            WarnUI warnUi = go.GetComponentInChildren<WarnUI>();
            warnUi.InitWarnDescription(CDataMgr.GetText(46200), CDataMgr.GetText(46201));
            // Set only when the UI node was obtained, so a failed show lets a later boss awake try
            // again.
            mBossWarnOpened = true;
        }
    }

    /// <summary>
    /// Unlike the boss warning, this has no once guard, so every qualifying skill play reopens the
    /// banner.
    /// </summary>
    void OnSkillPlaying(ModelGameObject skillPlayer, ModelSkill skill)
    {
        if (skillPlayer == null || skill == null)
        {
            return;
        }

        if (skillPlayer.ModelPlayer.WillWarning == 0)
        {
            return;
        }

        GameObject go = Client.DoUINodeShow("WarnUI", true);
        if (go != null)
        {
            WarnUI warnUi = go.GetComponentInChildren<WarnUI>();
            char[] splitor = {':'};
            // Example: "A:B" gives A and B; "A::B:C" drops the empty part and uses A and B. A lone
            // "A" still shows the node but leaves its description unchanged.
            string[] warns = skill.Warn.Split(splitor, System.StringSplitOptions.RemoveEmptyEntries);
            if (warns.Length >= 2)
            {
                warnUi.InitWarnDescription(warns[0], warns[1]);
            }
        }
    }

	void OnDestroy()
	{
		Client.Instance.MonsterAwake -= new Client.OnMonsterAwake(OnMonsterAwake);
        Client.Instance.SkillPlaying -= new Client.OnSkillPlaying(OnSkillPlaying);
	}

}
