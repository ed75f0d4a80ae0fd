/*
 * Shows a column of market buttons in which only buttons opened by client events are visible,
 * stacked in id order in fixed slots. goList holds the active buttons sorted by id. Every open or
 * hide tweens each active button to the slot matching its rank, and when a tween finishes, a
 * chargeAward on that button shows its circle. OnEnable hides everything, then replays the
 * client's list of opened buttons, plus welfare above level 10.
 */
using UnityEngine;
using System;
using System.Collections.Generic;


public class MarketBtnController : MonoBehaviour
{
    public GameObject[] Btns;
    Vector3[] mPos;

    struct ST_mActive
    {
        public int    id;
        public GameObject go;
    }

    List<ST_mActive> goList = new List<ST_mActive>();
    
	void Awake()
    {
        Client.Instance.OpenMarketBtn += OnOpenMarketBtn;
        Client.Instance.HideMarketBtn += OnHideMarketBtn;
        Client.Instance.ExpLevelChanged += OnExpLevelChanged;
        mPos = new Vector3[Btns.Length];
        for (int i = 0; i < mPos.Length; i++)
        {
            // Slot i sits at x 50 and y -175 - 100i, so slot 0 is at -175 and slot 2 at -375.
            mPos[i] = new Vector3(50, i * -100 - 175, 1);
            Btns[i].transform.localPosition = mPos[i];
        }
    }

    void OnDestroy()
    {
        Client.Instance.OpenMarketBtn -= OnOpenMarketBtn;
        Client.Instance.HideMarketBtn -= OnHideMarketBtn;
        Client.Instance.ExpLevelChanged -= OnExpLevelChanged;

        // Disabling running tweens means no finish callback reaches this object after it is gone.
        for (int i = 0; i < goList.Count; i++)
        {
            if (goList[i].go != null)
            {
                TweenPosition tween = goList[i].go.GetComponent<TweenPosition>();
                if (tween != null)
                {
                    tween.enabled = false;
                }
            }
        }
    }

    void SetListdata(int idx, GameObject ge, bool bAdd)
    {
        if (bAdd)
        {
            // A duplicate id is ignored. The list stays sorted by id, so an entry's index equals
            // its slot rank.
            for (int i = 0; i < goList.Count; ++i)
            { 
                if (goList[i].id == idx)
                {
                    return;
                }
            }

            ST_mActive data = new ST_mActive();
            data.id = idx;
            data.go = ge;
            goList.Add(data);
        }
        else if (goList.Count > 0)
        {
            for (int i = 0; i < goList.Count; ++i)
            {
                if (goList[i].id == idx)
                { 
                     goList.RemoveAt(i);
                     break;
                }
            }
        }

        if (goList.Count > 1)
        {
            // Re-sorting after every add or remove keeps the slot order equal to id order whatever
            // the open order was.
            goList.Sort((p1, p2) =>
            {
                return p1.id.CompareTo(p2.id);
            });
        }
    }

    void OnOpenMarketBtn(int data)
    {
        // Ids at or past the array length are ignored.
        if (data >= Btns.Length)
        { 
            return;
        }
        Btns[data].SetActive(true);
        SetListdata(data, Btns[data], true);
        ModifyPos();
    }

    void OnHideMarketBtn(int data)
    {
        if (data >= Btns.Length)
        { 
            return;
        }
         Btns[data].SetActive(false);
         SetListdata(data, Btns[data], false);
         ModifyPos();
    }

    void OnEnable()
    { 
        // The list is cleared and all buttons hidden before the replay, so no button stays shown
        // from an earlier enable.
        goList.Clear(); 
        for (int i = 0; i < mPos.Length; i++)
        {
            Btns[i].SetActive(false);
        }

        if (Client.Instance.m_OpenMarketBtn != null && Client.Instance.m_OpenMarketBtn.Count > 0)
        {
            foreach (int k in Client.Instance.m_OpenMarketBtn )
            {
                OnOpenMarketBtn(k);
            }
        }

        if (Client.ClientRole.level > 10)
        { 
			// Welfare opens above level 10 regardless of the client list. Opening it twice is
			// harmless because duplicates are ignored.
			OnOpenMarketBtn((int)eMarketBtnType.eMkt_welfare);
        }
    }

    void ModifyPos()
    {
        for (int i = 0; i < goList.Count; ++i)
        {
            if (i < mPos.Length)
            {
                if(goList[i].go != null){
                    TweenPosition tween = TweenPosition.Begin(goList[i].go, 0.2f, mPos[i]);
                    tween.eventReceiver = this.gameObject;
                    // NGUI invokes the finish callback by name on eventReceiver, so this string
                    // must match the ModifyCirclePos method.
                    tween.callWhenFinished = "ModifyCirclePos";
                }
            }
        }
    }

    void ModifyCirclePos(TweenPosition tp)
    {
        chargeAward award = tp.gameObject.GetComponent<chargeAward>();
        if (award != null)
        {
            award.ShowCircle();
        }
    }

    public void OnExpLevelChanged(bool levelup)
    {
        if (levelup)
        {
            // Only a level-up past 10 opens welfare here; a level change without levelup does
            // nothing.
            if (Client.ClientRole.level > 10)
            {
    			OnOpenMarketBtn((int)eMarketBtnType.eMkt_welfare);
            }
        }
    }
}
