/*
 * Places an invisible click catcher over the element a guide step points at, sizes its BoxCollider
 * to match, and opens a GuideIcon there. Three Open methods set m_Target and m_PopUp for a named
 * window, a game-hall button seen through another camera, or fixed areas of the PVP screen. NGUI
 * input reaching the catcher is forwarded to the target. A click then advances the guide to the
 * popup's NextPopUp, while quest-guide-button steps advance on reaching an NPC or on battle-map
 * activation instead.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GuideClick : MonoBehaviour 
{ 
	public PopUp m_PopUp;
	public GuideIcon m_GuideIcon;
	public CloseExpectTouchThis m_ToolTips;
	public Camera m_GameHallCamera;
	public Camera m_NGUICamera;
	GameObject m_Target;
	BoxCollider m_Collider;
	Transform m_Trans;
	
	public GameObject m_BattleMap;
	/// <summary>
	/// When the new-function flag is set and the target has a NewOpenController, the usual collider
	/// and icon setup is skipped and the function-open UI is created instead.
	/// </summary>
	public void Open(PopUp pop)
	{
		m_Target = GameObject.Find(pop.WindowName);
		if (m_Target != null) {
			m_PopUp = pop;
			gameObject.SetActive(true);
			
			NewOpenController newOpenController = null;
			if(Client.GuideMgr.openNewFunc)
			{
				newOpenController = m_Target.GetComponent<NewOpenController>();	
			}
			
			if(newOpenController == null)
			{
				// Clearing the flag here makes the OpenNewFunctionUI call below do nothing for
				// targets without a NewOpenController.
				Client.GuideMgr.openNewFunc = false;
				BoxCollider tempBC = m_Target.GetComponent<BoxCollider>();
				if(tempBC != null) {
					// Scaling by the target's local scale matches its apparent size. For example,
					// a 100x40 collider at scale 1.5 becomes 150x60.
					m_Collider.size = Vector3.Scale(tempBC.size, m_Target.transform.localScale);
				}
				m_GuideIcon.Open(pop, m_Target.transform);
				if (m_ToolTips != null) {
					m_ToolTips.enabled = false;
				}
			}	
			OpenNewFunctionUI(m_Target.transform, gameObject);
		} else {
			Debug.LogWarning("do not find:" + pop.WindowName);
		}
	}
	
	/// <summary>
	/// Repeats Open's collider sizing and icon opening for the stored target and popup, without
	/// touching the new-function flag.
	/// </summary>
	void Show() {
			BoxCollider tempBC = m_Target.GetComponent<BoxCollider>();
			if(tempBC != null) {
				m_Collider.size = Vector3.Scale(tempBC.size, m_Target.transform.localScale);
			}
			m_GuideIcon.Open(m_PopUp, m_Target.transform);
			if (m_ToolTips != null) {
				m_ToolTips.enabled = false;
			}
	}
	
	void OpenNewFunctionUI(Transform tran, GameObject go)
	{
		if(Client.GuideMgr.openNewFunc && tran != null)
		{
			Client.GuideMgr.openNewFunc = false;
			GameObject swapAvatar = NGUITools.AddChild(GameObject.Find("MainUIPanel"), Resources.Load(UIPrefabDummy.GetUIPrefabPath("HeroGameHall/FunctionOpen")) as GameObject);
			FunctionOpenControl control = swapAvatar.GetComponent<FunctionOpenControl>();
			
			
			control.SetActionCtrl(tran, go);
		}
	}
	
	public void OpenGameHallBG(PopUp pop, GameHallBtn btn)
	{
		m_Target = btn.Target;
		m_PopUp = pop;
		gameObject.SetActive(true);
		// The rect's centre is offset by x plus half the width and y minus half the height. So x
		// 10, y 0, width 100 and height 40 shift the position by 60 and -20.
		m_Collider.size = new Vector3(btn.m_Collider.width, btn.m_Collider.height, 0);
		Vector3 pos = m_Target.transform.localPosition;
		pos.x += btn.m_Collider.x + btn.m_Collider.width * 0.5f;
		pos.y += btn.m_Collider.y - btn.m_Collider.height * 0.5f;
		// Converts from the game-hall camera's screen space to the NGUI camera's world space.
		// Local z is then zeroed so the catcher lies in the UI plane.
		Vector3 remp = m_GameHallCamera.WorldToScreenPoint(pos);
		Vector3 wp = m_NGUICamera.ScreenToWorldPoint(remp);
		m_Trans.position = wp;
		wp = m_Trans.localPosition;
		wp.z = 0;
		m_Trans.localPosition = wp;
		m_GuideIcon.Open(pop, m_Trans);
	}
	
	public void OpenPVPMainUI(PopUp pop)
	{
		m_Target = GameObject.Find("PVPMain");

		if (m_Target != null) {
			m_PopUp = pop;
			gameObject.SetActive(true);
			// PVP targets use a fixed 400 by 300 area placed by page name. Any other name keeps
			// the previous position.
			m_Collider.size = new Vector3(400, 300, 0);
			if(m_PopUp.WindowName == "PvpAsyncPage")
			{
				m_Trans.localPosition = new Vector3(- 240, 160, 0);
			}
			else if(m_PopUp.WindowName == "PvpPage")
			{
				m_Trans.localPosition = new Vector3(250, - 160, 0);
			}
			m_GuideIcon.Open(pop, m_Trans);
		}
	}
	
	
	public void OnGuideSectionOver()
	{
		m_GuideIcon.gameObject.SetActive(false);
		gameObject.SetActive(false);
	}
	
	/// <summary>
	/// For icon and NPC steps the catcher follows the target each frame at local z 0. This relies
	/// on an Open method having set m_PopUp.
	/// </summary>
	void LateUpdate()
	{
		if(m_PopUp.Type == PopUpType.PT_Icon || m_PopUp.Type == PopUpType.PT_NPC)
		{
			if (m_Target != null) {
				Vector3 wp = m_Target.transform.position;
				m_Trans.position = wp;
				wp = m_Trans.localPosition;
				wp.z = 0;
				m_Trans.localPosition = wp;
			}
		}
	}
	
	void Awake()
	{
		m_Collider = GetComponent<BoxCollider>();
		m_Trans = transform;
		
		if(m_BattleMap != null)
		{
			GameBattleMap battleMap = m_BattleMap.GetComponent<GameBattleMap>();
			battleMap.BattleMapActive += new GameBattleMap.OnBattleMapActive(OnBattleMapActive);
		}
		
		CityControl cityCtrl = CityControl.CityControlInstance();
		if(cityCtrl != null)
		{
			CityControl.CityControlInstance().ReachNPC += new CityControl.OnReachNPC(OnReachNPC);
		}
	}
	
	void OnDestroy()
	{
		if(m_BattleMap != null)
		{
			GameBattleMap battleMap = m_BattleMap.GetComponent<GameBattleMap>();
			battleMap.BattleMapActive -= new GameBattleMap.OnBattleMapActive(OnBattleMapActive);
		}
		
		CityControl cityCtrl = CityControl.CityControlInstance();
		if(cityCtrl != null)
		{
			cityCtrl.ReachNPC -= new CityControl.OnReachNPC(OnReachNPC);
		}
	}
	
	/// <summary>
	/// Quest-guide-button steps advance here, because OnClick does not advance them.
	/// </summary>
	void OnReachNPC()
	{
		if(m_PopUp.WindowName == "QuestGuideBtn")
		{
			m_GuideIcon.HideArrow();
			PopUp(m_PopUp.NextPopUp);
		}
	}
	
	void OnBattleMapActive()
	{
		if(m_PopUp.WindowName == "QuestGuideBtn")
		{
			m_GuideIcon.gameObject.SetActive(false);
			PopUp(m_PopUp.NextPopUp);
		}
	}

	void OnClick() {
        if (m_Target == null) {
            return;
        }
        // NPC steps return early, so they neither re-enable tooltips nor advance the guide from
        // here.
        switch(m_PopUp.Type)
        {
            case PopUpType.PT_Icon:
        	    m_Target.SendMessage("OnClick", m_Target, SendMessageOptions.DontRequireReceiver);
                break;
            case PopUpType.PT_NPC:
        	    m_Target.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
                return;
            case PopUpType.PT_GameHallBGIcon:
        	    // The game-hall target is activated just long enough to receive the click message.
        	    m_Target.SetActive(true);
        	    m_Target.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
                m_Target.SetActive(false);
                break;
            case PopUpType.PT_PVPMainUI:
                if (m_PopUp.WindowName == "PvpAsyncPage")
                {
                    m_Target.SendMessage("OpenPvpAsync", SendMessageOptions.DontRequireReceiver);
                }
                else if (m_PopUp.WindowName == "PvpPage")
                {
                    m_Target.SendMessage("OpenPvpHall", SendMessageOptions.DontRequireReceiver);
                }
                break;
        }
		
		if (m_ToolTips != null) {
			m_ToolTips.enabled = true;
		}
		if(m_PopUp.WindowName != "QuestGuideBtn")
		{
			StartCoroutine(WaitForOneFrameToPopUpNextGuide());
		}
	}
	
	IEnumerator WaitForOneFrameToPopUpNextGuide()
	{		
		// Waits one frame before the next step opens. The this and gameObject checks use Unity's
		// destroyed-object comparison in case the catcher is gone by then.
		yield return 0;

        if(this != null && gameObject != null && m_GuideIcon != null && m_PopUp != null)
        {
            m_GuideIcon.HideArrow();
            PopUp(m_PopUp.NextPopUp);
        }
    }
	
	/// <summary>
	/// Press, select, drop, drag and hover are passed on with their argument, so the target reacts
	/// as if touched directly.
	/// </summary>
	void OnPress(object obj) {
		if (m_Target != null) {
			m_Target.SendMessage("OnPress", obj, SendMessageOptions.DontRequireReceiver);
		}
	}
	
	void OnSelect(object obj) {
		if (m_Target != null) {
			m_Target.SendMessage("OnSelect", obj, SendMessageOptions.DontRequireReceiver);
		}
	}
	
	void OnDrop(object obj) {
		if (m_Target != null) {
			m_Target.SendMessage("OnDrop", obj, SendMessageOptions.DontRequireReceiver);
		}
	}
	
	void OnDrag(object obj) {
		if (m_Target != null) {
			m_Target.SendMessage("OnDrag", obj, SendMessageOptions.DontRequireReceiver);
		}
	}

	void OnHover(object obj) {
		if (m_Target != null) {
		    m_Target.SendMessage("OnHover", obj, SendMessageOptions.DontRequireReceiver);
		}
	}
	
	void PopUp(int nextPopUp) {
		Client.GuideMgr.PopUp(nextPopUp);
	}
}
