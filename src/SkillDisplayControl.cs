/*
 * On monster awake, shows the skill-link hint UI at most once per component. It uses the first
 * SkillLink row that matches the current scene and the role's occupation, and skips the UI if no
 * row matches or the scene was already passed. DoSkillFlash separately makes one attempt to play
 * the new-skill opening effect. It hands the caller's callback either to that effect or straight
 * back to the caller. The MonsterAwake handler is attached in Awake and detached in OnDestroy.
 */
using UnityEngine;
using System.Collections;

public class SkillDisplayControl : MonoBehaviour
{
    private bool mFlashed;
    private bool skillDisplayOnce = true;
    private int rightId = -1;
    private int rightIndex = -1;

    void Awake()
    {
        Client.Instance.MonsterAwake += new Client.OnMonsterAwake(OnMonsterAwake);
    }

    void OnMonsterAwake(ModelGameObject modelGo)
    {
        DoSkillDisplay();
    }

    public void DoSkillFlash(SkillOpenControl.FlashCallBack cb, object userdata)
    {
        // After the first attempt, or with no pending new skill, the callback runs immediately.
        if (mFlashed || Singleton<Client>.Instance.OpenNewSkill == null)
        {
            cb(userdata);
            return;
        }

        FlashSkillIfNew(cb, userdata);
        // Set whether or not the effect actually played, so a skill left pending in OpenNewSkill
        // is never retried through this method.
        mFlashed = true;
    }

	private void DoSkillDisplay() {
		if(skillDisplayOnce){
			WDBData skillLink = CDataMgr.SkillLink;
			int count = skillLink.GetRecordCount();
			for(int i = 0; i < count; i++) {
				int sceneID = skillLink.GetDataByNumber<int>(i, WDB_SkillLink.SceneID);
				int classes = skillLink.GetDataByNumber<int>(i, WDB_SkillLink.Profession);
				// The first matching row wins; rightId keeps the scene ID but only serves as a
				// found flag.
				if(sceneID == Client.CurrentScene.ID && classes == Client.ClientRole.occupation) {
					rightId = sceneID;
					rightIndex = i;
					break;
				}
			}

			// Clearing the flag here means a missing row or an already passed scene ends the
			// search for good.
			if(rightId < 0 || Client.BattleMgr.ContainsPassedScene(Client.CurrentScene.ID))
			{
				skillDisplayOnce = false;
				return;
			}

			GameObject go = Client.DoUINodeShow("SkillLinkUI",true);
			if(go != null) 
			{
				SkillLinkShowController ctrl = go.GetComponentInChildren<SkillLinkShowController>();
				// SkillLinkShowController reads rightIndex in its Start, so the row index has to
				// be in place before that runs.
				ctrl.rightIndex = rightIndex;
			}

			skillDisplayOnce = false;
		}
	}

    /// <summary>
    /// Only flashes when the newly opened skill's class is on the usable skill bar; otherwise
    /// OpenNewSkill stays set and cb is called directly.
    /// </summary>
    private void FlashSkillIfNew(SkillOpenControl.FlashCallBack cb, object userdata)
    {
        if (Client.Instance.OpenNewSkill != null)
        {
            // 看看技能条上有没有这个东西
            bool hasSkill = false;
            ArrayList skills = Client.RoleSkills.GetUsableSkillsToGame();
            for (int i = 0, iLen = skills.Count; i < iLen; i++)
            {
                // Matches by skill class rather than by the skill object itself.
                if ((skills[i] as GameUseableSkill).skill.GetSkillClass() == Client.Instance.OpenNewSkill.GetSkillClass())
                {
                    hasSkill = true;
                    break;
                }
            }
            if (hasSkill)
            {
                GameObject prefab = Resources.Load(UIPrefabDummy.GetUIPrefabPath("HeroGameHall/SkillOpen")) as GameObject;
                GameObject ret = GameObject.Instantiate(prefab, prefab.transform.position, prefab.transform.rotation) as GameObject;
                SkillOpenControl control = ret.GetComponent<SkillOpenControl>();
                control.SetAcitonCtrl(Client.Instance.OpenNewSkill, cb, userdata);
                // Cleared only after the skill has been handed to the effect. On the other branch
                // it stays set.
                Client.Instance.OpenNewSkill = null;
            }
            else
            {
                cb(userdata);
            }
        }
    }

    void OnDestroy()
    {
        Client.Instance.MonsterAwake -= new Client.OnMonsterAwake(OnMonsterAwake);
    }
}
