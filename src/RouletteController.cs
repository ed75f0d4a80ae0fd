/*
 * Runs the roulette panel. It requests the board and the award list when created, fills the grid
 * items, shows free and paid spin counts, and animates a spin. StartRoulette sends a buy request
 * and locks the begin button. The server's BeginRoulette event calls BeginMove, which builds a
 * path with CalculatePath and walks it in the MoveGrid coroutine before the end item shows the
 * result. The RouletteResult event reaches DisplayResultAward, which unlocks the button once
 * m_threadNumber drops to zero. All Client events are subscribed in Awake and removed in
 * OnDestroy.
 */
using UnityEngine;
using System.Timers;
using System.Collections;
using net_protocol;
using System.Collections.Generic;

public class RouletteController : MonoBehaviour
{
    /// <summary>
    /// Compared as ints with the direction value received in BeginMove.
    /// </summary>
    public enum PathDirection
    {
        PD_ClockWise = 0,
        PD_CounterClockWise = 1,
    };
    public UILabel m_myScore;
    /// <summary>
    /// Grid positions are 1-based: position p is m_grids[p - 1].
    /// </summary>
    public RouletteItemController[] m_grids;
    public GameObject m_BeginButton;
    public GameObject m_awardLog;
    /// <summary>
    /// Stays false until the board arrives in RefreshUI, and is false again while a spin is in
    /// progress.
    /// </summary>
    private bool CanPressBeginBtn = false;
    public UILabel m_gridTips;
    public UILabel m_freeTips;
    public delegate void BeiginCallBack();
    public delegate void FinishCallBack();
    void Awake()
    {
        Singleton<Client>.Instance.BeginRoulette += BeginMove;
        Singleton<Client>.Instance.ShowRouletteItem += RefreshUI;
        Singleton<Client>.Instance.UpdateRouletteScore += UpdateScoreText;
        Singleton<Client>.Instance.RouletteAwardMessage += DisplayAwardText;
        Singleton<Client>.Instance.RouletteResult += DisplayResultAward;
        Singleton<Client>.Instance.DayCountUpdate += FreeNumberUpdate;
        CClientSendMessage.SendRouletteShow();
        CClientSendMessage.SendRouletteAwardShow();
    }


    void OnDestroy()
    {
        Singleton<Client>.Instance.BeginRoulette -= BeginMove;
        Singleton<Client>.Instance.ShowRouletteItem -= RefreshUI;
        Singleton<Client>.Instance.UpdateRouletteScore -= UpdateScoreText;
        Singleton<Client>.Instance.RouletteAwardMessage -= DisplayAwardText;
        Singleton<Client>.Instance.RouletteResult -= DisplayResultAward;
        Singleton<Client>.Instance.DayCountUpdate -= FreeNumberUpdate;
    }
    void OnEnable()
    {
        // Texts are cleared here and filled again only when the board, score and result events
        // arrive.
        m_myScore.text = string.Empty;
        m_freeTips.text = string.Empty;
        m_gridTips.text = string.Empty;
        m_awards.SetActive(false);
        m_awardLog.SetActive(false);
    }

    void RefreshUI(int pos,int freeCount,int cost, int playCount,List<S2CRoulette> list)
    {
        // A board whose size differs from the number of grid items is ignored, including the
        // button unlock below.
        if (list.Count != m_grids.Length)
        {
            return;
        }
        foreach (S2CRoulette item in list)
        {
            // Entries whose position is outside 1..m_grids.Length are skipped.
            if (item.pos > 0 && item.pos <= m_grids.Length)
            {
                m_grids[item.pos - 1].SetData(item.itemId, item.name, item.des, item.type,item.pos);
            }
        }
        //播放选中位置的动画,有优化结束等待的空间
        m_grids[pos-1].LightOn();
        m_grids[pos - 1].StopGrid();
        UpdateScoreText();

        maxFreeCount = freeCount;
        maxPlayCount = playCount;
        m_cost = cost;
        RefreshFreePlay();
        // The begin button unlocks only after a full board has been applied.
        CanPressBeginBtn = true;
    }


