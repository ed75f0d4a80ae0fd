/*
 * Drives a four-reel slot machine panel with a start button, three add-input check buttons that
 * raise the bet multiplier, and a triangle marker. Client events carry the server's replies.
 * OnGetSlotMachineState sets up the panel from the reported status, OnSlotMachineNewOper reacts to
 * begin, reel-stop and add-input operations, and OnSlotMachineNewAward shows the result.
 * mCurGroupPos is the shared cursor: it indexes Groups, decides which check button is live, and
 * advances by one after each stop reply until it reaches E_Stop. The start and check buttons reach
 * this component through SendMessage, and each reel is given this object as its Notice before it
 * rolls.
 */
using net_protocol;
using System;
using System.Linq;
using UnityEngine;

public class TigerMachine : MonoBehaviour
{
    /// <summary>
    /// Operation codes sent to the server and matched again in OnSlotMachineNewOper; each of the
    /// four GET codes belongs to one reel position.
    /// </summary>
    private enum C2S_PCode
    {
        OP_SLOT_BEGIN = 10024,
        OP_SLOT_GET_FIRST = 10025,
        OP_SLOT_GET_SECOND = 10026,
        OP_SLOT_GET_THIRD = 10027,
		OP_SLOT_GET_FOURTH = 10028,
        OP_SLOT_ADD_INPUT = 10029,
        OP_SLOT_GET_AWARD = 10030,
    };

    public GameObject Times;
    public UILabel Award;
	public GroupMoving[] Groups = new GroupMoving[4];
	public SpeedTriangle mTriangle;

	public TigerMachineButtonClick[] Check = new TigerMachineButtonClick[3];
	public UIPanel TigerTips;
    /// <summary>
    /// Bet multiplier: 0 when nothing has been added, then 2, 4 and 8 after successive add-input
    /// replies. It is public because TigerVipStart writes it directly.
    /// </summary>
    public int mAddInputTimes = 0;
    /// <summary>
    /// Index of the check button clicked last. OnMachineButton sets it before sending the add-input
    /// request, so the reply knows which box to mark.
    /// </summary>
    private int mAddInputBtnIdx = 0;
	public TigerStartBtnController StartBtnController;
    /// <summary>
    /// Once this is false, the remaining-plays label stays hidden for the rest of this panel's
    /// life.
    /// </summary>
    private bool b_showTimes = true;
    public BoxCollider Trigger;
    public GameObject CossBlueDiamondy;
    /// <summary>
    /// Blocks a second start request. It is set when the begin request goes out or when a running
    /// round is shown, and cleared in RollStop after every reel has stopped.
    /// </summary>
    private bool mWorking = false;

    /// <summary>
    /// Its integer value indexes Groups, and E_Stop means every reel has stopped.
    /// </summary>
    private EGroupPos mCurGroupPos = EGroupPos.E_First;

    #region complete panel
    /// <summary>
    /// The five subscriptions here are matched by the five removals in OnDestroy, and the two lists
    /// must stay paired.
    /// </summary>
    private void Awake()
    {
        Singleton<Client>.Instance.GetSlotMachineState += OnGetSlotMachineState;
        Singleton<Client>.Instance.SlotMachineNewOper += OnSlotMachineNewOper;
        Singleton<Client>.Instance.SlotMachineNewAward += OnSlotMachineNewAward;
        Singleton<Client>.Instance.DayCountUpdate += OnUpdateTimes;
        Singleton<Client>.Instance.DayCountReset += UpdateTimes;
        InitUI();
    }
    private void OnDestroy()
    {
        Singleton<Client>.Instance.GetSlotMachineState -= OnGetSlotMachineState;
        Singleton<Client>.Instance.SlotMachineNewOper -= OnSlotMachineNewOper;
        Singleton<Client>.Instance.SlotMachineNewAward -= OnSlotMachineNewAward;
        Singleton<Client>.Instance.DayCountUpdate -= OnUpdateTimes;
        Singleton<Client>.Instance.DayCountReset -= UpdateTimes;
    }

