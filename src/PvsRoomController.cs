/*
 * Builds and runs the PvS waiting-room panel from PvStrideManager's state. OnEnable subscribes to
 * Client's room events and calls InitRoomUI, which clears old seats, picks the score-match or
 * ranking label set, and adds seat prefabs. OnDisable unsubscribes and resets the visible time
 * label. Once bShowTime is set, Update drives one of two timers. The score match counts elapsed
 * time up as mm:ss and re-rolls other seats' portraits every 0.2 s. The ranking match counts the
 * shared pvsRankTimeCount down as hh:mm:ss.
 */
using UnityEngine;
using System.Collections.Generic;

public class PvSRoomController : MonoBehaviour {

    //头衔旁边的文字
    public UILabel Lbl_RoomTitle;

    //晋级赛的几个字体
    public UILabel Lbl_RankBlance;
    public UILabel Lbl_RankRule;
    public UILabel Lbl_RankTime;
    public UILabel Lbl_RankTimeTitle;    

    //积分赛的几个字体
    public UILabel Lbl_IntegralTime;
    public UILabel Lbl_IntegralTimeNum;
    public UILabel Lbl_IntegralTimeTitle;

    public UILabel Lbl_Tishi;
    
    /// <summary>
    /// Gates the timers in Update; InitRoomUI sets it only after its data checks pass, and an
    /// expired countdown clears it.
    /// </summary>
    private bool bShowTime= false;
    
    /// <summary>
    /// Seat controllers in creation order; ClearPlayers destroys their objects, and the enter and
    /// leave handlers act on the first one not marked bSelf.
    /// </summary>
    private List<PvsRoomSeatController> mRoomPlayers = new List<PvsRoomSeatController>();

    /// <summary>
    /// Score-match elapsed time: [0] holds minutes and [1] holds seconds.
    /// </summary>
    private int[] mTimeNum = new int[2];
    /// <summary>
    /// Frame time gathered toward the next one-second tick of either timer.
    /// </summary>
    private float mDelta = 0f;
    /// <summary>
    /// realtimeSinceStartup at the last portrait refresh.
    /// </summary>
    private float mUpTime = 0f;

    void OnDestroy()
    {
        // ClearPlayers walks mRoomPlayers, so it has to run before the list is set to null.
        ClearPlayers();
        if (mRoomPlayers != null)
        {
            mRoomPlayers.Clear();
            mRoomPlayers = null;
        }
        if (mTimeNum != null)
        {
            mTimeNum = null;
        }
    }
	/// <summary>
	/// Subscribes before building the UI; bShowTime stays false until InitRoomUI finishes.
	/// </summary>
	void OnEnable () 
    {
        Singleton<Client>.Instance.PlayerEnterPvsRoom += OnPlayerEnterPvsRoom;
        Singleton<Client>.Instance.PlayerLeavePvsRoom += OnPlayerLeavePvsRoom;
        Singleton<Client>.Instance.PvsRankOrderChange += OnPvsRankOrderChange;

        bShowTime = false;
	    InitRoomUI();
	}

    void OnDisable()
    {
        Singleton<Client>.Instance.PlayerEnterPvsRoom -= OnPlayerEnterPvsRoom;
        Singleton<Client>.Instance.PlayerLeavePvsRoom -= OnPlayerLeavePvsRoom;
        Singleton<Client>.Instance.PvsRankOrderChange -= OnPvsRankOrderChange;

        bShowTime = false;
        ClearPlayers();

        //积分赛的时间数字
        if (Lbl_IntegralTimeNum != null && Lbl_IntegralTimeNum.gameObject.active)
        {
            Lbl_IntegralTimeNum.text = "00:00";
        }

        //晋级赛的时间数字
        if (Lbl_RankTime != null && Lbl_RankTime.gameObject.active)
        {
            Lbl_RankTime.text = "00:00:00";
        }       
    }