    //免费播放
    private int maxFreeCount;
    //付费播放是否开放
    private int maxPlayCount;
    //付费播放钻石消耗
    private int m_cost;
    /// <summary>
    /// 刷新免费倒计时
    /// </summary>
    void RefreshFreePlay()
    {
        // Uses the day counters of spins already made. With 3 free spins and 1 used, the label
        // reads 2/3.
        int freeCount = Client.QueryDayCountByType(DayCountEnum.DC_ROULETTE_FREE_PLAY);
        //免费播放
        if (freeCount < maxFreeCount)
        {
            m_freeTips.text = string.Format("{0} {1:d}/{2:d}", CDataMgr.GetText(EClientText.E_CT_3201), maxFreeCount - freeCount, maxFreeCount);
        }
            //付费播放
        else
        {
            // Once the free spins are used up, the label shows the cost and the remaining paid
            // spins: 10 allowed with 4 used gives 6 of 10.
            int playCount = Client.QueryDayCountByType(DayCountEnum.DC_ROULEETE_PLAY_COUNT);
            m_freeTips.text = string.Format(CDataMgr.GetText(EClientText.E_CT_3243), m_cost, maxPlayCount - playCount, maxPlayCount);
        }
    }

    void DisplayAwardText(string tips)
    {
        m_gridTips.text = tips;
    }

    void UpdateScoreText()
    {
        m_myScore.text = string.Format("{0} {1:d}", CDataMgr.GetText(EClientText.E_CT_7207), Client.RouletteMgr.MyScore);
    }
    /// <summary>
    /// Number of spin animations in progress. It is reset when a spin is requested, raised in
    /// BeginMove and lowered in DisplayResultAward.
    /// </summary>
    private int m_threadNumber=0;
    void StartRoulette()
    {
        // Locked until a result arrives, so repeated clicks send only one buy request.
        if (CanPressBeginBtn)
        {
			m_threadNumber = 0;
            CClientSendMessage.SendRouletteBuy();
            CanPressBeginBtn = false;
        }
    }

    //消息回复滚轴传来的内容
    void BeginMove(int posStart, int posEnd, int direction, List<PBAward> list)
    {
        // The award text is built now and captured by the completion callback, which runs after
        // the animation.
        string m_result = BuildAwardStr(list);
        // The current highlight is switched off before the walk starts.
        m_grids[posStart-1].LightOff();
        m_threadNumber+=1;
        List<RouletteItemController> path = CalculatePath(posStart, posEnd, direction);
        StartCoroutine(MoveGrid(path, direction, delegate()
        {
            m_grids[posEnd - 1].DisplayScale(direction, m_result);
        }));
    }
    //滚轴动画
    IEnumerator MoveGrid(List<RouletteItemController> posList, int direction, FinishCallBack fcb)
    {
        // A counterclockwise spin waits half a second before it moves.
        if (direction == (int)PathDirection.PD_CounterClockWise)
        {
            yield return new WaitForSeconds(.5f);
        }

        int max=posList.Count;
        RouletteItemController before = null;
        for (int i = 0; i < max; i++)
        {
            if (before != null)
            {
                // Only one item is lit at a time; the last item stays lit when the callback runs.
                before.LightOff();
            }
                                  
            before = posList[i] ;
            before.LightOn();
            float m_time= 0.05f;
            // The first six steps speed up: step 0 waits 0.3 s and step 5 waits 0.05 s.
            if (i < 6)
            {
                m_time = (6 - i) * 0.05f;
            }
            // The last nine steps slow down and override the speed-up when they overlap. With a
            // 40-step path, step 31 waits 0.05 s and step 39 waits 0.45 s; the steps in between
            // wait 0.05 s.
            if (i > max-10)
            {
                m_time = (i + 10-max) * 0.05f;
            }           
            yield return new WaitForSeconds(m_time);
        }
        fcb();
    }

    //生成奖励文本
    string BuildAwardStr(List<PBAward> list)
    {
        // The header text is added only when there is at least one award. An empty list gives an
        // empty string.
        string result = string.Empty;
        if (list.Count > 0)
        {
            result = CDataMgr.GetText(EClientText.E_CT_7035);        
        }
        foreach (var itr in list)
        {
            switch ((AwardType)itr.type)
            {
                case AwardType.AT_Item:
                    string name = CDataMgr.Item.GetData<string>((int)itr.param1, CItemTableField.ItemName);
                    result += string.Format(" {0} x{1:d}", name, itr.param2);
                    break;
                case AwardType.AT_RouletteScore:
                    // A roulette score award goes on a new line, with its amount taken from
                    // param1.
                    result += string.Format("\n {0} x{1:d}", CDataMgr.GetText(EClientText.E_CT_3161), (int)itr.param1);
                    break;
                default:
                    break;
            }
        }
        return result;
    }

