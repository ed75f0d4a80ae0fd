/*
 * Turns the MAwardCont indicator on when at least one entry in the client's award guide dictionary
 * can be shown to the player. Four client events all lead to RefreshCont, and Awake also runs it
 * at once if an award guide request is already flagged.
 */
using UnityEngine;

public class AwardEffect : MonoBehaviour {
	public GameObject MAwardCont;
	// Use this for initialization
	void Awake () {
		Client.Instance.AwardGuideStatus += new Client.OnAwardGuideStatus(RefreshCont);
		Client.Instance.AwardGuideStatus += new Client.OnAwardGuideStatus(HandleAwardGuideStatus);
		Client.Instance.ChangeAwardEffect += new Client.OnChangeAwardEffect(RefreshCont);
		Client.Instance.ReleaseAwardGainItem += new Client.OnReleaseAwardGainItem(ReleaseGain);
		if(Client.Instance.AwardGuideRequest) {
			RefreshCont();
		}
	}
	void OnDestroy () {
		Client.Instance.AwardGuideStatus -= new Client.OnAwardGuideStatus(HandleAwardGuideStatus);
		Client.Instance.ChangeAwardEffect -= new Client.OnChangeAwardEffect(RefreshCont);
		Client.Instance.AwardGuideStatus -= new Client.OnAwardGuideStatus(RefreshCont);
		Client.Instance.ReleaseAwardGainItem -= new Client.OnReleaseAwardGainItem(ReleaseGain);
	}
	void ReleaseGain(int minType) { 
		RefreshCont();
	}
	
	void HandleAwardGuideStatus() {
		RefreshCont();
	}
	
	void RefreshCont() {
		bool isShow = false;
		// An entry counts when the player's level reaches its ShowLv, its Show field is 1 and its
		// count is positive. For example, level 20 with ShowLv 15, Show 1 and count 2 shows, while
		// the same entry with count 0 does not.
		foreach(AwardCell item in Client.Instance.AwardGuideDic.Values) {
			int showLv = CDataMgr.DB_Award.GetData<int>(item.ID, WDB_AwardTableField.ShowLv);
			int show = CDataMgr.DB_Award.GetData<int>(item.ID, WDB_AwardTableField.Show);
			if(Client.ClientRole.level >= showLv && show == 1 && item.count > 0) {
				isShow = true;
				break;
			}
		}
		if(null != MAwardCont) {
			MAwardCont.SetActive(isShow);
		}
	}
}