    //如果是晋级赛，自己已经在房间里了，会有玩家进入，刷新玩家信息
    void OnPlayerEnterPvsRoom()
    {
        if (mRoomPlayers != null)
        {
            for (int i = 0; i < mRoomPlayers.Count; ++i )
            {
                if (!mRoomPlayers[i].bSelf)
                {
                    if (Client.PvStrideMgr.PvsRankRoomPlayers.left != null && Client.PvStrideMgr.PvsRankRoomPlayers.left.role_id != Client.ClientRole.role_id)
                    {
                        string tmpServer = Client.PvStrideMgr.PvsRankRoomPlayers.left.server_name;
                        string tmpName = Client.PvStrideMgr.PvsRankRoomPlayers.left.name;
                        string tmpLevel = Client.PvStrideMgr.PvsRankRoomPlayers.left.level.ToString();

                        SetSeatData(mRoomPlayers[i], false, tmpServer, tmpName, tmpLevel, Client.PvStrideMgr.PvsRankRoomPlayers.left.occupation);
                    }

                    if (Client.PvStrideMgr.PvsRankRoomPlayers.right != null && Client.PvStrideMgr.PvsRankRoomPlayers.right.role_id != Client.ClientRole.role_id)
                    {
                        string tmpServer = Client.PvStrideMgr.PvsRankRoomPlayers.right.server_name;
                        string tmpName = Client.PvStrideMgr.PvsRankRoomPlayers.right.name;
                        string tmpLevel = Client.PvStrideMgr.PvsRankRoomPlayers.right.level.ToString();

                        SetSeatData(mRoomPlayers[i], false, tmpServer, tmpName, tmpLevel, Client.PvStrideMgr.PvsRankRoomPlayers.right.occupation);
                    }

                    // Only one seat is updated per event.
                    break;//其实不太可能，保险走这里
                }
            }
        }
    }

    /// <summary>
    /// Shows the seat and writes ranking-style info; bSelf goes into SetPic's second argument,
    /// where AddSeat passes the left/right side instead.
    /// </summary>
    void SetSeatData(PvsRoomSeatController player, bool bSelf, string area, string name, string level, int occu)
    {
        player.DisPlayInfo(true);
        player.bSelf = bSelf;
        player.SetPvsRankData(area, name, level);
        player.SetPic(occu,bSelf);
    }

    /// <summary>
    /// Hides the first non-self seat; its object stays in the list and can be filled again by the
    /// enter handler.
    /// </summary>
    void OnPlayerLeavePvsRoom()
    {
        if (mRoomPlayers != null)
        {
            for (int i = 0; i < mRoomPlayers.Count; ++i)
            {
                if (!mRoomPlayers[i].bSelf)
                {
                    mRoomPlayers[i].DisPlayInfo(false);

                    break;
                }
            }
        }
    }

    void ClearPlayers()
    {
        // Null entries are skipped here but still removed by Clear below.
        for (int i = 0; i < mRoomPlayers.Count; ++i)
        {
            if (mRoomPlayers[i] != null)
            {
                GameObject.Destroy(mRoomPlayers[i].gameObject);
            }
        }
        mRoomPlayers.Clear();
    }

