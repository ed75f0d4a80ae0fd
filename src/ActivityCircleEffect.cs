/*
 * Shows the mActivityCont highlight whenever any activity in mCurrOpenActivity passes
 * ActivityHelper.isShowActivity or the client reports PVS open. It is recomputed on every enable
 * and whenever the client raises an activity start, activity end or PVS open-state event.
 */
using UnityEngine;

public class ActivityCircleEffect : MonoBehaviour {		
    public GameObject mActivityCont;
	public ENUM_ACTIVITY[] mCurrOpenActivity;
	// Use this for initialization
	void Awake () {
        // OnDestroy removes these with fresh delegates, which works because C# delegates compare
        // equal by target and method.
        Client.Instance.ActivityStart += new Client.OnActivityStart(OnActivityStart);
		Client.Instance.ActivityEnd += new Client.OnActivityEnd(OnActivityEnd);
		Client.Instance.RefreshPvsOpen += new Client.OnRefreshPvsOpen(OnPvsOpenStateChange);
	}
	void OnEnable()
	{
		RefreshEffect();
		if(!Client.GuideMgr.ButtonOpened(this.name))
		{
			this.gameObject.SetActive(false);
		}
	}
	void OnDisable()
	{
		if(null != mActivityCont) {
			mActivityCont.SetActive(false);
		}
	}
	void OnDestroy()
	{
		Client.Instance.ActivityStart -= new Client.OnActivityStart(OnActivityStart);
		Client.Instance.ActivityEnd -= new Client.OnActivityEnd(OnActivityEnd);
		Client.Instance.RefreshPvsOpen -= new Client.OnRefreshPvsOpen(OnPvsOpenStateChange);
	}
	
	void OnActivityStart(int activityid)
	{
        RefreshEffect();
	}
	
	void OnActivityEnd(int activityid)
	{
        RefreshEffect();
	}
	
	void OnPvsOpenStateChange() {
		RefreshEffect();
	}
	
	void RefreshEffect()
	{
		bool isShow = false;
		// Stops at the first activity that shows. With an empty array, isShow stays false unless
		// PVS is open.
		for(int i=0; i<mCurrOpenActivity.Length; i++) {
			isShow = ActivityHelper.isShowActivity((int)mCurrOpenActivity[i]);
			if (isShow) {
				break;
			}
		}
		if(Client.Instance.IsPvsOpen)
			isShow = true;
		mActivityCont.SetActive(isShow);
	}
}
