/*
 * Drives the relive panel of one mercenary, identified by MerSessionId. Assigning
 * StartShowAutoReliveCD looks up the mercenary's talents and, for the matching talent, starts a
 * once-per-second countdown in SetReliveTime. When that countdown reaches zero it performs a free
 * relive. OnRelive is the paid path, and it cancels the countdown.
 */
using System.Collections.Generic;

using UnityEngine;

public class UIMercenaryReliveComp : MonoBehaviour
{
	public UILabel CostDiamondCountLabel;
	public UILabel autoReliveLabel;

	private Mercenary mer;
	private int m_CallCdTime;//召唤刷新倒计时
	private bool _showCd = false;

	public long MerSessionId = -1;

	public GameObject reliveBtn;


  
	public void SetCostDiamondCount(int count)
	{
		CostDiamondCountLabel.text = count + " " + CDataMgr.GetText(7044);
    }

    public bool StartShowAutoReliveCD
    {
        get
        {
            return _showCd;
        }
        set
        {
            // Any assignment, true or false, starts the countdown lookup.
            _showCd = value;

            StartReliveCD();
        }
    }

    public bool SetReliveBtnActive
    {
        get {
            return true;
        }
        set
        {
            reliveBtn.SetActive(value);
        }
    }

    void StartReliveCD()
    {

        // This is a reverse lookup from session id to slot. If several slots match, the last one
        // wins, and with no match slot 0 is used.
        int MerSlotId = 0;
        foreach (KeyValuePair<int, long> pair in SceneControl.mSelf.MercenaryBattleMgr.SessionSlotDic)
        {
            if (pair.Value == MerSessionId)
            {
                MerSlotId = pair.Key;
            }
        }

        mer = Client.MercenaryMgr.GetMercenaryBySlotID(MerSlotId);

        if (mer != null)
        {
            int iCount = mer.GeniusSkill.Count;

            for (int i = 0; i < iCount; i++)
            {

                int skillID = mer.GeniusSkill[i].skill_id;


                // Only talent 20100 starts a countdown, with seconds = Param_1_1 - level *
                // Param_1_2, both read from MercenaryTalent row 0. For example, 30 - 5 * 2 gives
                // 20.
                if (skillID == 20100)
                {

                    int primaryKey = 0;
                    int skillLevel = mer.GeniusSkill[i].level;
                    int dbCdTimeMax = CDataMgr.MercenaryTalent.GetDataByNumber<int>(primaryKey, WDB_MercenaryTalent.Param_1_1);
                    int dbCDTimeLevelIncrease = CDataMgr.MercenaryTalent.GetDataByNumber<int>(primaryKey, WDB_MercenaryTalent.Param_1_2);

                    m_CallCdTime = dbCdTimeMax - skillLevel * dbCDTimeLevelIncrease;

					// The first tick comes after 0.02 s, then one follows every second.
					InvokeRepeating("SetReliveTime", 0.02f, 1f);
                }
            }
        }
    }

 

    void SetReliveTime()
    {
        // Each tick shows the remaining value and then decrements it. A start of 20 displays 20
        // down to 1, and the tick after that relives.
        if (m_CallCdTime <= 0)//召唤倒计时小于等于0
        {
			Debug.Log("aa");
			
            CancelInvoke("SetReliveTime");
            autoReliveLabel.text = string.Empty;

            if (Client.MercenaryMgr != null)
            {
                // With two or more battle mercenaries, the first battle session maps to
                // MercenaryList[0] and the second to MercenaryList[1]. Otherwise
                // CurBattleMercenary[0] is used for either session.
                if (Client.MercenaryMgr.GetBattleMercenaryNum() >= 2)
                {
                    if (MerSessionId == SceneControl.mSelf.MercenaryBattleMgr.MyMercenarySessionId
                        && Client.MercenaryMgr.MercenaryList != null
                        && Client.MercenaryMgr.MercenaryList.Count >= 2)
                    {
                        SceneControl.mSelf.MercenaryBattleMgr.HandleFreeReliveMercenary(MerSessionId, Client.MercenaryMgr.MercenaryList[0].SlotID);
                    }
                    else if (MerSessionId == SceneControl.mSelf.MercenaryBattleMgr.MyMercenarySessionId2
                        && Client.MercenaryMgr.MercenaryList != null
                        && Client.MercenaryMgr.MercenaryList.Count >= 2)
                    {
                        SceneControl.mSelf.MercenaryBattleMgr.HandleFreeReliveMercenary(MerSessionId, Client.MercenaryMgr.MercenaryList[1].SlotID);
                    }
                }
                else if (MerSessionId == SceneControl.mSelf.MercenaryBattleMgr.MyMercenarySessionId
                    || MerSessionId == SceneControl.mSelf.MercenaryBattleMgr.MyMercenarySessionId2)
                {
                    SceneControl.mSelf.MercenaryBattleMgr.HandleFreeReliveMercenary(MerSessionId, Client.MercenaryMgr.CurBattleMercenary[0].SlotID);
                }
            }
        }
        else
        {
            autoReliveLabel.text = m_CallCdTime + CDataMgr.GetText(47260);

            m_CallCdTime--;

        }
    }

    void OnRelive()
    {
		// A paid relive is ignored when there is no scene or role model, while the role is dead,
		// or before the battle has begun.
		if( SceneControl.mSelf == null ||
		   SceneControl.mSelf.RoleModelGo == null ||
		   SceneControl.mSelf.RoleModelGo.IsDead ||
		   !SceneControl.mSelf.IsBegin)
		{
            return;
		}

        // Blue and red diamonds are summed and compared against config entry 135. On success, the
        // free countdown is cancelled so it cannot fire after the paid relive. Otherwise tip 5205
        // is shown.
        if (Client.BlueDiamond + Client.RedDiamond >= CDataMgr.GameConfig.GetData<int>(135, WDB_GameConfig.Param))
        {
            CancelInvoke("SetReliveTime");
            autoReliveLabel.text = string.Empty;

            SceneControl.mSelf.MercenaryBattleMgr.HandleReliveMercenary(MerSessionId);
        }
        else
        {
            Client.DoTishiCentreSimple(5205, 1);
        }
    }
}
