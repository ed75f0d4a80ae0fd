/*
 * Toggles this effect from daily quest events. A quest becoming finishable shows it only while
 * mDaily is active, and finishing or abandoning a quest hides it.
 */
using UnityEngine;

public class DailyQuestEffect : MonoBehaviour {
	public GameObject mDaily;
	// Use this for initialization
	void Awake () {
		Client.Instance.DailyQuestFinishable += new Client.OnDailyQuestFinishable(OpenUI);
		Client.Instance.DailyQuestFinished += new Client.OnDailyQuestFinished(CloseUI);
		Client.Instance.DailyQuestAbandon += new Client.OnDailyQuestAbandon(CloseUI);
	}
	void OnDestroy()
	{
		Client.Instance.DailyQuestFinishable -= new Client.OnDailyQuestFinishable(OpenUI);
		Client.Instance.DailyQuestFinished -= new Client.OnDailyQuestFinished(CloseUI);
		Client.Instance.DailyQuestAbandon -= new Client.OnDailyQuestAbandon(CloseUI);
	}
	void OnEnable()
	{
		//check daily quest if is touchit
		bool effect = true;
		// The object stays as it is only if some daily quest is already finishable. If none is,
		// effect stays true and the object is deactivated.
		foreach(int id in Client.QuestMgr.DailyQuests) {
			Quest quest = Client.QuestMgr.GetQuest(id);
			if( quest.State  == QuestState.QS_Finishable) {
				effect = false;
				break;
			}
		}
		if(effect) {
			active = false;
		}
	}
	
	void OpenUI(int questId)
	{
		if(mDaily.active)
		{
			active = true;
		}
		else
		{
			active = false;
		}
	}
	
	void CloseUI(int questId)
	{
		active = false;
	}
	// Update is called once per frame
	void Update () {
		
	}
}