    void InitRoomUI()
    {
        ClearPlayers();

        if (Client.PvStrideMgr.CurPvsState == PVS_State.Pvs_IntegralBattle)//积分赛
        {
            // On missing score data the method returns before any seat is added and before
            // bShowTime is set, so the room stays empty and no timer runs.
            if (Client.PvStrideMgr.Pvs_IntegralBattleData == null || Client.PvStrideMgr.Pvs_IntegralBattleData.score_rank == null
                || Client.PvStrideMgr.Pvs_IntegralBattleData.worldwar_attr == null)
            {
                Debug.Log("data error!!!");
                return;
            }

            DisPlayLbl(true);

            //计时器归零
            mTimeNum[0] = 0;
            mTimeNum[1] = 0;
            Lbl_IntegralTimeNum.text = "00:00";

            //增加选择头像
            if (Client.PvStrideMgr.CurPvsType == PvS_Type.PvS_PvsOne)
            {
                AddSeat(new Vector3(-224f, 4f, -1f), true, true);
                AddSeat(new Vector3(224f, 4f, -1f), false, false);
            }
            else if (Client.PvStrideMgr.CurPvsType == PvS_Type.PvS_PvsTwo)
            {
                AddSeat(new Vector3(-320f, 50f, -1f), true, true);
                AddSeat(new Vector3(-150f, -50f, -1f), true, false);
                AddSeat(new Vector3(150f, -50f, -1f), false, false);
                AddSeat(new Vector3(320f, 50f, -1f), false, false);
            }
        }
        else//晋级赛
        {
            if (Client.PvStrideMgr.Pvs_RankBattleData == null || Client.PvStrideMgr.PvsRankRoomPlayers == null)
            {
                Debug.Log("data error!!!");
                return;
            }
            DisPlayLbl(false);

            // Ranking seats are added with bSelf false; AddSeat instead marks a seat as self by
            // comparing the role_id on that side.
            AddSeat(new Vector3(-224f, -4f, -1f), true, false);
            AddSeat(new Vector3(224f, -4f, -1f), false, false);

            //set up time
            SetTimeLbl();
        }

        bShowTime = true;
    }

    void SetTimeLbl()
    {
        // A negative count is clamped to 0 in the shared manager, so the label never shows a
        // negative time.
        if(Client.PvStrideMgr.pvsRankTimeCount < 0)
        {
            Client.PvStrideMgr.pvsRankTimeCount = 0;
        }
        int tmpCountDown = Client.PvStrideMgr.pvsRankTimeCount;
       
        // 3725 seconds gives h=1, m=62%60=2, s=5, shown as "01:02:05".
        int h = tmpCountDown / 3600;
        int m = (tmpCountDown / 60) % 60;
        int s = tmpCountDown % 60;

        string tmpStr = string.Format("{0:d2}:{1:d2}:{2:d2}", h, m, s);
	    
        Lbl_RankTime.text = tmpStr;
    }

    /// <summary>
    /// Pauses the timer while the label is refreshed from the newly stored countdown, then restarts
    /// it; mDelta is kept, so the next tick can come in under a second.
    /// </summary>
    void OnPvsRankOrderChange()
    {
        bShowTime = false;

        SetTimeLbl();
        
        bShowTime = true;        
    }

    /// <summary>
    /// Switches which label set is visible. The ranking branch reads win counts from
    /// PvsRankRoomPlayers, which InitRoomUI checks for null first.
    /// </summary>
    void DisPlayLbl(bool bIntegral)
    {
        //积分赛
        Lbl_IntegralTime.gameObject.SetActive(bIntegral);
        Lbl_IntegralTimeNum.gameObject.SetActive(bIntegral);
        Lbl_IntegralTimeTitle.gameObject.SetActive(bIntegral);

        //晋级赛
        Lbl_RankBlance.gameObject.SetActive(!bIntegral);
        Lbl_RankRule.gameObject.SetActive(!bIntegral);
        Lbl_RankTime.gameObject.SetActive(!bIntegral);
        Lbl_RankTimeTitle.gameObject.SetActive(!bIntegral);

        Lbl_Tishi.gameObject.SetActive(!bIntegral);

        //标题修改
        if (bIntegral)
        {
            Lbl_RoomTitle.text = CDataMgr.GetText(EClientText.E_CT_7201);
        }
        else
        {
            Lbl_RankRule.text = CDataMgr.GetText(EClientText.E_CT_7228);
            Lbl_RoomTitle.text = CDataMgr.GetText(EClientText.E_CT_7215);

            int tmpLeft = 0;
            int tmpRight = 0;
            tmpLeft = Client.PvStrideMgr.PvsRankRoomPlayers.left_win_num;
            tmpRight = Client.PvStrideMgr.PvsRankRoomPlayers.right_win_num;

            // Left win count 2 and right win count 1 show as "2 : 1".
            Lbl_RankBlance.text = string.Format("{0:d} : {1:d}", tmpLeft, tmpRight);
        }
    }