    void DisplayResultAward(int gridID,int direction,string result)
    {
        m_gridTips.text = string.Empty;
        // A counterclockwise result turns off the end item, while the other direction leaves it
        // lit and stopped.
        if (direction == (int)PathDirection.PD_CounterClockWise)
        {
            m_grids[gridID - 1].LightOff();
        }
        else
        {
            m_grids[gridID - 1].LightOn();
            m_grids[gridID - 1].StopGrid();
        }
        m_threadNumber-=1;
        // The button unlocks only after every spin started since the last request has reported.
        if (m_threadNumber == 0)
        {
            CanPressBeginBtn = true;
        }
        // The floating tip appears only when there is result text.
        if (!string.IsNullOrEmpty(result))
        {
            TextTip.Add("Prefab/UI/TextTip", m_BeginButton, result, Color.green);
        }
    }

    //滚轮动画有两段1,,顺时针或逆时针~换位置 2.直接下移
    List<RouletteItemController> CalculatePath(int start, int end, int direct) 
    {
        List<RouletteItemController> fullPath = new List<RouletteItemController>();
        // The variable named clockwise is true for a counterclockwise spin.
        bool clockwise = direct == (int)PathDirection.PD_CounterClockWise;
        // Trace, assuming eight items with m_gridID 1..8 in array order. Clockwise, start 3, end
        // 5: items 4..8, two laps 1..8, items 1..4, then 5, for 26 steps. Counterclockwise, same
        // start and end: 2,1, two laps 8..1, 8,7,6, then 5.
        fullPath.AddRange(PartsArrayToList(clockwise, start, clockwise));//当direct是1时start对应的在下面
        fullPath.AddRange(ArrayToList(direct));
        fullPath.AddRange(ArrayToList(direct));
        fullPath.AddRange(PartsArrayToList(!clockwise, end,clockwise));
        fullPath.Add(m_grids[end - 1]);
        return fullPath;
    }

    //滚轮动画
    List<RouletteItemController> ArrayToList(int direct)
    {
        // One full lap over all items, from the last index down when counterclockwise, otherwise
        // from index 0 up.
        List<RouletteItemController> result = new List<RouletteItemController>();
        int count = m_grids.Length;
        if (direct == (int)PathDirection.PD_CounterClockWise)
        {
            for (int i = count - 1; i >= 0; i--)
            {
                result.Add(m_grids[i]);
            }
        }
        else {
            for (int i = 0; i < count; i++)
            {
                result.Add(m_grids[i]);
            }
        }
        return result;
    }

    //下移动画
    List<RouletteItemController> PartsArrayToList(bool isStart, int pos, bool reverse)
    {
        // isStart keeps items whose m_gridID is below pos, otherwise above pos. The items are
        // taken in array order and reversed when reverse is set.
        List<RouletteItemController> result = new List<RouletteItemController>();
        
        foreach (RouletteItemController grid in m_grids)
        {
            if (isStart)
            {
                if (grid.m_gridID < pos)
                {
                    result.Add(grid);
                }
            }
            else
            {
                if (grid.m_gridID > pos)
                {
                    result.Add(grid);
                }
            }
        }
        if (reverse)
        {
            result.Reverse();
        }
        return result;
    }

    void CloseGridLight(int pos)
    {
        // Switches off every item except the one whose m_gridID equals pos.
        foreach (RouletteItemController grid in m_grids)
        {
            if (grid.m_gridID != pos)
            {
                grid.LightOff();
            }
        }
    }

    void OnOpenLog()
    {
        // Shows the log panel before requesting, so the reply fills a visible panel through
        // RouletteAwardLog.
        m_awardLog.SetActive(true);
        CClientSendMessage.SendGetRouletteLog();
    }
    public GameObject m_awards;

    void OnOpenAwards()
    {
        m_awards.SetActive(true);
    }

    void FreeNumberUpdate(DayCountEnum type)
    {
        // Both spin counters refresh the same label; other counter types are ignored.
        if (type == DayCountEnum.DC_ROULETTE_FREE_PLAY)
        {
            RefreshFreePlay();
        }
        if (type == DayCountEnum.DC_ROULEETE_PLAY_COUNT)
        {
            RefreshFreePlay();
        }
    }
}