    /// <summary>
    /// Puts every widget in its idle state: animations loaded, award text at zero, check boxes off
    /// and unmarked, and reels placed. If no daily plays remain, the diamond-cost object replaces
    /// the plays label.
    /// </summary>
    private void InitUI()
    {
        string[]  spriteName = { "ui_fang_01", "ui_fang_02", "ui_fang_03", "ui_fang_04", "ui_fang_05", "ui_fang_06" };
      
        for (int i = 0; i < 3; i++)
        {
            InitSpriteAnimation(Check[i].SpriteAnimation, spriteName);
        }

        InitSpriteAnimation(StartBtnController.SpriteAnimation, spriteName); 

        Award.text = CDataMgr.GetText(EClientText.E_CT_7034) + "X 0";
        UpdateTimes();
        TigerTips.gameObject.SetActive(false);
        CossBlueDiamondy.SetActive(false);
        if (Client.QueryDayCountByType(DayCountEnum.DC_SLOT_MACHINE) <= 0)
        {
            b_showTimes = false;
            UpdateTimesLable();
        }

        for (int i = 0; i < 3; i++)
        {
            ChangeCheckBoxState(i, false);
            ChangeCheckBoxOKState(i, false);
        }

        for (int i = 0; i < 4; i++)
        {
            Groups[i].InitGroupPosition();
            Groups[i].InitSpriteCell();
        }
    }

    private void OnGetSlotMachineState(S2CSlotMachineStatus data)
    {
        // Status 1 puts the panel into its mid-round state. data.slot holds the results of the
        // reels already stopped, and the add flags tell which check buttons were used.
        if (data.status == 1)
        {
            mWorking = true;
            StartBtnController.SetEnable(false);
            int idx = 0;
            // Enables the box just behind the next reel. With zero slots the index is -1, and the
            // range check in ChangeCheckBoxState ignores it.
            if (data.slot.Count < 4)
            {
                ChangeCheckBoxState(data.slot.Count - 1, true);
            }

            // Each add flag that is set counts toward idx and marks its box as done. The next box
            // is enabled only when exactly the matching number of reels has stopped.
            if (data.first_add == 1)
            {
                ++idx;
                ChangeCheckBoxState(0, false);
                if (data.slot.Count == 2)
                {
                    ChangeCheckBoxState(1, true);
                }
                ChangeCheckBoxOKState(0, true); 
            }
            else
            {
                if (data.slot.Count == 1)
                {
                    ChangeCheckBoxState(0, true);
                }
            }
            if (data.second_add == 1)
            {
                ++idx;
                ChangeCheckBoxState(1, false);
                if (data.slot.Count == 3)
                {
                    ChangeCheckBoxState(2, true);
                }
                ChangeCheckBoxOKState(1, true);
            }
            if (data.third_add == 1)
            {
                ++idx;
                ChangeCheckBoxState(2, false);
                ChangeCheckBoxOKState(2, true);
            }
            // Replays up to four stored results onto their reels.
            for (int i = 0; i < data.slot.Count; ++i)
            {
                if (i < 4)
                {
                    Groups[i].Notice = gameObject;
                    Groups[i].SendMessage("ReferenceSlotCount", data.slot[i], SendMessageOptions.DontRequireReceiver);
                }
            }

            // Resumes at the reel after the last reported one. For example, two slots give
            // position 2, so Groups[2] starts rolling.
            mCurGroupPos = (EGroupPos)data.slot.Count;
            RollGroup();
            mAddInputTimes = 0;
            // Rebuilds the doubling multiplier from the flag count: one flag gives 2, two give 4,
            // three give 8, none gives 0. For example, first and second added gives idx 2 and X 4.
            if (idx == 1) mAddInputTimes = 2;
            if (idx == 2) mAddInputTimes = 4;
            if (idx == 3) mAddInputTimes = 8;
            UpdateAddInput(mAddInputTimes);
            ChangeHandleState(true);
            TriangleStopPsiotion((int)EGroupPos.E_Stop);
        }
        else
        {
            // Any other status is treated as idle: the cursor goes back to the first reel, the
            // handle is turned off and the start button is turned on.
            mCurGroupPos = EGroupPos.E_First;
            ChangeHandleState(false);
            TriangleStopPsiotion((int)mCurGroupPos);
            StartBtnController.SetEnable(true);
            PlaySpriteAnimation(StartBtnController.SpriteAnimation, true);
        }
    }