    /// <summary>
    /// Instantiates a seat under this transform at vPos and fills it by mode. In the score match,
    /// the self seat gets the local player's data, and other seats get "???" text and a random
    /// portrait. In the ranking match, a seat is filled from the left or right player and marked
    /// self when that role_id matches; it is hidden when that side is empty.
    /// </summary>
    void AddSeat(Vector3 vPos, bool bLeft, bool bSelf)
    {
        GameObject playerPrefab = (GameObject)Resources.Load("Prefab/UI/Pvstride/PvsRoomSeat", typeof(GameObject));
        if(playerPrefab != null)
        {
            Transform trans = playerPrefab.transform;
            GameObject playerGo = (GameObject)Instantiate(playerPrefab, trans.position, trans.rotation);
            if(playerGo != null)
            {
                // The seat is parented first; the scale and local position are then set relative
                // to the room panel.
                playerGo.transform.parent = transform;
                playerGo.transform.localScale = new Vector3(1f, 1f, 1f);
                playerGo.transform.localPosition = vPos;
                PvsRoomSeatController controller = playerGo.GetComponent<PvsRoomSeatController>();
                if(controller != null)
                {
                    if (bSelf)
                    {
                        if (Client.PvStrideMgr.CurPvsState == PVS_State.Pvs_IntegralBattle)
                        {
                            string tmpServer = Client.PvStrideMgr.Pvs_IntegralBattleData.worldwar_attr.playerAttr.server_name;
                            string tmpName = Client.PvStrideMgr.Pvs_IntegralBattleData.worldwar_attr.playerAttr.name;
                            // In the score match the third field carries the win streak, not a
                            // level.
                            string tmpLevel = Client.PvStrideMgr.Pvs_IntegralBattleData.worldwar_attr.score_game_winner_streak.ToString();
                            string tmpScore = Client.PvStrideMgr.Pvs_IntegralBattleData.worldwar_attr.score.ToString();

                            controller.bSelf = bSelf;
                            controller.SetData(tmpServer, tmpName, tmpLevel, tmpScore);
                            controller.SetPic(Client.PvStrideMgr.Pvs_IntegralBattleData.worldwar_attr.playerAttr.occupation, bLeft);
                        }
                        else//快速赛
                        {
                        }
                    }
                    else
                    {
                        //积分赛
                        if (Client.PvStrideMgr.CurPvsState == PVS_State.Pvs_IntegralBattle)
                        {
                            //fake data here
                            controller.bSelf = bSelf;
                            controller.SetData("???", "???", "???", "???");
                            // Random.Range with ints excludes the upper bound, so the portrait
                            // index is 0 to 3.
                            controller.SetPic(UnityEngine.Random.Range(0, 4), bLeft);
                            
                        }
                        else//晋级赛
                        {
                            if (bLeft)
                            {
                                //显示信息
                                if (Client.PvStrideMgr.PvsRankRoomPlayers.left != null)
                                {
                                    controller.DisPlayInfo(true);

                                    string tmpServer = Client.PvStrideMgr.PvsRankRoomPlayers.left.server_name;
                                    string tmpName = Client.PvStrideMgr.PvsRankRoomPlayers.left.name;
                                    string tmpLevel = Client.PvStrideMgr.PvsRankRoomPlayers.left.level.ToString();

                                    controller.bSelf = false;
                                    if (Client.PvStrideMgr.PvsRankRoomPlayers.left.role_id == Client.ClientRole.role_id)
                                    {
                                        controller.bSelf = true;
                                    }

                                    controller.SetPvsRankData(tmpServer, tmpName, tmpLevel);
                                    controller.SetPic(Client.PvStrideMgr.PvsRankRoomPlayers.left.occupation, bLeft);
                                }
                                else
                                {
                                    //不显示信息
                                    controller.DisPlayInfo(false);
                                }
                            }
                            else
                            {
                                //显示信息
                                if (Client.PvStrideMgr.PvsRankRoomPlayers.right != null)
                                {
                                    controller.DisPlayInfo(true);

                                    string tmpServer = Client.PvStrideMgr.PvsRankRoomPlayers.right.server_name;
                                    string tmpName = Client.PvStrideMgr.PvsRankRoomPlayers.right.name;
                                    string tmpLevel = Client.PvStrideMgr.PvsRankRoomPlayers.right.level.ToString();

                                    controller.bSelf = false;
                                    if (Client.PvStrideMgr.PvsRankRoomPlayers.right.role_id == Client.ClientRole.role_id)
                                    {
                                        controller.bSelf = true;
                                    }

                                    controller.SetPvsRankData(tmpServer, tmpName, tmpLevel);
                                    controller.SetPic(Client.PvStrideMgr.PvsRankRoomPlayers.right.occupation, bLeft);
                                }
                                else
                                {
                                    //不显示信息
                                    controller.DisPlayInfo(false);
                                }
                            }
                        }
                    }
                }
                mRoomPlayers.Add(controller);
            }
        }
    }

