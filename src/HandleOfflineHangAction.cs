/*
 * Handles offline auto-fight results and a popup GM button on a panel, and opens the mercenary UI
 * on enable when in trial or when asked to. Start attaches handlers to the client's PopGmBtn and
 * HangOfflineAction events, and OnDestroy detaches them. The button's visibility follows the
 * shared bShowPopGmBtn flag on the Client singleton.
 */
using net_protocol;
using System.Collections.Generic;
using UnityEngine;

public class HandleOfflineHangAction : MonoBehaviour
{
    public GameObject m_AutoFight; //挂机结果协议消息的处理
    public GameObject PopGmBtn;
	public GameObject merUI;
	public HandleOfflineHangAction()
	{
	}

    void OnEnable()
    {
        ShowPopGm();
		if (Client.MercenaryMgr.MercenaryInfo.isEnterMercenaryTrial)
		{
			// This toggles, so a merUI that is already active is hidden.
			merUI.SetActive (!merUI.activeInHierarchy);
			var ui = merUI.GetComponentInChildren<MercenaryDetailUI>();
			if (ui != null)
			{
				// m_UIFlag is set before OpenForePage.
				MercenaryDetailUI.m_UIFlag = 1;
				ui.OpenForePage();	
				var passive = merUI.GetComponentInChildren<MercenaryPassiveSkillUI>();
				if (passive != null) {
					passive.OnTrial();
				}
			}
			Client.MercenaryMgr.ViewMercenarySlotId = Client.MercenaryMgr.MercenaryInfo.ViewMercenarySlotId;
			Client.DoRefreshMercenary ();
		}
		if (Client.MercenaryMgr.ShowMercenaryUI) {
			// A one-shot request; it is cleared so a later enable won't reopen.
			Client.MercenaryMgr.ShowMercenaryUI = false;
			merUI.SetActive(true);
		}
    }
    // Use this for initialization
    void Start()
    {
       
            // Attached in Start rather than OnEnable, so results still arrive while the panel is
            // disabled.
            Singleton<Client>.Instance.PopGmBtn += PopUpGmBtn;
        Singleton<Client>.Instance.HangOfflineAction += OnOfflineAction;
    }

    void OnDestroy()
    {

       
            Singleton<Client>.Instance.PopGmBtn -= PopUpGmBtn;
        Singleton<Client>.Instance.HangOfflineAction -= OnOfflineAction;
    }

    //处理离线挂机！	
    void OnOfflineAction(int sceneid,int totalcount,int actioncount,int interval,int lefttime,List<PBHangAward> awards,List<PBMonsterCount> monsters)
    {
        m_AutoFight.SetActive(true);
			// Looked up after activation; the child must carry AutoFightControl.
			var fight = m_AutoFight.GetComponentInChildren<AutoFightControl>();
        fight.HandleOfflineAction(sceneid,totalcount,actioncount,interval,lefttime,awards,monsters);
    }

    void PopUpGmBtn()
    {
        Singleton<Client>.Instance.bShowPopGmBtn = true;
        ShowPopGm();
    }

    void ShowPopGm()
    {
        PopGmBtn.SetActive(Singleton<Client>.Instance.bShowPopGmBtn);
    }

    void OnPopGmBtn()
    {
        Client.DoUINodeShow("GMrelationUI", true);
        // The flag is cleared on the shared client, so the button stays hidden on later enables
        // too.
        Singleton<Client>.Instance.bShowPopGmBtn = false;
        ShowPopGm();
    }
}