    /// <summary>
    /// Rolls nothing once the cursor is at E_Stop.
    /// </summary>
    private void RollGroup()
    {
        if (mCurGroupPos < EGroupPos.E_Stop)
        {
            Groups[(int)mCurGroupPos].Notice = gameObject;
            Groups[(int)mCurGroupPos].BeginRoll();
        }
    }

    /// <summary>
    /// Hides the animation, then for each name in order sets its scale to 102 by 36, keeping z, and
    /// passes the name to SetSpriteName.
    /// </summary>
    private void InitSpriteAnimation(BoultAnimation ani,  string[] spriteName)
    {
        if (ani.gameObject.active) ani.gameObject.SetActive(false);
        for (int i = 0; i < spriteName.Length; ++i)
        {
            Vector3 scale = ani.transform.localScale;
            scale.x = 102f;
            scale.y = 36f;
            ani.transform.localScale = scale;
            ani.SetSpriteName(spriteName[i]);
        }
    }

    /// <summary>
    /// true shows and plays the animation; false stops it first and then hides its object.
    /// </summary>
    private void PlaySpriteAnimation(BoultAnimation ani , bool state)
    {
        if (state)
        {
            if (!ani.gameObject.active) ani.gameObject.SetActive(true);
            ani.Play();
        }
        else
        {
            ani.Stop();
            if (ani.gameObject.active) ani.gameObject.SetActive(false);
        }
    }

    public void PlayBuyBtnAnimation(bool state)
    {
        PlaySpriteAnimation(StartBtnController.SpriteAnimation, state);
    }
    private void UpdateTimes()
    {
        OnUpdateTimes(DayCountEnum.DC_SLOT_MACHINE);
    }

    public void UpdateAwardNew(int awTyp, long awVau, int addCount)
    {
        // Shows the plain award text when no multiplier is active, or when the award is type 1
        // worth exactly 10000. Otherwise it shows base X multiplier = total, with the base found
        // by integer division; for example, 800 and 4 give 200X4= followed by the 800 award text.
        if (mAddInputTimes == 0 || (awTyp == 1 && awVau == 10000))
        {
            Award.text = CDataMgr.GetText(EClientText.E_CT_7035) + BuildAwardNewStr(awTyp, awVau);
        }
        else
        {
            int awNum = (int)awVau / addCount;
            Award.text = CDataMgr.GetText(EClientText.E_CT_7035) + awNum.ToString("d") + "X" + addCount.ToString("d") + "=" + BuildAwardNewStr(awTyp, awVau);
        }
    }

    /// <summary>
    /// The multiplier line replaces the award text, so the two are never shown together.
    /// </summary>
    public void UpdateAddInput(int mNum)
    {
        Award.text = CDataMgr.GetText(7045) + " X " + mNum.ToString("d");
    }

    private void UpdateTimesLable()
    {
        Times.SetActive(false);
        CossBlueDiamondy.SetActive(true);
    }

