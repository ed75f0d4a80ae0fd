/*
 * Shows one matched opponent for a soul-fragment raid and handles a new search. The server's match
 * message comes in through SoulSneakEvent. It is stored on SoulManager and drawn by RefreshInfo,
 * which also loads the countdown that Update then lowers each frame. The again button runs a short
 * animated search coroutine and then asks for a new match, whose reply comes back along the same
 * path. The sneak button starts a battle against the stored opponent.
 */
using UnityEngine;
using System.Collections;
using net_protocol;
using System.Collections.Generic;

public class SoulSneakUI : MonoBehaviour
{
    public UISprite[] Sprite_IconGray;
    public UISprite[] Sprite_IconYellow;
    public GameObject[] SoulObj;
    /// <summary>
    /// 名字
    /// </summary>
    public UILabel Label_Name;
    /// <summary>
    /// 战斗力
    /// </summary>
    public UILabel Label_Power;
    /// <summary>
    /// 倒计时
    /// </summary>
    public UILabel Label_Time;
    /// <summary>
    /// 搜索对手文字
    /// </summary>
    public UILabel mSearch;
    /// <summary>
    /// 刷新文字
    /// </summary>
    public UILabel Label_AgainSearch;
    //计时器
    float currentTime = 0;

    #region Unity
    void Start()
    {
        // Subscribed here and removed in OnDestroy, so the handler stays attached for the
        // component's whole lifetime.
        Client.Instance.SoulSneakEvent += OnSoulSneak;
    }
    void OnDestroy()
    {
        Client.Instance.SoulSneakEvent -= OnSoulSneak;
    }
    void OnSoulSneak(S2CSoulCollectBattleMatch sneak)
    {
        // Stored before drawing because OnSneakClick reads the opponent id from SoulManager, not
        // from this UI.
        Client.SoulManager.SoulSneak = sneak;
        RefreshInfo(sneak);
    }
    void OnDisable()
    {
        // Resets the search state and puts the refresh label back, so a search cut off by
        // disabling does not leave the searching text showing.
        Client.SoulManager.CurrenSneakState = EnumSoulSneakState.None;
        IsVisible(true);
    }
    void OnAgainClick()
    {
        Client.SoulManager.CurrenSneakState = EnumSoulSneakState.AgainSneak;
        // Four steps of half a second give about two seconds of animation before the new match
        // request goes out.
        StartCoroutine(SearchPlayer(4));
    }
    void OnSneakClick()
    {
        // Reads the match that OnSoulSneak stored; the second argument is 0 here.
        CClientSendMessage.SendSoulBattleBeginMessage(Client.SoulManager.SoulSneak.other_id, 0);
    }
    /// <summary>
    /// 刷新信息
    /// </summary>
    public void RefreshInfo(S2CSoulCollectBattleMatch sneak)
    {
        Label_Name.text = string.Format(CDataMgr.GetText(47425), sneak.other_name);
        Label_Power.text = CDataMgr.GetText(12010) + sneak.other_combat_power.ToString();
        // time_up is treated as seconds. For example, 3725 gives hour 1, minu 62 % 60 = 2 and seco
        // 5, shown through text 47414 as 01, 02, 05.
        currentTime = sneak.time_up;
        int hour = (int)currentTime / 3600;
        int minu = (int)(currentTime / 60) % 60;
        int seco = (int)currentTime % 60;
        Label_Time.text = string.Format(CDataMgr.GetText(47414), TimeChange(hour), TimeChange(minu), TimeChange(seco));
        List<int> listType = new List<int>();
        // Each entry stands for one group of three holes, and ViewCollect only yields -1 or 0. The
        // switch indexes SoulObj by group, so SoulObj needs at least as many entries as there are
        // groups.
        listType = ViewCollect(sneak.holes);
        // Null when holes is missing or empty; the slot objects then keep their previous
        // visibility.
        if (listType == null)
            return;
        for (int i = 0; i < listType.Count; i++)
        {
            switch (listType[i])
            {
                    //显示没有灵魂碎片的界面
                case -1:
                    SoulObj[i].SetActive(false);
                    break;
                    //显示有灵魂碎片的界面
                case 0:
                case 1:
                    SoulObj[i].SetActive(true);
                    break;
                default:
                    break;
            }

        }


    }
    void Update()
    {
        // The client's own Update runs from here every frame while this UI is active.
        Singleton<Client>.Instance.Update();
        // Counts down by frame time and redraws with the same split as RefreshInfo. Once the count
        // falls to zero or below, the label is no longer rewritten.
        if (currentTime > 0)
        {
            currentTime -= Time.deltaTime;
            int hour = (int)currentTime / 3600;
            int minu = (int)(currentTime / 60) % 60;
            int seco = (int)currentTime % 60;
            Label_Time.text = string.Format(CDataMgr.GetText(47414), TimeChange(hour), TimeChange(minu), TimeChange(seco));
        }
    }
    /// <summary>
    /// 数字转换，若数字小于十，则加一个0
    /// </summary>
    string TimeChange(int time)
    {
        string str = string.Empty;
        // Pads single digits, so 7 becomes "07" and 12 stays "12".
        if (time < 10)
        {
            str = "0" + time.ToString();
        }
        else str = time.ToString();
        return str;
    }
    /// <summary>
    /// 对数组按每三个分组统计
    /// </summary>
    List<int> ViewCollect(List<int> list)
    {
        if (list == null || list.Count == 0)
        {
            return null;
        }
        List<int> colltList = new List<int>();
        List<List<int>> serverList = new List<List<int>>();
        // Splits holes into groups of three in index order. Reaching index 3, 6 and so on closes
        // the current group and starts a new one, and a last index not divisible by three closes
        // the final group. For example, six holes {-1,-1,-1,0,-1,-1} give groups {-1,-1,-1} and
        // {0,-1,-1}, which become {-1, 0}.
        for (int i = 0; i < list.Count; i++)
        {
            if (i % 3 == 0 && i / 3 > 0)
            {
                serverList.Add(colltList);
                colltList = new List<int>();
                colltList.Add(list[i]);
            }
            else
            {
                colltList.Add(list[i]);
                if (i == list.Count - 1 && i % 3 != 0)
                {
                    serverList.Add(colltList);
                }
            }
        }
        colltList = new List<int>();
        foreach (var item in serverList)
        {
            // Only a group that is all -1 gives -1. Otherwise the result is 0. E.g. {-1,-1,-1}
            // gives -1, {-1,0,5} gives 0, {0,0,0} gives 0 and {-1,7,0} gives 0.
            if (item.TrueForAll(obj => obj == -1))
            {
                colltList.Add(-1);
            }
            else colltList.Add(0);
        }
        return colltList;
    }
    #endregion

    IEnumerator SearchPlayer(int count)
    {
        // Hides the refresh label and shows the searching text; IsVisible(true) at the end
        // reverses this before the request is sent.
        IsVisible(false);
        mSearch.gameObject.SetActive(true);
        mSearch.text = CDataMgr.GetText(40337);
        string points = string.Empty;
        for (int i = 0; i < count; i++)
        {
            yield return new WaitForSeconds(0.5f);
            // Adds one dot per step, so the text ends with four dots when count is 4.
            points = points + ".";
            mSearch.text = CDataMgr.GetText(40337) + points;
        }
        IsVisible(true);
        CClientSendMessage.SendSoulSneakMessage();
    }

    void IsVisible(bool isB)
    {
        Label_AgainSearch.gameObject.SetActive(isB);
        mSearch.gameObject.SetActive(!isB);
    }
}
