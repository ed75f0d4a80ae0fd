/*
 * Runs VIP multi-play on a TigerMachine: after a cost confirmation it spins all four reels at the
 * maximum multiplier for a configured number of rounds. m_Block is enabled while the reels spin,
 * and DisplayMessage disables it after four stop events. DisplayAward shows each result and, while
 * rounds remain, schedules the next round. stopCount, beginCount and playNum are shared by these
 * callbacks and are reset when a round starts.
 */
using UnityEngine;
using System;
using System.Collections;

public class TigerVipStart : MonoBehaviour
{
    public TigerMachine Target;
    public Collider m_Block;
    private const int maxAddCount = 8;   // 近一次投入的最大倍数
    /// <summary>
    /// Reel-stop events counted in the current round.
    /// </summary>
    private int stopCount;
    /// <summary>
    /// Reels started in the current round.
    /// </summary>
    private int beginCount;
    /// <summary>
    /// Rounds left, set from VipPlayTigerNum on confirm.
    /// </summary>
    private int playNum;
    void Awake()
    {
        Singleton<Client>.Instance.TigerStopRoll += DisplayMessage;
        Singleton<Client>.Instance.VipSingleStart += DisplayAward;
    }

    void OnDestroy()
    {
        Singleton<Client>.Instance.TigerStopRoll -= DisplayMessage;
        Singleton<Client>.Instance.VipSingleStart -= DisplayAward;
    }

    void OnEnable()
    {
        // The block is cleared on every enable. The object stays active only when the VIP Gambling
        // value is above zero, and it then shows the play count.
        m_Block.enabled = false;
        if (Client.VipMgr.Vip.Gambling > 0)
        {
            gameObject.SetActive(true);
            string info = String.Format(CDataMgr.GetText(EClientText.E_CT_3065), CPlayerConfig.VipPlayTigerNum);
            gameObject.GetComponentInChildren<UILabel>().text = info;
        }
        else
        {
            gameObject.SetActive(false);
        }
    }

    void Update()
    {

    }

    void OnClick()
    {
        if (Client.VipMgr.Vip.Gambling > 0)
        {
            MessageBox mb = new MessageBox();
            string info = String.Empty;
            int blue = 0;
            // The cost is 20 blue per play. The blue shortfall plus the full play cost is charged
            // in red, minus 10 per free daily play. Example: 5 plays, 60 blue and 2 free plays
            // give needBlue 100, a shortfall of 40, and totalRed 40 + 100 - 20 = 120.
            int needBlue = CPlayerConfig.VipPlayTigerNum * 20;
            if (Client.BlueDiamond >= needBlue)
            {
                info += String.Format("{0:d}{1}", needBlue, CDataMgr.GetText(EClientText.E_CT_7006));
            }
            else
            {
                blue = CPlayerConfig.VipPlayTigerNum * 20 - Client.BlueDiamond;
                if (Client.BlueDiamond > 0)
                {
                    info += String.Format("{0:d}{1}", Client.BlueDiamond, CDataMgr.GetText(EClientText.E_CT_7006));
                }
            }
            int totalRed = blue + CPlayerConfig.VipPlayTigerNum * 20 - Client.QueryDayCountByType(DayCountEnum.DC_SLOT_MACHINE) * 10;

            if (Client.RedDiamond > totalRed)
            {
                info += String.Format("{0:d}{1}", totalRed, CDataMgr.GetText(EClientText.E_CT_3073));
            }
            else
            {
                // NGUI color tags show the red amount in red when the player does not have more
                // than it.
                info += String.Format("[ff0000]{0:d}{1}[-]", totalRed, CDataMgr.GetText(EClientText.E_CT_3073));
            }

            string ss = String.Format(CDataMgr.GetText(EClientText.E_CT_3066), CPlayerConfig.VipPlayTigerNum, info);
            mb.Show(ss, this.gameObject, () =>
            {
                // Checked again at confirm time; red must be strictly greater than totalRed.
                if (Client.RedDiamond > totalRed)
                {
                    stopCount = 0; beginCount = 0;
                    playNum = CPlayerConfig.VipPlayTigerNum;
                    m_Block.enabled = true;
                    SetTigerUI(true);
                }
                else
                {
                    MessageBox msg = new MessageBox();
                    msg.ShowSingleBtn(CDataMgr.GetText(EClientText.E_CT_3089), this.gameObject);
                }
            }, null);
        }
    }