    /// <summary>
    /// Handles only the slot-machine daily count. At zero the diamond-cost object takes the plays
    /// label's place. Otherwise the label shows the count through text 306, but only while
    /// b_showTimes allows it.
    /// </summary>
    private void OnUpdateTimes( DayCountEnum daycount ) 
    {
        if (daycount == DayCountEnum.DC_SLOT_MACHINE)
        {
            if (Client.QueryDayCountByType(DayCountEnum.DC_SLOT_MACHINE) == 0)
            {
                UpdateTimesLable();
                return;
            }

            if (b_showTimes) 
            {
                Times.SetActive(true);
                Times.GetComponentInChildren<UILabel>().text = String.Format(CDataMgr.GetText(306), Client.QueryDayCountByType(DayCountEnum.DC_SLOT_MACHINE));
            }
        }
    }

	/// <summary>
	/// Passes a position to the triangle's StopTriangle handler; the call does not require a
	/// receiver.
	/// </summary>
	void TriangleStopPsiotion(int pos){
		mTriangle.SendMessage ("StopTriangle",pos,SendMessageOptions.DontRequireReceiver);
	}
    #endregion

    #region server 
    /// <summary>
    /// Asks the server to stop the current reel, but only while that reel reports the Loop state.
    /// The request code is chosen by the cursor position.
    /// </summary>
    private void OnStopGroupMove()
  {
	if(Groups[(int)mCurGroupPos].RollState == GroupMoving.State.Loop){
		if (mCurGroupPos == EGroupPos.E_First){
			SendMsgToServer((int)C2S_PCode.OP_SLOT_GET_FIRST);
		}
		else if (mCurGroupPos == EGroupPos.E_Second){
			SendMsgToServer((int)C2S_PCode.OP_SLOT_GET_SECOND);
		}
		else if (mCurGroupPos == EGroupPos.E_Third){
			SendMsgToServer((int)C2S_PCode.OP_SLOT_GET_THIRD);
		}
		else if (mCurGroupPos == EGroupPos.E_Forth){
			SendMsgToServer((int)C2S_PCode.OP_SLOT_GET_FOURTH);
		}
    }
  }

	void OnClickTips(){
		TigerTips.gameObject.SetActive(false);
	}

    private void OnSlotMachineNewOper(int slot, int op)
    {
        if (op == (int)C2S_PCode.OP_SLOT_GET_FIRST || op == (int)C2S_PCode.OP_SLOT_GET_SECOND
            || op == (int)C2S_PCode.OP_SLOT_GET_THIRD || op == (int)C2S_PCode.OP_SLOT_GET_FOURTH)
        {

            // Stops the reel under the cursor at the server's slot before the cursor advances, so
            // the roll and box updates below refer to the following reel.
            Groups[(int)mCurGroupPos].StopRoll();
            Groups[(int)mCurGroupPos].SendMessage("StopTargetUISprite", slot, SendMessageOptions.DontRequireReceiver);

            ChangeHandleState(false);
            TriangleStopPsiotion((int)mCurGroupPos);
            // If the stopped reel had index 1, the cursor becomes 2, box 0 is switched off and box
            // 1 is switched on. After the reel at index 3, the upper index 3 is out of range and
            // is ignored.
            mCurGroupPos++;
            if (mCurGroupPos < EGroupPos.E_Stop)
            {
                RollGroup();
				if(mTriangle.MovingRoll != null){
					mTriangle.MovingRoll = null;
				}
				// The triangle now follows the newly rolling reel.
				mTriangle.MovingRoll = Groups[(int)mCurGroupPos];
            }
            ChangeCheckBoxState((int)mCurGroupPos - 2, false);
            ChangeCheckBoxState((int)mCurGroupPos - 1, true);
        }
        else if (op == (int)C2S_PCode.OP_SLOT_BEGIN)
        {
            // A begin reply starts a fresh round from the first reel, locks the start button, and
            // clears the multiplier and all done marks.
            mCurGroupPos = EGroupPos.E_First;
            RollGroup();
            StartBtnController.SetEnable(false);
            PlaySpriteAnimation(StartBtnController.SpriteAnimation, false);
            mAddInputTimes = 0;
            UpdateAddInput(mAddInputTimes);
			TriangleStopPsiotion((int)EGroupPos.E_Stop);
            ChangeHandleState(true);

            for (int i = 0; i < 3; ++i)
            {
                ChangeCheckBoxOKState(i, false);
            }
        }
        else if (op == (int)C2S_PCode.OP_SLOT_ADD_INPUT)
        {
            // Each add-input reply doubles the multiplier from a starting value of 2, giving 2, 4
            // and 8 in turn.
            if (mAddInputTimes == 0)
            {
                mAddInputTimes = 2;
            }
            else
            {
                mAddInputTimes = mAddInputTimes * 2;
            }
            UpdateAddInput(mAddInputTimes);
            // The box to mark comes from mAddInputBtnIdx, which was stored when the request was
            // sent.
            if (mAddInputBtnIdx == 0)
            {
                ChangeCheckBoxState(0, false);
                ChangeCheckBoxOKState(0, true);
            }
            if (mAddInputBtnIdx == 1)
            {
                ChangeCheckBoxState(1, false);
                ChangeCheckBoxOKState(1, true);
            }
            if (mAddInputBtnIdx == 2)
            {
                ChangeCheckBoxState(2, false);
                ChangeCheckBoxOKState(2, true);
            }
        }
    }

