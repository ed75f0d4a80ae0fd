/*
 * Drives the timed diamond lottery panel through three states: sign-up with the apply button
 * shown, countdown with the timer shown and hold-to-claim off, and claim with hold-to-claim on.
 * Awake subscribes to the Client lottery events and requests the current status, and
 * DiamondLotteryEnter picks the state from the reply. A sign-up reply or a gain reply then moves
 * the panel along. The award list comes from the DiamondLottery table, and mCountToInfoMap maps
 * each award amount to its name so a gain reply can show what was won. Update turns mSecondLeft
 * and beginTime into a live countdown.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using net_protocol;

public class DiamondLotteryController : MonoBehaviour {

    const string HintBackgroundPath = "Textures/UI/Other/DiamondLottery/prize02";

    public GameObject ApplyBtn;
    public GameObject CountDownParent;

    public UILineFlowLayout AwardCellParent;
    public GameObject AwardCell;

    public UIParticle mParticle;

    public UILabel AwardInfoLbl;

    public UITexture[] HintBackground;
    /// <summary>
    /// Seconds remaining at beginTime. It is never decremented; Update subtracts the elapsed whole
    /// seconds from it. Zero means no countdown is running.
    /// </summary>
    int mSecondLeft = 0;
    float beginTime;
    UILabel mCountDownLbl;
    /// <summary>
    /// Maps an award amount (the Num column) to the award name. InitAwardCells fills it and
    /// DiamondLotteryGain reads it.
    /// </summary>
    Dictionary<int, string> mCountToInfoMap = new Dictionary<int, string>();
    // Use this for initialization
    void Awake()
    {
        // Handlers are added here and removed in OnDestroy. Without the removal, the Client
        // singleton's events would keep holding and invoking this component after it is destroyed.
        Singleton<Client>.Instance.DiamondLotteryEnter += DiamondLotteryEnter;
        Singleton<Client>.Instance.DiamondLotteryGain += DiamondLotteryGain;
        Singleton<Client>.Instance.DiamondLotterySignUp += DiamondLotterySignUp;

        // The status reply arrives later through DiamondLotteryEnter, which picks the panel state.
        Client.NetWork.SendNetEmptyMessage(NetOpcodes_C2SEnum.C2S_TIME_DIAMOND_SHOW);	
	    InitAwardCells();
        // Caches the first UILabel under CountDownParent, counting inactive ones, as the countdown
        // text.
        mCountDownLbl = CountDownParent.GetComponentsInChildren<UILabel>(true)[0];

        HintBackground[0].material = Singleton<TextureMgr>.Instance.GetMaterialPath(HintBackgroundPath, 
                                                HintBackground[0],TextureMgr.TextureResizeType.NotResize,false);
        // Both hint backgrounds share the one material loaded from HintBackgroundPath.
        HintBackground[1].material = HintBackground[0].material;
    }

    void OnDestroy()
    {
        Singleton<Client>.Instance.DiamondLotteryEnter -= DiamondLotteryEnter;
        Singleton<Client>.Instance.DiamondLotteryGain -= DiamondLotteryGain;
        Singleton<Client>.Instance.DiamondLotterySignUp -= DiamondLotterySignUp;
    }

    void OnClose()
    {
        Destroy(gameObject);
    }

    void InitAwardCells()
    {
        // With no table, no cells are built and mCountToInfoMap stays empty, so every gain reply
        // is ignored.
        if (CDataMgr.DiamondLottery == null)
            return;
        WDBData data = CDataMgr.DiamondLottery;
        int nameField, numField;
        data.GetFieldByName("Name", out nameField);
        data.GetFieldByName("Num", out numField);
        int count = data.GetRecordCount();

        AwardCellParent.childrens = new List<UILineFlowLayoutChild>();

        for (int idx = 0; idx < count; ++idx)
        {
            GameObject cell=NGUITools.AddChildNotLoseScale(AwardCellParent.gameObject, AwardCell);
            GameObjectOperator.SetGameObjectActive(cell);
            // Label order follows the prefab hierarchy: the first label shows the name, the second
            // the amount.
            UILabel[] labels = cell.GetComponentsInChildren<UILabel>(true);

            labels[0].text = (string)data.GetDataByNumber(idx, nameField);
            labels[1].text = data.GetDataByNumber(idx, numField).ToString();

            // Num values must be unique across records, because Dictionary.Add throws
            // ArgumentException on a repeated key.
            mCountToInfoMap.Add((int)data.GetDataByNumber(idx, numField), labels[0].text);

            AwardCellParent.childrens.Add(new UILineFlowLayoutChild(cell.transform,false));
        }

        AwardCellParent.mRefreshCount += 2;

    }
    void DiamondLotteryEnter(S2CTimeDiamond result)
    {
        if (result == null)
            return;
        // A sign_up of 0 means not signed up. Otherwise a positive left_second is still counting
        // down, and zero or less means the award can be claimed.
        if (result.sign_up == 0)
        {
            SetSignUpState();
        }
        else if (result.left_second > 0)
        {
            SetCountDownloadState(result.left_second);
        }
        else
        {
            SetGetAwardState();
        }
    }

    void SetCountDownloadState(int second)
    {
        mSecondLeft = second;
        GameObjectOperator.SetGameObjectActive(CountDownParent);
        GameObjectOperator.SetGameObjectUnActive(ApplyBtn);

        // Stores the start time so Update can compute elapsed seconds. For example, 90 seconds
        // first shows 00:01:30.
        beginTime = Time.time;
        mCountDownLbl.text = new TimeSpan(0, 0, mSecondLeft).ToString();

        // Turns off the hold-to-claim bar so pressing it cannot request the award during the
        // countdown.
        GetComponentsInChildren<DiamondLotteryPressEffectController>(true)[0].enabled=false;
    }

    void SetGetAwardState()
    {
        GameObjectOperator.SetGameObjectUnActive(ApplyBtn);
        GameObjectOperator.SetGameObjectActive(CountDownParent);

        GetComponentsInChildren<DiamondLotteryPressEffectController>(true)[0].enabled = true;

        // The countdown label now shows a fixed text-table entry instead of a time.
        mCountDownLbl.text = CDataMgr.GetText(40332);
    }
    void SetSignUpState()
    {
        GameObjectOperator.SetGameObjectUnActive(CountDownParent);
        GameObjectOperator.SetGameObjectActive(ApplyBtn);
    }

    void DiamondLotteryGain(int count)
    {
        // Amounts that are not in the award table are ignored without feedback.
        if (!mCountToInfoMap.ContainsKey(count))
            return;

        AwardInfoLbl.text = mCountToInfoMap[count];
        GameObjectOperator.SetGameObjectActive(AwardInfoLbl);
        // The label moves from (25,150,0) to (0,20,0) over 0.3 seconds while shrinking from scale
        // (40,40,1) to its current scale. When the move ends, OnTweenPositionEnd runs on this
        // object.
        TweenPosition tweenPosition=TweenPosition.Begin(AwardInfoLbl.gameObject,0.3f,new Vector3(0,20,0));
        tweenPosition.from = new Vector3(25, 150, 0);
        tweenPosition.method = UITweener.Method.Acceler;
        tweenPosition.eventReceiver = gameObject;
        tweenPosition.callWhenFinished = "OnTweenPositionEnd";
        
        TweenScale tweenScale = TweenScale.Begin(AwardInfoLbl.gameObject, 0.3f, AwardInfoLbl.transform.localScale);
        tweenScale.from = new Vector3(40, 40, 1);
        tweenScale.method = UITweener.Method.Acceler;
        // Stops the Update countdown so it cannot override the state set after the animation.
        mSecondLeft = 0;
        string text = CDataMgr.GetText(40333);
        // The won amount is appended to a text-table prefix and shown as a green tip on the apply
        // button's parent.
        text += count;
        TextTip.SimpleAdd(ApplyBtn.transform.parent.gameObject, text, Color.green);

    }

    /// <summary>
    /// Runs when the award label's move finishes. It plays the particle and the shake, returns the
    /// panel to the sign-up state, and hides the label one second later.
    /// </summary>
    void OnTweenPositionEnd()
    {
        GameObjectOperator.SetGameObjectActive(mParticle);
        mParticle.Play();
        BackMusic.PlayUIShake(GetComponent<UIShake>());
        SetSignUpState();
        StartCoroutine(WaiteToDisableLabel());
        
    }

    IEnumerator  WaiteToDisableLabel()
    {
        yield return new WaitForSeconds(1);
        GameObjectOperator.SetGameObjectUnActive(AwardInfoLbl);
    }
    /// <summary>
    /// Handles the sign-up reply: a positive seconds value starts the countdown, while zero or less
    /// opens the claim state directly.
    /// </summary>
    void DiamondLotterySignUp(int seconds)
    {
        if (seconds > 0)
        {
            SetCountDownloadState(seconds);
        }
        else
        {
            SetGetAwardState();
        }
        Client.DoDiamondLotteryEnter(null);
    }
    

    // Update is called once per frame
    void Update()
    {
        if (mSecondLeft > 0)
        {

            if (Time.time - beginTime > 1)
            {
                // Elapsed time is truncated to whole seconds. For example, mSecondLeft 90 with 2.7
                // seconds elapsed gives offset 2 and a label of 00:01:28.
                int offset = (int)(Time.time - beginTime);
                int currentSecond = mSecondLeft - offset;
                // Once the elapsed time exceeds the stored seconds, the panel switches to the
                // claim state.
                if (currentSecond < 0)
                {
                    SetGetAwardState();
                }
                else
                {
                    mCountDownLbl.text = new TimeSpan(0, 0, currentSecond).ToString(); 
                }
                
            }
           
        }
    }
    
    /// <summary>
    /// Apply button handler. The reply comes back through DiamondLotterySignUp.
    /// </summary>
    void OnApplyBtn()
    {
        Client.NetWork.SendNetEmptyMessage(NetOpcodes_C2SEnum.C2S_TIME_DIAMOND_SIGN_UP);
    }

    /// <summary>
    /// Reached by SendMessage from DiamondLotteryPressEffectController when the hold bar fills. The
    /// reply comes back through DiamondLotteryGain.
    /// </summary>
    void OnGetRewardBtn()
    {
        Client.NetWork.SendNetEmptyMessage(NetOpcodes_C2SEnum.C2S_TIME_DIAMOND_GAIN);
    }
}
