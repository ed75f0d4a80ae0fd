/*
 * Drives the 7v7 lobby panel. InitRoleInfo fills the portrait, level, name and combat power, then
 * passes the manager's state and record to SetEnterButtonText, which writes win and loss counts,
 * an item count and the daily free and paid entry counts. Update pumps the client each frame. It
 * also shows the elapsed queue time while the state is Ready and counts quickTime down, turning
 * the quick battle into a claimable reward when it reaches zero. The two data classes copy fields
 * from network messages for this panel and the manager.
 */
using net_protocol;
using UnityEngine;

public class SevenPKEndData
{
    public int WinCount;
    public int LoseCount;

    /// <summary>
    /// Builds a record from a server 7v7 data message, copying only the win and lose counts.
    /// </summary>
    public static SevenPKEndData LoginingData(PB7vs7Data datas)
    {
        return new SevenPKEndData
        {
            WinCount = datas.win_count,
            LoseCount = datas.lose_count
        };
    }
}

public class SevenPKEndAward
{
    public bool IsWin;
    public int WinCount;
    public int LoseCount;

    public System.Collections.Generic.List<PBAward> EndAward;

    /// <summary>
    /// Takes the reward list, the result and the counts from a battle-end message.
    /// </summary>
    public void SetValues(S2CSevenVSSevenBattleEnd data)
    {
        EndAward = data.end_award;
        IsWin = data.win;
        WinCount = data.win_count;
        LoseCount = data.lose_count;
    }
}


public class FightSevenControl : MonoBehaviour
{
    public GameObject InputObj;
    public GameObject TipsObj;

    // 角色信息
    public UITexture Texture_Icon;
    public UILabel Label_Name;
    public UILabel Label_LV;
    public UILabel Label_FightValue;

    // 杀戮战场信息
    public UILabel Label_RedEquip;
    public UILabel Label_BattleWin;
    public UILabel Label_BattleFailed;
    public UILabel Label_FreeNum;
    public UILabel Label_DiamondNum;
    public UILabel Label_EnterOrCancel;
    public UILabel Label_QuickBattle;
    public UnityEngine.GameObject Button_QuickBattle;

    /// <summary>
    /// Seconds spent in the Ready queue; SetEnterButtonText resets it to zero when the state is
    /// Ready.
    /// </summary>
    float currentTime;
    /// <summary>
    /// FreeCount and DiamondCount hold today's used counts from the client's daily counters;
    /// PVPSevenControl reads them to choose between joining and buying.
    /// </summary>
    public int FreeCount = 0;
    public int DiamondCount = 0;
    /// <summary>
    /// Daily limits read in SetNum: the free limit comes from activity row 502 and the paid limit
    /// from the player's VIP level.
    /// </summary>
    public int ExlFreeCount = 0;
    public int ExlDiamondCount = 0;
    /// <summary>
    /// Seconds left on the quick battle; PVPSevenControl sets it and Update counts it down.
    /// </summary>
    public float quickTime = 0f;
    /// <summary>
    /// True when no countdown is running; Update sets it to false while counting and back to true
    /// once, on expiry, when it marks the quick battle as rewardable.
    /// </summary>
    public bool isAward = true;
    void Start()
    {
        TipsObj.SetActive(false);
        InputObj.SetActive(false);
    }

    public void InitRoleInfo()
    {
        //角色信息
        if (Client.ClientRole != null)
        {
            SetIcon(Client.ClientRole.occupation);
            SetLevel(Client.ClientRole.level);
            SetName(Client.ClientRole.name);
        }

        if (Client.CurPlayerBattleAttr != null)
        {
            SetFightValue(Client.CurPlayerBattleAttr.combat_power);
        }

        if (Client.PvpSevenMgr != null)
        {
            SetEnterButtonText((int)Client.PvpSevenMgr.SevenPKState, Client.PvpSevenMgr.SevenData);
        }
    }

    void SetIcon(int occupation)
    {
        if (Texture_Icon != null)
        {
            WDBSheetLine line = CDataMgr.Players.GetData(Client.GetPlayerByProfession(occupation));
            if (line != null)
            {
                string headIcon = line.GetData<string>(PlayerTableFiled.HeadImg);

                Texture_Icon.material = Singleton<TextureMgr>.Instance.GetMaterialPath(headIcon, Texture_Icon, TextureMgr.TextureResizeType.ResizeBasedOnWidth, false);
            }
        }
    }

    void SetLevel(int level)
    {
        if (Label_LV != null)
        {
            Label_LV.text = "Lv" + level.ToString();
        }
    }

    void SetName(string name)
    {
        if (Label_Name != null)
        {
            Label_Name.text = name;
        }
    }

    void SetFightValue(int fValue)
    {
        if (Label_FightValue != null)
        {
            Label_FightValue.text = CDataMgr.GetText(EClientText.E_CT_4028) + " : " + fValue.ToString();
        }
    }