    private void OnSlotMachineNewAward(int awardType, long awardValue, int addCount)
    {
        // Converts the server's add count into the displayed multiplier: 1, 2 and 3 become 2, 4
        // and 8, and any other value passes through unchanged.
        if (addCount == 1)    addCount = 2;
        else if (addCount == 2) addCount = 4;
        else if (addCount == 3) addCount = 8;
        UpdateAwardNew(awardType, awardValue, addCount);
    }
    #endregion

    #region send message to server
    /// <summary>
    /// Start-button handler; it does nothing while a round is running. With no free plays left it
    /// needs at least 10 red diamonds, and otherwise shows a prompt and returns. When it goes ahead
    /// without free plays, the plays label is hidden.
    /// </summary>
    private void OnBeginAndBuyTimes()
    {
        if (mWorking) return;
        if (Client.QueryDayCountByType(DayCountEnum.DC_SLOT_MACHINE) <= 0)
        {
            if (Client.RedDiamond < 10)
            {
                Client.DoTishiCentre(0, CDataMgr.GetText(-1445), 2);
                return;
            }
            b_showTimes = false;
            UpdateTimesLable();
        }
        SendMsgToServer((int)C2S_PCode.OP_SLOT_BEGIN);
        mWorking = true;
    }

    void SendMsgToServer(int m_Msg)
    {
    }

    /// <summary>
    /// t is the clicked button's local x, sent by TigerMachineButtonClick, and it is matched
    /// against each check button's x to find which one was clicked. The first two buttons need blue
    /// plus red diamonds to total at least 10; the third needs 10 red. A failed check shows a
    /// prompt and returns before any request is sent.
    /// </summary>
    private void OnMachineButton( float t )
    {
        if (t == Check[0].transform.localPosition.x)
        {
            mAddInputBtnIdx = 0;
            if (Client.BlueDiamond + Client.RedDiamond < 10)
            {
                Client.DoTishiCentre(0, CDataMgr.GetText(-1444), 2);
                return;
            }
        }
        if (t == Check[1].transform.localPosition.x)
        {
            mAddInputBtnIdx = 1;
            if (Client.BlueDiamond + Client.RedDiamond < 10)
            {
                Client.DoTishiCentre(0, CDataMgr.GetText(-1444), 2);
                return;
            }
        }
        if (t == Check[2].transform.localPosition.x)
        {
            mAddInputBtnIdx = 2;
            if (Client.RedDiamond < 10)
            {
                Client.DoTishiCentre(0, CDataMgr.GetText(-1445), 2);
                return;
            }
        }
        	
		SendMsgToServer( (int)C2S_PCode.OP_SLOT_ADD_INPUT );
    }
    #endregion

