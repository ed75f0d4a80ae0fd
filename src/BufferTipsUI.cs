/*
 * Shows a queue of buff notices, one at a time, on a single label. Init collects ids. PlayAnima
 * fills the label for the current index and starts a tween. The tween's finish callback, PlayOver,
 * puts the label back, advances the index and either plays the next entry or destroys the object.
 * In the seven-kill battle, the first entry uses a reward row picked by the player's level; the
 * other entries are buff ids read one row lower in the assist item table.
 */
using System.Collections.Generic;
using UnityEngine;
using net_protocol;
public class BufferTipsUI : MonoBehaviour
{
    public UILabel Label_First;
    /// <summary>
    /// In the seven-kill battle this list starts with SevenKillReward row indices, followed by ids
    /// from the server list; Init only appends, so entries from earlier calls stay.
    /// </summary>
    private List<int> BufferID;

    int index;
    /// <summary>
    /// Saved once, on the first entry, so each later entry starts its tween from the same place.
    /// </summary>
    Vector3 labelStartPos;

    public void Init(List<PBBufferItem> list)
    {
        if (BufferID == null)
            BufferID = new List<int>();
        //七杀 时间 buffer
        if (Client.CurrentScene.PvpType == (int)PVP_TYPE.SEVENPK_BATTLE)
        {
            // Every row whose level range contains the player's level is added, so overlapping
            // ranges give more than one entry.
            for (int i = 0; i < CDataMgr.SevenKillReward.GetRecordCount(); i++)
            {
                if (Client.ClientRole.level >= CDataMgr.SevenKillReward.GetDataByNumber<int>(i, WDB_SevenKillReward.MinLevel) && Client.ClientRole.level <= CDataMgr.SevenKillReward.GetDataByNumber<int>(i, WDB_SevenKillReward.MaxLevel))
                {
                    BufferID.Add(i);
                }
            }
        }

        foreach (PBBufferItem i in list)
        {
            BufferID.Add(i.id);
        }
        index = 0;
    }

    public void PlayAnima()
    {
        if (index == 0)
        {
            labelStartPos = Label_First.transform.localPosition;
            if (Client.CurrentScene.PvpType == (int)PVP_TYPE.SEVENPK_BATTLE)
            {
                Label_First.text = string.Format(CDataMgr.GetText(47393), CDataMgr.SevenKillReward.GetDataByNumber<int>(BufferID[index], WDB_SevenKillReward.FirstBattle_Num_1));
            }
            else
            {
                // Ids of zero or below are forced to 1 so the lookup reads row 0; id 3 reads row
                // 2.
                if (BufferID[index] - 1 < 0)
                    BufferID[index] = 1;

                Label_First.text = string.Format(CDataMgr.GetText(47394), CDataMgr.GangGvGAssistItem.GetDataByNumber<string>(BufferID[index] - 1, WDB_GangGvGAssistItem.BuffWares_Name));
            }
        }
        else
        {
            if (BufferID[index] - 1 < 0)
                BufferID[index] = 1;
            Label_First.text = string.Format(CDataMgr.GetText(47394), CDataMgr.GangGvGAssistItem.GetDataByNumber<string>(BufferID[index] - 1, WDB_GangGvGAssistItem.BuffWares_Name));
        }


        // PlayOver runs only through this tween, so without a TweenPosition the label stays on its
        // first entry.
        if (Label_First.GetComponent<TweenPosition>() != null)
        {
            TweenPosition tp = TweenPosition.Begin(Label_First.gameObject, 0.8f, new Vector3(0, 100, 0));
            tp.style = UITweener.Style.Once;
            tp.method = UITweener.Method.Linear;
            tp.eventReceiver = this.gameObject;
            tp.enabled = false;
            tp.callWhenFinished = "PlayOver";
            tp.Play(true);
        }
    }

    void PlayOver(UITweener tp)
    {
        Label_First.transform.localPosition = labelStartPos;
        index++;
        if (index < BufferID.Count)
        {
            PlayAnima();
        }
        else
        {
            Destroy(this.gameObject);
        }
    }
}