    void SetNum(int freeNum, int diamondNum)
    {
        ExlFreeCount = CDataMgr.Activity.GetData<int>(502, CActivityTableField.Number);
        ExlDiamondCount = CDataMgr.Vip.GetData<int>(Client.VipMgr.Vip.Level, WDB_VipField.N7V7Time);
        string sColon = string.Empty;
        // The wider separator is used while diamondNum has one digit.
        if (diamondNum < 10)
            sColon = " :   ";
        else
            sColon = " : ";
        if (Label_FreeNum != null)
        {
            Label_FreeNum.text = string.Format(CDataMgr.GetText(47405), freeNum, ExlFreeCount);
        }

        if (Label_DiamondNum != null)
        {
            // Shows the remaining purchases, never below zero: an allowance of 5 with 2 bought
            // gives "3/5", and 7 bought gives "0/5".
            Label_DiamondNum.text = CDataMgr.GetText(7006) + sColon + string.Format("{0:d}/{1:d}", ExlDiamondCount - diamondNum <= 0 ? 0 : ExlDiamondCount - diamondNum, ExlDiamondCount);
        }
    }

    void Update()
    {
        Singleton<Client>.Instance.Update();
        if (Client.PvpSevenMgr.SevenPKState == ENUM_SEVENPK_STATE.Ready)
        {
            currentTime += Time.deltaTime;
            // Elapsed seconds are split into h:m:s, e.g. 3725 gives 01:02:05.
            int hour = (int)currentTime / 3600;
            int minute = (int)currentTime / 60 % 60;
            int seconds = (int)currentTime % 60;
            Label_EnterOrCancel.text = string.Format("{0:d2}:{1:d2}:{2:d2}", hour, minute, seconds);
        }

        if (quickTime > 0)
        {
            quickTime -= Time.deltaTime;
            int hour = (int)quickTime / 3600;
            int minute = (int)quickTime / 60 % 60;
            int seconds = (int)quickTime % 60;
            Label_QuickBattle.text = string.Format("{0:d2}:{1:d2}:{2:d2}", hour, minute, seconds);
            // Clearing isAward here lets the else branch run its one-time switch to the reward
            // state when the countdown ends.
            if (isAward)
            {
                isAward = false;
            }
        }
        else
        {
            if (isAward == false)
            {
                isAward = true;
                Label_QuickBattle.text = CDataMgr.GetText(7074);
                if (Client.PvpSevenMgr != null && Client.PvpSevenMgr.SevenQuickData != null)
                {
                    // Marks the local quick-match data as rewardable, which lets FastAward send
                    // the claim message.
                    if (Client.PvpSevenMgr.SevenQuickData.status != (int)SEVENVSSEVEN_MATCHER.MATCHER_REWARD)
                    {
                        Client.PvpSevenMgr.SevenQuickData.status = (int)SEVENVSSEVEN_MATCHER.MATCHER_REWARD;
                    }
                }
            }
        }

    }

    public void SetEnterButtonText(int state, SevenPKEndData data)
    {
        // Entering Ready restarts the elapsed timer and shows the ready text; from the next frame
        // Update overwrites it with the timer.
        if (Label_EnterOrCancel != null && state == (int)ENUM_SEVENPK_STATE.Ready)
        {
            Label_EnterOrCancel.text = CDataMgr.GetText(10804);
            currentTime = 0;
        }

        // With no record, the win, loss and entry counters below keep their old text.
        if (data == null)
        {
            UnityEngine.Debug.Log("data = null");
            return;
        }

        if (Label_BattleWin != null)
        {
            Label_BattleWin.text = CDataMgr.GetText(EClientText.E_CT_40109) + ":  " + data.WinCount.ToString();
        }

        if (Label_BattleFailed != null)
        {
            Label_BattleFailed.text = CDataMgr.GetText(EClientText.E_CT_40110) + ":  " + data.LoseCount.ToString();
        }

        if (Label_RedEquip != null)
        {
            // The label shows how many of item 230000 the main bag holds.
            int itemCount = Client.Inventory.GetMainBag().GetItemCountByItemId(230000);
            Label_RedEquip.text = string.Format(CDataMgr.GetText(47319), itemCount);
        }
        // Counts come from the client's daily counters, and SetNum then renders them against the
        // limits.
        FreeCount = Client.QueryDayCountByType(DayCountEnum.SEVEN_VS_SEVEN);
        DiamondCount = Client.QueryDayCountByType(DayCountEnum.BUY_TIME_7VS7);
        SetNum(FreeCount, DiamondCount);
    }

    public void SetDayCount(DayCountEnum count)
    {
        // Only the counter named by the event is read again; the other keeps its cached value, and
        // both are rendered again.
        if (count == DayCountEnum.SEVEN_VS_SEVEN)
        {
            FreeCount = Client.QueryDayCountByType(DayCountEnum.SEVEN_VS_SEVEN);
        }
        else if (count == DayCountEnum.BUY_TIME_7VS7)
        {
            DiamondCount = Client.QueryDayCountByType(DayCountEnum.BUY_TIME_7VS7);
        }
        SetNum(FreeCount, DiamondCount);
    }
}