    #region event input process
    private void RollStop()
    {
		// When the cursor has passed the last reel, the round ends: the working flag is cleared
		// and the start button is re-enabled. Otherwise the handle is enabled again for the next
		// reel.
		if (mCurGroupPos == EGroupPos.E_Stop)
		{
			mWorking = false;
			for (int i = 0; i < 3; ++i)
			{
				ChangeCheckBoxState(i, false);
			}
			ChangeHandleState(false);
			TriangleStopPsiotion((int)mCurGroupPos-1);
			StartBtnController.SetEnable(true);
			PlaySpriteAnimation(StartBtnController.SpriteAnimation, true);
		}else{
			TriangleStopPsiotion((int)EGroupPos.E_Stop);
			ChangeHandleState(true);
		}
    }

    private void ChangeCheckBoxState(int idx, bool boxState)
    {
        // Indices outside 0..2 are ignored, so callers can pass cursor-derived values such as -1
        // or 3. An enabled box also plays its animation.
        if (idx >= 0 && idx < 3)
        {
            Check[idx].SetEnable(boxState);
            PlaySpriteAnimation(Check[idx].SpriteAnimation, boxState);
        }
    }

    private void ChangeCheckBoxOKState(int _idx, bool bOK)
    {
        if (_idx >= 0 && _idx < 3)
        {
            Check[_idx].okSprite.gameObject.SetActive(bOK);
        }
    }

    private void ChangeHandleState(bool m_state)
    {
        Trigger.enabled = m_state;
    }
    #endregion


	

    #region something else
    /// <summary>
    /// Returns the value followed by a text-table suffix for award types 0 to 3; any other type
    /// gives an empty string.
    /// </summary>
    public static string BuildAwardNewStr(int awType, long awValue)
    {
        string awStr = String.Empty;

        if (awType == 0)
        {
            awStr += awValue.ToString("d") + CDataMgr.GetText(4031);
        }
        else if (awType == 1)
        {
            awStr += awValue.ToString("d") + CDataMgr.GetText(3004);
        }
        else if (awType == 2)
        {
            awStr += awValue.ToString("d") + CDataMgr.GetText(7006);
        }
        else if (awType == 3)
        {
            awStr += awValue.ToString("d") + CDataMgr.GetText(3005);
        }
        return awStr;

    }

    /// <summary>
    /// Gives param1 plus a suffix for types 1 to 8 and 10. Type 3 instead returns only the item
    /// name looked up by param1. Any unlisted type gives an empty string.
    /// </summary>
    public static string BuildStrByAAward(PBAward aw)
    {
        string awStr = String.Empty;
        if (aw.type == 1)
        {
            awStr += aw.param1.ToString("d") + CDataMgr.GetText(3003);
        }
        else if (aw.type == 2)
        {
            awStr += aw.param1.ToString("d") + CDataMgr.GetText(3004);
        }
        else if (aw.type == 4)
        {
            awStr += aw.param1.ToString("d") + CDataMgr.GetText(3005);
        }
        else if (aw.type == 3)
        {
            awStr += (string)CDataMgr.Item.GetData((int)aw.param1, CItemTableField.ItemName);
        }
        else if (aw.type == 5)
        {
            awStr += aw.param1.ToString("d") + CDataMgr.GetText(4031);
        }
        else if (aw.type == 6)
        {
            awStr += aw.param1.ToString("d") + CDataMgr.GetText(7006);
        }
        else if (aw.type == 7)
        {
            awStr += aw.param1.ToString("d") + CDataMgr.GetText(6005);
        }
        else if (aw.type == 8)
        {
            awStr += aw.param1.ToString("d") + CDataMgr.GetText(43);
        }
        else if (aw.type == 10)
        {
            awStr += aw.param1.ToString("d") + CDataMgr.GetText(3183);
        }
        return awStr;

    }
    #endregion

}
