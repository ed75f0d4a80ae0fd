/*
 * Builds the fairy call settings panel with one cell per owned fairy that has a skill. It clicks
 * the first cell so that FairyMgr.CallSettingSelectFairy holds a selection. While the panel is
 * enabled, FairyCallSelectEve keeps the call button's label and handler in step with that
 * selection. The other handlers are reached by message name from NGUI buttons: they slide the cell
 * row or send display, cancel and call-slot requests for the selected fairy.
 */
using UnityEngine;
using System.Collections.Generic;
using net_protocol;

public class FairyCallSettingUI : MonoBehaviour {

    public UILineFlowLayout m_FairyCellParent;
    public GameObject m_FairyCellPrefab;

    public GameObject m_SetBtn;
    public UIButtonMessage m_CallBtn;

    void Start()
    {
        List<PBFairy> fairyList = Singleton<Client>.Instance.FairyMgr.Fairys;
        for (int i = 0; i < fairyList.Count; i++)
        {
            // Fairies for which GetSkillId returns -1 get no cell.
            int fairySkillId = Client.FairyMar.GetSkillId(fairyList[i].fairy_id);
            if (fairySkillId == -1)
            {
                continue;
            }

            GameObject obj = NGUITools.AddChild(m_FairyCellParent.gameObject, m_FairyCellPrefab);
            m_FairyCellParent.AddChild(obj, false);
            GameObjectOperator.SetGameObjectActive(obj);
            obj.GetComponent<FairyCallInfoCell>().SetFairyInfo(new CFairy(fairyList[i]));
        }

        // The layout's refresh counter is raised once, after all cells have been added.
        ++m_FairyCellParent.mRefreshCount;

        // Simulates a click on the first cell so a fairy starts out selected. With no eligible
        // fairy there are no children, and nothing is selected.
        if (m_FairyCellParent.childrens.Count > 0)
        {
            m_FairyCellParent.childrens[0].tran.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
        }
    }

    void OnEnable()
    {
        // These subscriptions pair with the removals in OnDisable, so a hidden or destroyed panel
        // no longer receives these events.
        Singleton<Client>.Instance.FairyCallSelectEve += FairyCallSelectEve;
        Singleton<Client>.Instance.EquipStarFairyEve += RefreshEquipStarFairyEve;
    }

    void OnDisable()
    {
        Singleton<Client>.Instance.FairyCallSelectEve -= FairyCallSelectEve;
        Singleton<Client>.Instance.EquipStarFairyEve -= RefreshEquipStarFairyEve;
    }

    void RefreshEquipStarFairyEve(long roleId, int starId)
    {
        // A star equip change only re-evaluates the call button; roleId and starId are not used.
        FairyCallSelectEve();
    }

    void FairyCallSelectEve()
    {
        // If the selected fairy is already the role's displayed fairy, the button shows text 47122
        // and sends CancleCall. Otherwise it shows text 47017 and sends OnSetFollow. functionName
        // decides which method UIButtonMessage invokes.
        if (Singleton<Client>.Instance.FairyMgr.CallSettingSelectFairy.FairyId == Client.ClientRole.fairy_display_id)
        {
            m_CallBtn.GetComponentInChildren<UILabel>().text = CDataMgr.GetText(47122);
            m_CallBtn.functionName = "CancleCall";
        }
        else
        {
            m_CallBtn.GetComponentInChildren<UILabel>().text = CDataMgr.GetText(47017);
            m_CallBtn.functionName = "OnSetFollow";
        }

        m_SetBtn.SendMessage("ClosePop", SendMessageOptions.DontRequireReceiver);
    }

    void PreBtn()
    {
        // Any existing tween is reused. Its finish message is pointed at this object so
        // OnTweenPositionFinish runs when the slide ends.
        TweenPosition tp = GameObjectOperator.GetOrAddComponent<TweenPosition>(m_FairyCellParent.gameObject);
        tp.callWhenFinished = "OnTweenPositionFinish";
        tp.eventReceiver = this.gameObject;
        tp.enabled = false;
        Vector3 pos = m_FairyCellParent.gameObject.transform.localPosition;
        // Slides the row 206 units right over 0.2 seconds; NextBtn does the same to the left.
        pos.x += 206f;
        TweenPosition.Begin(m_FairyCellParent.gameObject, 0.2f, pos);
    }

    void NextBtn()
    {
        TweenPosition tp = GameObjectOperator.GetOrAddComponent<TweenPosition>(m_FairyCellParent.gameObject);
        tp.callWhenFinished = "OnTweenPositionFinish";
        tp.eventReceiver = this.gameObject;
        tp.enabled = false;
        Vector3 pos = m_FairyCellParent.transform.localPosition;
        pos.x -= 206f;
        TweenPosition.Begin(m_FairyCellParent.gameObject, 0.2f, pos);
    }

    void OnTweenPositionFinish()
    {
        UIPanel pn = m_FairyCellParent.transform.parent.GetComponent<UIPanel>();
        // After each slide the row is clamped back into the panel's bounds, so repeated presses
        // cannot scroll it past its content edges.
        Bounds b = NGUIMath.CalculateRelativeWidgetBounds(pn.cachedTransform, m_FairyCellParent.transform);
        pn.ConstrainTargetToBounds(m_FairyCellParent.transform, ref b, false);
    }

    void OnSetFollow()
    {
        CClientSendMessage.SendFairyDisplay(Singleton<Client>.Instance.FairyMgr.CallSettingSelectFairy.FairyId);
    }

    void CancleCall()
    {
        CClientSendMessage.SendFairyDisplayCalcle(Singleton<Client>.Instance.FairyMgr.CallSettingSelectFairy.FairyId );
    }
    
    void Pos1()
    {
        // Pos1 to Pos3 each toggle the set button through OnClick, then request a call of the
        // selected fairy into slot 0, 1 or 2.
        m_SetBtn.SendMessage("OnClick");
        CClientSendMessage.SendFairyCall(Singleton<Client>.Instance.FairyMgr.CallSettingSelectFairy.FairyId, 0);
    }

    void Pos2()
    {
        m_SetBtn.SendMessage("OnClick");
        CClientSendMessage.SendFairyCall(Singleton<Client>.Instance.FairyMgr.CallSettingSelectFairy.FairyId, 1);
    }

    void Pos3()
    {
        m_SetBtn.SendMessage("OnClick");
        CClientSendMessage.SendFairyCall(Singleton<Client>.Instance.FairyMgr.CallSettingSelectFairy.FairyId, 2);
    }

    void OnClose()
    {
        // Destroying the panel disables it, so OnDisable also runs and drops the event
        // subscriptions.
        Destroy(this.gameObject);
    }
}
