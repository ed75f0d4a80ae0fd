/*
 * Runs a board-style screen where a boat moves around a ring of rooms after dice rolls, showing
 * each room's reward and a life count of up to five hearts. Input handlers send requests through
 * CClientSendMessage, and the handlers attached in Awake react to the Client singleton's SetHp,
 * MoveBoat, EnterStoreHouse and AutoRideEnd events. MoveBoat plays the dice animation.
 * MoveBoatStep then tweens the boat one room at a time, chaining itself through the tween callback
 * until destPos, and ends in ObtainAward for a manual roll or GreenTipsAward in auto mode. In auto
 * mode ResetHp calls AutoRide again after each ride, so rolling goes on until isAutoEnd is set.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using net_protocol;
public class StoreHouseUI : MonoBehaviour 
{
    /// <summary>
    /// The moving boat. It is hidden while it sits on a reward room, with m_circle marking that
    /// room instead.
    /// </summary>
    public  GameObject m_boat;
    public  GameObject m_commonflyBoat;
    public  GameObject m_supperFlyBoat;
    public GameObject m_centerBoat;
    public GameObject m_RuleTips;
    public GameObject m_LogUI;
    public GameObject[] m_HpSprite;
    /// <summary>
    /// Rooms are addressed 1-based by boatPos and destPos, so room n is m_RoomSprite[n - 1] and
    /// treasure row n.
    /// </summary>
    public RoomTips[] m_RoomSprite;
    public BoultAnimation m_boult;
    public GameObject m_circle;
    public GameObject m_Buff;
    public UIImageButton m_ChangeBtn;
    public UITexture m_background;
    public GameObject BoultEffect;
    public GameObject BoultGo;
    private BoxCollider mBoultCollider;
    private string giftContent = string.Empty;
    private string hpContent = string.Empty;
    /// <summary>
    /// Duration multiplier for the dice animation and each step tween: 1 for manual rolls, 0.5 in
    /// auto mode, which halves a one-second step.
    /// </summary>
    private float speed = 1f;
    /// <summary>
    /// Local life count. MoveBoat lowers it before the animation, and ResetHp caps it at 5,
    /// matching the five heart icons.
    /// </summary>
    private int hp;
    /// <summary>
    /// 0 means the start spot off the board, and 1..m_RoomSprite.Length is the room the boat is on.
    /// </summary>
    private int boatPos;
    private int destPos;
    /// <summary>
    /// Inclusive room range in which the boat sprite faces the other way. It is set in Start before
    /// the first RefreshUI, because InitBoat reaches ReverseBoat, which reads it.
    /// </summary>
    private int[] reversPos;
    private bool isGreenColor;
    private bool isBuffStatus;
    private bool isAutoRide;
    private bool isAutoBuyHp;
    /// <summary>
    /// Cap on rides in one auto batch: int.MaxValue for open-ended auto ride, or the configured
    /// count for the ten-ride button.
    /// </summary>
    private int maxRideCount = int.MaxValue;
    private int rideCount;
    /// <summary>
    /// Set when the current auto batch should stop. The ride in progress still finishes, and
    /// GreenTipsAward then sends the batch-end request.
    /// </summary>
    private bool isAutoEnd;
    /// <summary>
    /// Blocks rolling, buying and the auto buttons. It starts true, InitData sets it true again,
    /// and only the four-argument RefreshUI clears it.
    /// </summary>
    private bool isStop = true;
    void Awake()
    {
        // Each handler added here is removed in OnDestroy, so the singleton Client stops calling
        // into a destroyed screen.
        Singleton<Client>.Instance.SetHp += ResetHp;
        Singleton<Client>.Instance.MoveBoat += MoveBoat;
        Singleton<Client>.Instance.EnterStoreHouse += RefreshUI;
        Singleton<Client>.Instance.AutoRideEnd += ShowAutoRideAward;
        DownloadBgTexture();
    }

    void OnDestroy()
    {
        Singleton<Client>.Instance.SetHp -= ResetHp;
        Singleton<Client>.Instance.MoveBoat -= MoveBoat;
        Singleton<Client>.Instance.EnterStoreHouse -= RefreshUI;
        Singleton<Client>.Instance.AutoRideEnd -= ShowAutoRideAward;
        // Runs after the handlers are detached and leaves m_background null, so nothing may touch
        // the background afterwards.
        ClearBgTextrue();
    }
    /// <summary>
    /// 下载背景图
    /// </summary>
    private void DownloadBgTexture()
    {
        // Loads the background synchronously through the bundle manager and assigns the result
        // straight to the widget's material.
        m_background.material = Singleton<Client>.Instance.BundleManager.SyncLoadTex("StoreHouse/storehouse_back.jpg", false);
    }

    private void ClearBgTextrue()
    {
        m_background.material.mainTexture = null;
        m_background = null;
    }

    void OnEnable()
    {
        // The collider is fetched again on every enable, and enabling it lets the dice be clicked.
        mBoultCollider = BoultGo.GetComponent<BoxCollider>();
        mBoultCollider.enabled = true;
    }

	// Use this for initialization
	void Start () 
    {
        Vector3 scale = BoultGo.transform.localScale;
        // Enlarges the dice object by 1.5 on every axis. Start runs once, so the scale does not
        // keep growing.
        BoultGo.transform.localScale = new Vector3(scale.x * 1.5f, scale.y * 1.5f,scale.z * 1.5f);

        // The mode-switch button only appears when the VIP manager allows the senior mode.
        // Otherwise it stays hidden for this screen's lifetime.
        if (Client.VipMgr.CanPlaySeniorStorehouse())
        {
            m_ChangeBtn.gameObject.SetActive(true);
            m_ChangeBtn.GetComponentInChildren<UILabel>().text = CDataMgr.GetText(EClientText.E_CT_3175);
        }
        else
        {
            m_ChangeBtn.gameObject.SetActive(false);
        }
        // Always opens in the easy mode, matching the button label set just above.
        Client.StoreHouseMgr.isEasy = true;
        m_LogUI.SetActive(false);
        m_circle.gameObject.SetActive(false);
        InitRoom();
        BuildSpriteList_jump();
        // Must be assigned before the RefreshUI below, which can call ReverseBoat.
        reversPos = new int[]{ 6, 14};
        BackMusic.Instance.Stop();
        BackMusic.Instance.Play("Assets/Resources/Music/background/ambience.mp3", true);
        BoatStat info = Client.StoreHouseMgr.GetBoatStat();
        // Draws the boat, hearts and buff from the locally cached state right away. The recovery
        // request that follows may send newer values.
        RefreshUI(info.isBuff, info.hp, info.room); 
        CClientSendMessage.SendStoreHouseRecovery();
        //重置火花效果
        BoultEffect.SetActive(false);
	}

    /// <summary>
    /// Returns all ride, reward and auto state to its defaults and sets isStop, so input stays
    /// locked until the four-argument RefreshUI arrives. Only the mode switch calls it.
    /// </summary>
    private void InitData()
    {
        giftContent = string.Empty;
        hpContent = string.Empty;
        isGreenColor = false;
        isBuffStatus = false;
        speed = 1f;
        isAutoRide = false;
        isAutoBuyHp = false;
        rideCount = 0;
        isAutoEnd = false;
        maxRideCount = int.MaxValue;
        isStop = true;
    }

    void RefreshUI(bool buff, int life, int room)
    {
        InitBoat(room);
        ResetHp(life);
        if(buff)
        {
            m_Buff.SetActive(true);
        }
        else
        {
            m_Buff.SetActive(false);
        }
    }

    /// <summary>
    /// Same as the three-argument form, but a positive recovery value shows a notice and hides the
    /// buff icon. This is the only place isStop is cleared, which unlocks the input handlers.
    /// </summary>
    void RefreshUI(bool buff, int life, int room,int recovery)
    {
        InitBoat(room);
        ResetHp(life);
        if (buff)
        {
            m_Buff.SetActive(true);
        }
        else
        {
            m_Buff.SetActive(false);
        }
        if(recovery > 0)
        {
            Client.ShowSystemText(EClientText.E_CT_3054, new object[] { recovery });
            m_Buff.SetActive(false);
        }
        isStop = false;
    }

    /// <summary>
    /// 初始化一般商城的
    /// </summary>
    void InitBoat(int room)
    {
        // room 0 places the boat at a fixed start point. Any higher value puts it on that room's
        // position and turns it to face the right way.
        boatPos = room;
        if (boatPos > 0)
        {
            m_boat.transform.localPosition = m_RoomSprite[boatPos - 1].transform.localPosition;
            this.ReverseBoat();
        }
        else
        {
            m_boat.transform.localPosition = new Vector3(-378f, 186f, 0f); 
        }
    }

    /// <summary>
    /// For each room index i it reads treasure row i + 1. The IconScale cell must hold two
    /// comma-separated integers such as "2,3", or int.Parse throws. Rows that return null leave the
    /// room untouched.
    /// </summary>
    void InitRoom()
    {
        for (int i = 0; i < m_RoomSprite.Length; i++)
        {
            WDBSheetLine line = Client.StoreHouseMgr.GetTreasureLine(i + 1);
            if (line != null)
            {
                RoomTips roomtips = m_RoomSprite[i];
                string path = line.GetData<string>(WDB_TreasureField.Icon);
                string scale = line.GetData<string>(WDB_TreasureField.IconScale);
                string[] scales = scale.Split(',');
                roomtips.InitItem(int.Parse(scales[0]), int.Parse(scales[1]), path);
            }
        }
    }

     /// <summary>
     /// Same setup as InitRoom, plus highlighting. With true it hides the boat and highlights the
     /// room the boat stands on. With false it clears every room's highlight.
     /// </summary>
     void InitRoom(bool boatVisiable) 
    {
        for (int i = 0; i < m_RoomSprite.Length; i++)
        {
            WDBSheetLine line = Client.StoreHouseMgr.GetTreasureLine(i + 1);
            if (line != null)
            {
                RoomTips roomtips = m_RoomSprite[i];
                string path = line.GetData<string>(WDB_TreasureField.Icon);
                string scale = line.GetData<string>(WDB_TreasureField.IconScale);
                string[] scales = scale.Split(',');
                roomtips.InitItem(int.Parse(scales[0]), int.Parse(scales[1]), path);
                if (boatPos == (i + 1) && boatVisiable == true)
                {
                    // SetVisiableBoat(false) indexes m_RoomSprite[boatPos - 1], which only runs
                    // when boatPos equals i + 1 and is therefore at least 1.
                    SetVisiableBoat(false);
                    roomtips.RefreshItem(true);
                }
                else
                {
                    roomtips.RefreshItem(false);
                }
            }
        }
    }

    /// <summary>
    /// 决定跳动
    /// </summary>
    void BuildSpriteList_jump()
    {
        // The roll animation is rebuilt from scratch. This list pairs each sprite with an offset,
        // and ShowAutoRideAward brings it back after auto mode used the plain list.
        m_boult.ClearSpriteList();
        m_boult.SetSpriteName("sezi_07", Vector3.zero);//帧二

        m_boult.SetSpriteName("sezi_01", new Vector3(0f, 120f, 0f));
        m_boult.SetSpriteName("sezi_07", new Vector3(0f, 120f, 0f));//帧三

        m_boult.SetSpriteName("sezi_02", new Vector3(0f, -64f, 0f));
        m_boult.SetSpriteName("sezi_07", new Vector3(0f, -114f, 0f));//帧三

        m_boult.SetSpriteName("sezi_03", new Vector3(0f, -62f, 0f));
        m_boult.SetSpriteName("sezi_07", new Vector3(0f, 80f, 0f));

        m_boult.SetSpriteName("sezi_04", new Vector3(0f, -80f, 0f));
        m_boult.SetSpriteName("sezi_07", new Vector3(0f, 40f, 0f));

        m_boult.SetSpriteName("sezi_05", new Vector3(0f, -40f, 0f));
        m_boult.SetSpriteName("sezi_07", Vector3.zero);//帧17

        m_boult.SetSpriteName("sezi_06", Vector3.zero);//帧18
        m_boult.SetSpriteName("sezi_07", Vector3.zero);//帧19

        m_boult.SetSpriteName("sezi_01", Vector3.zero);//帧20
        m_boult.SetSpriteName("sezi_07", Vector3.zero);//帧21
        m_boult.SetSpriteName("sezi_02", Vector3.zero);//帧22
        m_boult.SetSpriteName("sezi_07", Vector3.zero);//帧23
        m_boult.SetSpriteName("sezi_03", Vector3.zero);//帧24
        m_boult.SetSpriteName("sezi_07", Vector3.zero);//帧25
        m_boult.SetSpriteName("sezi_04", Vector3.zero);//帧26
        m_boult.SetSpriteName("sezi_07", Vector3.zero);//帧27
    }

    /// <summary>
    /// 普通
    /// </summary>
    void BuildSpriteList()
    {
        // Offset-free sprite list used by AutoRide, with the same order as the start of the jump
        // list.
        m_boult.ClearSpriteList();
        m_boult.SetSpriteName("sezi_07");//帧二
        m_boult.SetSpriteName("sezi_01");
        m_boult.SetSpriteName("sezi_07");//帧三
        m_boult.SetSpriteName("sezi_02");
        m_boult.SetSpriteName("sezi_07");//帧三
        m_boult.SetSpriteName("sezi_03");
        m_boult.SetSpriteName("sezi_07");
        m_boult.SetSpriteName("sezi_04");
        m_boult.SetSpriteName("sezi_07");
        m_boult.SetSpriteName("sezi_05");
        m_boult.SetSpriteName("sezi_07");//帧17
        m_boult.SetSpriteName("sezi_06");//帧18
    }

    // Update is called once per frame
    void Update()
    {
        // The Client singleton's per-frame work is driven from this behaviour, so it only ticks
        // while this screen is active.
        Singleton<Client>.Instance.Update();
    }

    /// <summary>
    /// 查看规则
    /// </summary>
    void OnViewRules()
    {
        if (m_RuleTips.activeSelf == false)
        {
            // Opening the rules hides the log panel so the two do not overlap.
            m_LogUI.SetActive(false);
            m_RuleTips.SetActive(true);
        }
    }

    /// <summary>
    /// 投骰子
    /// </summary>
    void OnPlayBoult()
    {
        if (isStop == true)
        {
            return;
        }

        if (hp > 0)
        {
            // Switching the effect off and on again restarts it even if it was still showing from
            // the last roll.
            BoultEffect.SetActive(false);
            BoultEffect.SetActive(true);
            CClientSendMessage.SendPlayBoult();
            // The dice, the centre boat and the mode button are locked until ShowStoreHouseBox, so
            // a second roll cannot be sent while the boat is moving.
            mBoultCollider.enabled = false;
            m_centerBoat.collider.enabled = false;
            m_ChangeBtn.enable = false;
            Client.DoAutoBtnOpen(false);
        }
        else
        {
            // With no life left, a click offers to buy life instead. The purchase request is sent
            // only from the callback of the diamond check.
            ClientOperator.CheckRedDiamond(Client.StoreHouseMgr.GetDiamondNumber(),CDataMgr.GetText(45000), () =>
            {
                CClientSendMessage.SendBuyBoatHp();
            }, true);
        }
    }

    /// <summary>
    /// 自动
    /// </summary>
    void AutoRide()
    {
        // One automatic roll at double speed. With no life it tries to buy life instead, and the
        // loop resumes when SetHp next calls ResetHp.
        if (hp > 0)
        {
            m_boult.Stop();
            BuildSpriteList();
            speed = 0.5f;
            mBoultCollider.enabled = false;
            m_centerBoat.collider.enabled = false;
            CClientSendMessage.SendPlayBoult();
        }
        else
        {
            AutoBuyHp();
        }
    }

    /// <summary>
    /// 购买血量
    /// </summary>
    void OnBuyHp()
    {
        // Ignored once hp has reached the five-heart cap or while input is locked.
        if (hp >= 5||isStop == true)
        {
            return;
        }
        ClientOperator.CheckRedDiamond(Client.StoreHouseMgr.GetDiamondNumber(),CDataMgr.GetText(45000), () =>
        {
            CClientSendMessage.SendBuyBoatHp();
        }, true);
    }

    /// <summary>
    /// 自动购买血量
    /// </summary>
    void AutoBuyHp()
    {
        // Buys without asking whenever the red diamond balance covers the price. Otherwise it
        // turns auto-buy off, ends a running auto batch and shows a message box whose confirm
        // action does nothing.
        if (Client.RedDiamond >= Client.StoreHouseMgr.GetDiamondNumber())
        {
            isAutoBuyHp = true;
            CClientSendMessage.SendBuyBoatHp();
        }
        else
        {
            isAutoBuyHp = false;
            if (isAutoRide == true)
            {
                CClientSendMessage.SendAutherEndBatch();
            }
            MessageBox messageBox = new MessageBox();
            messageBox.Show(CDataMgr.GetText(EClientText.E_CT_3093), gameObject,
               () =>
               {
               }, null);
        }
    }

    /// <summary>
    /// 重置血量图片
    /// </summary>
    void ResetHp(int count)
    {
        // isDescend is true only when the new count is lower. For example, hp 3 with count 2 gives
        // 1 > 0, which triggers an auto-buy below. ResetHp(hp) with the same value gives 0, so it
        // never buys.
        bool isDescend = hp - count > 0;
        hp = count;
        // The manager gets the uncapped count. Only the local hp is capped at 5.
        Client.StoreHouseMgr.RefreshLife(count);
        if (hp > 5)
        {
            hp = 5;
        }
        // Always walks five icons, so m_HpSprite needs at least five entries. With hp 2, only
        // indexes 0 and 1 are shown.
        for (int i = 0; i < 5; i++)
        {
            GameObject iconGo = m_HpSprite[i];
            if (i < hp)
            {
                iconGo.active = true;
            }
            else
            {
                iconGo.active = false;
            }
        }
        if (isAutoBuyHp == true && isDescend == true)
        {
            AutoBuyHp();
        }
        // This drives the auto loop. Every call made during an active, unfinished batch, whether
        // from SetHp or from GreenTipsAward, starts the next roll.
        if (isAutoRide == true && isAutoEnd == false)
        {
            AutoRide();
        }
    }

    /// <summary>
    /// 移动船
    /// </summary>
    /// <param name="roomPos">船到达的位置</param>
    /// <param name="boultNum">骰子点数</param>
    /// <param name="awardValue">奖励物品</param>
    /// <param name="hpCount">血量</param>
    /// <param name="buff">标识</param>
    /// <param name="buffAward">buff奖励</param>
    /// <param name="endBatch">0未结束,1结束</param>
    void MoveBoat(int roomPos, int boultNum, int awardValue, int hpCount, int buff, int buffAward, int endBatch)
    {
        // The batch is marked finished when the event reports endBatch 1 or when the count reaches
        // the cap. With maxRideCount 10, the tenth call sets isAutoEnd and also stops auto-buy.
        rideCount++;
        if (isAutoEnd == false)
        {
            if (endBatch == 1 || rideCount >= maxRideCount)
            {
                isAutoEnd = true;
                isAutoBuyHp = false;
            }
        }
        // Shows the boat again and clears the previous room's highlight before it moves.
        SetVisiableBoat(true);
        InitRoom(false);
        destPos = roomPos;
        // Auto mode builds a short green tip, while a manual roll builds the text for the reward
        // dialog.
        if (isAutoRide == true)
        {
            this.buildAwardTips(awardValue, buffAward);
        }
        else
        {
            this.buildAwardText(awardValue, hpCount, buffAward);
        }
        if (hpCount != 0)
        {
            // Life is taken off locally now. The hearts only update when ResetHp(hp) runs after
            // the boat arrives.
            hp -= hpCount;
        }
        isBuffStatus = buff == 1;
        NGUITools.PlaySound(Resources.Load("Music/scene/Dice") as AudioClip, Helper.GetMusicEffectVal());
        // The second argument comes from the dice value: a roll of 3 passes 3 * 2 - 1 = 5. The
        // first step starts when the animation calls back.
        m_boult.PlayOneMoment(1 * speed, boultNum * 2 - 1, () =>
        {
            MoveBoatStep();
        });
    }
    /// <summary>
    /// 移动船的一小步
    /// </summary>
    void MoveBoatStep()
    {
        // The facing is chosen from boatPos before it is incremented, so it reflects the room
        // being left.
        this.ReverseBoat();
        boatPos++;
        // Moving past the last room wraps to room 1 and plays room 1's effect.
        if (boatPos > m_RoomSprite.Length)
        {
            boatPos = 1;
            m_RoomSprite[0].PlayEffect();
        }
        // Otherwise it plays the effect of the room just left. Going from 4 to 5 plays
        // m_RoomSprite[3], which is room 4.
        if ((boatPos - 2) >= 0)
        {
            m_RoomSprite[boatPos - 2].PlayEffect();
        }
        Vector3 localpos = m_RoomSprite[boatPos - 1].transform.localPosition;
        TweenPosition posTween = TweenPosition.Begin(m_boat, 1 * speed, localpos);
        posTween.method = UITweener.Method.Linear;
        posTween.style = UITweener.Style.Once;
        // NGUI calls the method named in callWhenFinished on this object by its string name.
        // Renaming MoveBoatStep, GreenTipsAward or ObtainAward would silently break the chain.
        posTween.eventReceiver = gameObject;
        // The boat stops only when boatPos exactly equals destPos. Each intermediate room
        // schedules another MoveBoatStep, so a destination outside 1..m_RoomSprite.Length never
        // ends the loop.
        if (boatPos == destPos)
        {
            if (isAutoRide == true)
            {
                posTween.callWhenFinished = "GreenTipsAward";
            }
            else
            {
                posTween.callWhenFinished = "ObtainAward";
            }
        }
        else
        {
            posTween.callWhenFinished = "MoveBoatStep";
        }
    }

    /// <summary>
    /// Fills giftContent and hpContent for the manual reward dialog from treasure row destPos.
    /// Add_a is a format template.
    /// </summary>
    void buildAwardText(int awardValue, int hpCount, int buffAward)
    {
        WDBSheetLine line = Client.StoreHouseMgr.GetTreasureLine(destPos);
        if (line != null)
        {
            // A zero award uses the template as it is. With a buff, the product string is
            // inserted: an award of 10 with buff 3 gives "10X3=30" in place of {0}.
            if (awardValue == 0)
            {
                giftContent = line.GetData<string>(WDB_TreasureField.Add_a);
            }
            else if (buffAward > 0)
            {
                string product = string.Format("{0}X{1}={2}", awardValue, buffAward, awardValue * buffAward);
                giftContent = string.Format(line.GetData<string>(WDB_TreasureField.Add_a), product);
            }
            else
            {
                giftContent = string.Format(line.GetData<string>(WDB_TreasureField.Add_a), awardValue);
            }
            // A positive life cost selects Add_b in normal colour, and zero cost selects Add_c in
            // green. A negative value leaves hpContent and isGreenColor unchanged.
            if (hpCount > 0)
            {
                isGreenColor = false;
                hpContent = line.GetData<string>(WDB_TreasureField.Add_b);
            }
            if (hpCount == 0)
            {
                isGreenColor = true;
                hpContent = line.GetData<string>(WDB_TreasureField.Add_c);
            }
        }  
    }

    /// <summary>
    /// Builds the one-line green tip for auto mode from the row's Typename1.
    /// </summary>
    void buildAwardTips(int awardValue, int buffAward)
    {
        WDBSheetLine line = Client.StoreHouseMgr.GetTreasureLine(destPos);
        if (line != null)
        {
            string log="{0} X {1}";
            // With a buff the amount is multiplied and the buff text is appended. Award 10 with
            // buff 3 gives "name X 30" followed by that text.
            if (buffAward > 0)
            {
                awardValue = awardValue * buffAward;
                string txt = CDataMgr.GetText(EClientText.E_CT_3095);
                log += txt;
            }
            if (awardValue > 0)
            {
                giftContent = string.Format(log, line.GetData<string>(WDB_TreasureField.Typename1), awardValue);
            }
            else
            {
                giftContent = string.Format("{0} X 1", line.GetData<string>(WDB_TreasureField.Typename1));
            }
        }
    }

    /// <summary>
    /// Starts a half-second ping-pong tween from the object's current local position toward a point
    /// 10 units higher, then moves the object to a fixed position.
    /// </summary>
    void BoatWaveEffect(GameObject sp)
    {
        Vector3 pos = sp.transform.localPosition;
        pos.y += 10;
        TweenPosition posTween = TweenPosition.Begin(sp, 0.5f, pos);
        posTween.method = UITweener.Method.Linear;
        posTween.style = UITweener.Style.PingPongLoop;
        sp.transform.localPosition = new Vector3(-135f, 30f,0);
    }

    /// <summary>
    /// 反转船
    /// </summary>
    void ReverseBoat()
    {
        // An inactive boat is left unchanged, so its facing is only corrected on the next call
        // made while it is visible.
        if (m_boat.activeSelf == false)
        {
            return;
        }
        UISpriteAnimation anime = m_boat.GetComponentInChildren<UISpriteAnimation>();
        // Inside the reversPos range the sprite's x scale is forced negative, and outside it is
        // forced positive. Flipping only when the sign is wrong keeps repeated calls from toggling
        // it back.
        if (boatPos >= reversPos[0] && boatPos <= reversPos[1])
        {
            if (anime != null)
            {
                if (anime.Scale.x > 0)
                {
                    anime.Scale.x *= -1;
                }
            }
        }
        else
        {
            if (anime != null)
            {
                if (anime.Scale.x < 0)
                {
                    anime.Scale.x *= -1;
                }
            }
        }
    }

    /// <summary>
    /// 船显示或隐藏
    /// </summary>
    /// <param name="visiable"></param>
    void SetVisiableBoat(bool visiable)
    {
        // Showing the boat hides the marker circle. Hiding the boat moves the circle onto room
        // boatPos, so boatPos must be at least 1 then.
        m_boat.SetActive(visiable);
        if (visiable)
        {
            m_circle.gameObject.SetActive(false);
        }
        else
        {
            Vector3 pos = m_RoomSprite[boatPos - 1].transform.localPosition;
            m_circle.transform.localPosition = pos;
            m_circle.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// 显示船仓礼物
    /// </summary>
    void ObtainAward()
    {
        // The boat is swapped for the highlighted room, and the dialog opens one second later.
        InitRoom(true);
        StartCoroutine(ShowStoreHouseBox());
    }

    IEnumerator ShowStoreHouseBox()
    {
        yield return new WaitForSeconds(1);
        StoreHouseBox sb = new StoreHouseBox();
        string buffContent = string.Empty;

        // Rolling is unlocked when the dialog opens, but the auto button and mode button wait
        // until it is closed.
        m_centerBoat.collider.enabled = true;
        mBoultCollider.enabled = true;
        sb.Show(giftContent, hpContent, isGreenColor, this.gameObject, () =>
        {
            // Closing the dialog redraws the hearts with the hp lowered in MoveBoat and clears the
            // text, so the next roll starts from empty strings.
            ResetHp(hp);
            giftContent = string.Empty;
            hpContent = string.Empty;
            StoreHouseBox buffsb = new StoreHouseBox();
            // A newly gained buff gets a second dialog with Add_d, and the controls return only
            // when it closes. If the buff icon is already on, the controls come back at once.
            // Without a buff the icon is hidden.
            if (isBuffStatus == true)
            {
                if (m_Buff.activeSelf == false)
                {
                    WDBSheetLine line = Client.StoreHouseMgr.GetTreasureLine(destPos);
                    if (line != null)
                    {
                        buffContent = line.GetData<string>(WDB_TreasureField.Add_d);
                        buffsb.Show(buffContent, string.Empty, false, this.gameObject, () =>
                        {
                            m_Buff.SetActive(true);
                            Client.DoAutoBtnOpen(true);
                            m_ChangeBtn.enable = true;

                        });
                    }
                }
                else
                {
                    Client.DoAutoBtnOpen(true);
                    m_ChangeBtn.enable = true;
                }
            }
            else
            {
                m_Buff.SetActive(false);
                Client.DoAutoBtnOpen(true);
                m_ChangeBtn.enable = true;
            }
        });
    }

    /// <summary>
    /// 显示绿色奖励
    /// </summary>
    void GreenTipsAward()
    {
        // Auto-mode arrival: highlights the room, redraws the hearts and shows the green tip.
        // Through ResetHp it also starts the next roll while the batch is still running.
        InitRoom(true);
        ResetHp(hp);
        if (isBuffStatus == true)
        {
            if (m_Buff.activeSelf == false)
            {
                m_Buff.SetActive(true);
            }
        }
        else
        {
            m_Buff.SetActive(false);
        }
        TextTip.Add("Prefab/UI/TextTipForStorehouse", this.gameObject, giftContent, Color.green, Vector3.zero, 24);
        giftContent = string.Empty;
        // Reached only once the last ride of a batch has arrived, so the batch-end request follows
        // the final animation.
        if (isAutoRide == true && isAutoEnd == true)
        {
            CClientSendMessage.SendAutherEndBatch();
        }
    }

    /// <summary>
    /// 查看日志
    /// </summary>
    void OnViewLog()
    {
        // Asks for the log data and opens the panel. The contents come from the response.
        CClientSendMessage.SendGetAutherAwardLog();
        m_LogUI.SetActive(true);
    }

    void OnViewSumLog()
    {
        CClientSendMessage.SendGetAutherSumAwardLog();
        m_LogUI.SetActive(true);
    }

    /// <summary>
    /// 自动购买血量
    /// </summary>
    void OnAutoBuyHp()
    {
        // Toggles auto-buy. Switching it on with no life left buys at once instead of waiting for
        // the next loss.
        if (isAutoBuyHp == true)
        {
            isAutoBuyHp = false;
        }
        else
        {
            if (hp > 0)
            {
                isAutoBuyHp = true;
            }
            else
            {
                AutoBuyHp();
            }
        }
    }

    /// <summary>
    /// 开始自动投骰子
    /// </summary>
    void OnStartAutoRide()
    {
        if(isStop == true)
        {
            return;
        }
        // An enabled dice collider means no roll is in flight. Auto mode cannot start in the
        // middle of a manual roll.
        if (mBoultCollider.enabled == true)
        {
            m_ChangeBtn.enable = false;
            CClientSendMessage.SendAutherStartBatch();
            isAutoRide = true;
            isAutoBuyHp = true;
            isAutoEnd = false;
            rideCount = 0;
            // With no cap, this batch ends only on endBatch from the server, OnEndAutoRide or a
            // failed auto-buy.
            maxRideCount = int.MaxValue;
            AutoRide();
        }
    }

    /// <summary>
    /// 强制结束自动投骰子
    /// </summary>
    void OnEndAutoRide()
    {
        if(isStop == true)
        {
            return;
        }
        // Only sets the flag. The roll in progress completes, and GreenTipsAward then sends the
        // batch-end request.
        isAutoEnd = true;
    }
    
    /// <summary>
    /// 自动投十次骰子
    /// </summary>
    void OnAutoRideTen()
    {
        if(isStop == true)
        {
            return;
        }
        if (mBoultCollider.enabled == true)
        {
            rideCount = 0;
            m_ChangeBtn.enable = false;
            // The cap comes from player configuration. MoveBoat counts rides against it.
            maxRideCount = CPlayerConfig.StoreHouseAutoRideNum;
            CClientSendMessage.SendAutherStartBatch();
            isAutoRide = true;
            isAutoBuyHp = true;
            isAutoEnd = false;
            AutoRide();    
        }
    }

    /// <summary>
    /// The award list is not read. Leaving auto mode restores the manual sprite list, normal speed
    /// and all locked controls.
    /// </summary>
    void ShowAutoRideAward(List<S2CAuthurMapAward> awards)
    {
        isAutoRide = false;
        isAutoEnd = false;
        isAutoBuyHp = false;
        m_boult.Stop();
        BuildSpriteList_jump();
        speed = 1;
        mBoultCollider.enabled = true;
        m_centerBoat.collider.enabled = true;
        Client.DoAutoBtnOpen(true);
        m_ChangeBtn.enable = true;
    }

    /// <summary>
    /// 切换商城模式
    /// </summary>
    void OnChangeStatusClick()
    {
        InitData();
        // Switches the manager's mode first, so the isEasy check and GetBoatStat below read the
        // new mode.
        Client.StoreHouseMgr.ChangeState();
        UILabel btnLabel = m_ChangeBtn.GetComponentInChildren<UILabel>();
        UISprite centerBoatSprite = m_centerBoat.GetComponent<UISprite>();
        // Each mode swaps the centre boat sprite, its size, its wave origin and which flying boat
        // is shown.
        if (Client.StoreHouseMgr.isEasy)
        {
            btnLabel.text = CDataMgr.GetText(EClientText.E_CT_3175);
            ChangeSpriteName(centerBoatSprite, "centerBoat_common", 117f, 133f);
            centerBoatSprite.GetComponent<WaveEffect>().Wave(new Vector3(-161f, -78f, 0f));
            m_commonflyBoat.SetActive(true);
            m_supperFlyBoat.SetActive(false);
       }
        else
        {
            btnLabel.text = CDataMgr.GetText(EClientText.E_CT_3176);
            ChangeSpriteName(centerBoatSprite, "centerBoat_supper", 94f,135f);
            centerBoatSprite.GetComponent<WaveEffect>().Wave(new Vector3(-155f, -37f, 0f));
            m_supperFlyBoat.SetActive(true);
            m_commonflyBoat.SetActive(false);
        }
        // The boat is redrawn from the new mode's cached state. SendStoreHouseRecovery then asks
        // for fresh values, and input stays locked by InitData until they arrive.
        BoatStat bs = Client.StoreHouseMgr.GetBoatStat();
        RefreshUI(bs.isBuff, bs.hp, bs.room);
        m_boat.SetActive(true);
        m_LogUI.SetActive(false);
        m_circle.gameObject.SetActive(false);
        InitRoom(false);
        CClientSendMessage.SendStoreHouseRecovery();
    }

    /// <summary>
    /// Overwrites only the x and y of localScale with the given values, keeping z. These are
    /// absolute values, not factors.
    /// </summary>
    void ChangeSpriteName(UISprite sprite, string name, float x, float y)
    {
        sprite.spriteName = name;
        Vector3 localSclae = sprite.transform.localScale;
        localSclae.x = x;
        localSclae.y = y;
        sprite.transform.localScale = localSclae;
    }

    /// <summary>
    /// 关闭说明页面
    /// </summary>
    void OnCloseRuleBtn()
    {
        // Hides only the rules. The log panel stays as it was.
        m_RuleTips.SetActive(false);
    }
}
