/*
 * Runs the main goddess screen and requests the price list and the award data from the server on
 * start. When the client's price event arrives, RefreshUI starts a countdown from the given
 * seconds and adds a goddess card for each id and price pair. It also raises the pray-success
 * event for the returned prayID and records whether a prayer was made. Update ticks the countdown
 * once per second, and OnOpenAward replaces any open award panel with a new one.
 */
using System.Collections.Generic;
using UnityEngine;

public class GoddessContoller : MonoBehaviour
{
    public GameObject m_awardPrefab;
    public GameObject m_goddessPrefab;
    public GameObject m_parent;
    public UILabel m_Time;
    private GameObject m_award;

    private bool m_updateTimeFlag = false;
    /// <summary>
    /// Time accumulated since the last countdown tick.
    /// </summary>
    private float mDelta = 0.0f;
    private int seconds = 0;
    private void Awake()
    {
        Singleton<Client>.Instance.GetGoddessPrice += RefreshUI;
    }
    private void OnDestroy()
    {
        Singleton<Client>.Instance.GetGoddessPrice -= RefreshUI;
    }
    private void Start()
    {
        CClientSendMessage.SendGetGoddessPrice();
        CClientSendMessage.SendGetGoddessAward();
    }

    /// <summary>
    /// goddessIDs and prices are read at the same index, so prices needs at least as many entries
    /// as goddessIDs. Each call adds new cards without removing earlier ones.
    /// </summary>
    private void RefreshUI(int durtion, List<int> goddessIDs, List<int> prices, int prayID)
    {
        this.seconds = durtion;
        this.m_updateTimeFlag = true;
        updateTimes();
        for (int i = 0, cnt = goddessIDs.Count; i < cnt; i++)
        {
            int goddessID = goddessIDs[i];
            int price = prices[i];
            GameObject prefab = NGUITools.AddChild(m_parent, m_goddessPrefab);
            if (prefab != null)
            {
                GoddessCellController cellCon = prefab.GetComponent<GoddessCellController>();
                cellCon.SetData(goddessID, price);
            }
        }
        m_parent.GetComponent<UIGrid>().repositionNow = true;
        // Passes prayID on so the matching card shows its effect. A prayID of 0 or less leaves
        // isPrayed false.
        Client.DoGoddessPraySuccess(prayID);
        Debug.Log("prayID="+prayID);
        Client.GoddessMgr.isPrayed = prayID > 0;
    }

    private void Update()
    {
        if (m_updateTimeFlag)
        {
            mDelta += Time.smoothDeltaTime;
            // Once a second has accumulated, the label is redrawn and the accumulator is reset to
            // zero, so any overshoot is dropped.
            if (mDelta >= 1f)
            {
                updateTimes();
                mDelta = 0;
            }
        }
    }
    private void updateTimes()
    {
        // Shows the remaining time and then decrements it; for example, 3725 seconds gives 1 hour,
        // 2 minutes and 5 seconds, shown as 01:02:05. At zero the countdown stops and 00:00:00 is
        // shown.
        if (seconds > 0)
        {
            int hour = (seconds / 3600) % 60;
            int minute = (seconds / 60) % 60;
            int second = seconds % 60;
            string txt_hour_min_sec = string.Format("{0:d2}:{1:d2}:{2:d2}", hour, minute, second);
            m_Time.text = string.Format(CDataMgr.GetText(EClientText.E_CT_3223), txt_hour_min_sec);
            --seconds;
        }
        else
        {
            m_updateTimeFlag = false;
            m_Time.text = string.Format(CDataMgr.GetText(EClientText.E_CT_3223), "00:00:00");
        }
    }

    private void OnOpenAward()
    {
        if (m_award != null)
        {
            DestroyImmediate(m_award);
            m_award = null;
        }
        m_award = NGUITools.AddChild(gameObject, m_awardPrefab);
        m_award.transform.localPosition = new Vector3(0, 0, -2);
    }
}