    private void DisplayAward(int type, long count, bool isContinue)
    {
        // A zero count ends VIP play at once.
        if (count == 0) { SetTigerUI(false); return; }
        // Always shown with the maximum multiplier of 8.
        Target.UpdateAwardNew(type, count, maxAddCount);
        if (isContinue && playNum > 0)
        {
            // Each continuing round restarts the reels; playNum drops once all four have begun.
            StartCoroutine(WaitAndRoll(1, (param) =>
            {
                stopCount = 0; beginCount = 0;
                m_Block.enabled = true;
                SetTigerUI(true);
            }));
        }
        else
        {
            SetTigerUI(false);
        }
    }

    private void SetTigerUI(bool state)
    {
        // true locks the VIP and start buttons, sets the multiplier to 8, starts reel i after 1+i
        // seconds (1 to 4 s), and shows check i's done mark after 2+i seconds. false undoes these
        // steps and stops every reel.
        gameObject.GetComponent<UIImageButton>().enable = !state;
        Target.StartBtnController.SetEnable(!state);
        Target.PlayBuyBtnAnimation(!state);
        if (state)
        {
            Target.mAddInputTimes = maxAddCount;
            Target.UpdateAddInput(maxAddCount);
            for (int i = 0; i < Target.Groups.Length; ++i)
            {
                StartCoroutine(WaitAndRoll(i, (param) => 
                {                    
                    Target.Groups[param].BeginRoll();
                    beginCount++;
                    if (beginCount == 4) playNum--;
                }));
            }
            for (int i = 0; i < Target.Check.Length; ++i)
            {
                StartCoroutine(WaitAndRoll(i + 1, (param) =>
                {
                    // param is i+1 here, so subtracting one recovers the mark index.
                    Target.Check[param - 1].okSprite.gameObject.SetActive(true);
                }));
            }

        }
        else
        {
            Target.mAddInputTimes = 0;
            Target.UpdateAddInput(0);
            for (int i = 0; i < Target.Groups.Length; ++i)
            {
                Target.Groups[i].MessageFlag = false;
                Target.Groups[i].StopRoll();
            }
            for (int i = 0; i < Target.Check.Length; ++i)
            {
                Target.Check[i].okSprite.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Waits 1 + index seconds, then calls cb with the same index; DisplayAward's restart passes 1,
    /// which gives a two-second delay.
    /// </summary>
    IEnumerator WaitAndRoll( int index , callback cb)
    {
        yield return new WaitForSeconds(1 + index);
        cb(index);
    }

    public delegate void callback(int index);
    private void DisplayMessage()
    {
        // stopCount is pre-incremented, so the block is disabled on exactly the fourth stop of a
        // round.
        if (++stopCount == 4)
            m_Block.enabled = false;
    }

    /// <summary>
    /// Returns the suffix text only, for award types 0 to 3, using the same text entries as
    /// TigerMachine.BuildAwardNewStr; other types give an empty string.
    /// </summary>
    public string BuildStrByAward(int awardType)
    {
        string awardStr = string.Empty;
        switch (awardType)
        {
            case 0: awardStr = CDataMgr.GetText(4031); break;
            case 1: awardStr = CDataMgr.GetText(3004); break;
            case 2: awardStr = CDataMgr.GetText(7006); break;
            case 3: awardStr = CDataMgr.GetText(3005); break;
            default: break;
        }
        return awardStr;
    }

}