	// Update is called once per frame
	void Update () 
    {        
        if (bShowTime)
        {
            if (Client.PvStrideMgr.CurPvsState == PVS_State.Pvs_IntegralBattle)
            {
                // smoothDeltaTime feeds mDelta, so ticks follow smoothed frame time rather than
                // wall-clock time.
                mDelta += Time.smoothDeltaTime;
                UpdateIntegralTimeLable();

                //刷新dummy player
                if (Time.realtimeSinceStartup - mUpTime > .2f)
                {
                    UpdatePlayer();
                    mUpTime = Time.realtimeSinceStartup;
                }
            }
            else
            {    
                mDelta += Time.smoothDeltaTime;
                UpdateRankTimeLable();
            }
        }
	}

    /// <summary>
    /// Adds at most one second per frame, and resets mDelta to 0, so fractions left over past one
    /// second are dropped. At 98:59 the next tick makes 99:00, which resets both parts, so the
    /// label wraps to 00:00.
    /// </summary>
    void UpdateIntegralTimeLable()
    {
        if (mDelta >= 1.0f)
        {
            mTimeNum[1]++;
            mDelta = 0f;
        }
        if (mTimeNum[1] >= 60)
        {
            mTimeNum[0]++;
            mTimeNum[1] = 0;
        }
        if (mTimeNum[0] >= 99)
        {
            for (int i = 0; i < 2; ++i)
            {
                mTimeNum[i] = 0;
            }
        }
        Lbl_IntegralTimeNum.text = PvStrideManager.GetTimeStr(mTimeNum[0]) + ":" + PvStrideManager.GetTimeStr(mTimeNum[1]);
    }

    /// <summary>
    /// Only seats not marked bSelf get a new random portrait; their bSelf value, false, is passed
    /// as the side flag.
    /// </summary>
    void UpdatePlayer()
    {
        if (mRoomPlayers.Count > 0)
        {
            for (int i = 0; i < mRoomPlayers.Count; ++i)
            {
                if (!mRoomPlayers[i].bSelf)
                {
                    mRoomPlayers[i].SetPic(UnityEngine.Random.Range(0, 4), mRoomPlayers[i].bSelf);
                }
            }
        }
    }

    /// <summary>
    /// Shows the current count, then decrements it. A value of 0 is shown once as 00:00:00; the
    /// next tick sees -1 and stops the timer.
    /// </summary>
    void UpdateRankTimeLable()
    {
        if (mDelta >= 1.0f)
        {
            if(Client.PvStrideMgr.pvsRankTimeCount < 0)
            {
                bShowTime = false;
                return;
            }
            int tmpCountDown = Client.PvStrideMgr.pvsRankTimeCount;
            
            //format
            int h = tmpCountDown / 3600;
            int m = (tmpCountDown / 60) % 60;
            int s = tmpCountDown % 60;

            string tmpStr = string.Format("{0:d2}:{1:d2}:{2:d2}", h, m, s);	        
            Lbl_RankTime.text = tmpStr;
            // The count lives in the shared manager, so the decremented value is still there after
            // this panel is disabled and enabled again.
            Client.PvStrideMgr.pvsRankTimeCount--; 

            mDelta = 0f;
        }
    }
}
