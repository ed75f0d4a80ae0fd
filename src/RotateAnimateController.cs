/*
 * Drives the ring upgrade panel: three slot objects orbit a centre and each shows one ring
 * element's name, grade, effects and experience. Client events for ring update, element open and
 * diamond break feed in. When the panel is enabled or an element levels up, InitiateRingInfo reads
 * the selected ring from Client.MagicRingMgr and config rows, then fills each slot's
 * AttributeController and the labels. It then starts a timed rotation that snaps the slots to
 * their edge anchors. The buttons send upgrade or open requests, and the server's reply re-enters
 * through the subscribed callbacks.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using net_protocol;



public class RotateAnimateController : MonoBehaviour
{
    /// <summary>
    /// blueType and redType are the values stored in mCurSelectDiamondType; they choose which open
    /// cost and currency text are shown.
    /// </summary>
    private const int ringNum = 3;
    private const int blueType = 2;
    private const int redType = 3;
    /// <summary>
    /// the mother center of child position
    /// </summary>
    public Transform mMotherCenterPos;

    /// <summary>
    /// all the child position
    /// </summary>
    public Transform[] mChildEdgePos;

    /// <summary>
    /// all child ring game object
    /// </summary>
    public GameObject[] mRingSlotGo;
    public UILabel[] nameInfo;
    public UILabel[] gradeInfo;
    public UILabel[] effectInfo;

    /// <summary>
    /// upgrade btn label
    /// </summary>
    public UILabel mBtnLbl;

    /// <summary>
    /// The motherRing Texture
    /// </summary>
    public UITexture motherRingTex;

    /// <summary>
    /// The RingUpgradeProgressBar
    /// </summary>
    public UISlider ringUpProgressBar;

    /// <summary>
    /// The Progress Bar label
    /// </summary>
    public UILabel progressBarLbl;

    /// <summary>
    /// EliteMateriaPill lable
    /// </summary>
    public UILabel eliteCost;

    /// <summary>
    /// DiamondBtnLabel
    /// </summary>
    public UILabel xDiamondCostBtnLbl;

    /// <summary>
    /// The BtnBoxCollider
    /// </summary>
    public BoxCollider[] btnBoxCollider;

    /// <summary>
    /// The slot sprite indicated
    /// </summary>
    public GameObject slotSprite;
    public GameObject mIntroduceInfoGo;
    public GameObject mOpenAttributeInfo;
    public UIImageButton openAttributeBtn;
    public UILabel mTips;
    public UILabel mBlueCost;
    public UILabel mRedCost;

    /// <summary>
    /// Open costs for each diamond type, read once from game config in Awake.
    /// </summary>
    private int blueCost = 0;
    private int redCost  = 0;

    /// <summary>
    /// Slot whose progress, material and diamond costs are displayed. It is only ever reset to 0
    /// here, so the first controller drives those labels.
    /// </summary>
    private int curIndex = 0;
    /// <summary>
    /// Cached maximum element level; 0 means not yet loaded, and SetUpProgress fills it on first
    /// use.
    /// </summary>
    private int maxLv = 0;
    private int eliteID = 0;
    /// <summary>
    /// Scratch fields written by GetAttribute for the slot being processed and read right after it
    /// by InitiateRingInfo and SetAttriInfo.
    /// </summary>
    private int mElementId;
    private int maxExpValue;
    private int mXcost;

    private int mUse;
    private string mName;
    private string mIcon;

    /// <summary>
    /// effect ids
    /// </summary>
    private List<int> effectIdList;

    /// <summary>
    /// effect adds
    /// </summary>
    private List<int> effectAdd;
    private string effectAddInfo;
    private List<AttributeController> attributeCtrlList;

    /// <summary>
    /// Degrees turned so far in the current rotation; StartRotate resets it to 0.
    /// </summary>
    private float mCurAngle;
    // 旋转动画系数
    private float mRatio = 0.05f;
	
	// 旋转速度
	private float mSpeed = 5.5f;
	
	// 总计需要选择的角度，默认为 3个#120” 夹角的扇区 共计360°
	private float mTotalAngle = 120f;
	
    public UIRadioButton[] moneyBtnList;

    private int disActiveAttriID;
    private string disActiveAttriName;

    /// <summary>
    /// Zero until the player picks blue or red; OnOkOpen sends it as chosen.
    /// </summary>
    private int mCurSelectDiamondType = 0;
    private int ID = 1;

    private int curBtnIndex;
    #region Agent Api AwakeFunc/OnDestor

    void Awake()
    {
        // These subscriptions are paired with the removals in OnDestroy, not OnDisable, so a
        // hidden panel still reacts to server updates.
        Singleton<Client>.Instance.MagicRingUp += RefreshRingMsg;
        Singleton<Client>.Instance.MagicRingOpen += RefreshAttributeOpen;
        Singleton<Client>.Instance.BreakDiamond += BreakDiamondSuccess;

        SetOpenCost();
        InitiateAttributeCtrlList();
    }
    private void SetOpenCost()
    {
        blueCost = CDataMgr.GameConfig.GetData<int>(326, WDB_GameConfig.Param);
        redCost  = CDataMgr.GameConfig.GetData<int>(327, WDB_GameConfig.Param);
        mBlueCost.text =blueCost.ToString();
        mRedCost.text = redCost.ToString();

    }
    void OnOpenAttribute()
    {
        // Blue uses blueCost, and any other selection uses redCost. The currency name text id
        // follows the same choice.
        int aCost = mCurSelectDiamondType == blueType ? blueCost : redCost;
        int aType = mCurSelectDiamondType == blueType ? 7006 : 3073;
        string aStr = String.Format(CDataMgr.GetText(47623), aCost, CDataMgr.GetText(aType),disActiveAttriName);
        // The request is sent only from OnOkOpen, once the player confirms this dialog.
        MessageBox.JustShow(aStr, OnOkOpen, null);
    }
    void OnOkOpen()
    {
        CClientSendMessage.SendRingElementUp(Client.MagicRingMgr.mCurSelectRingIndex, mCurSelectDiamondType, Client.MagicRingMgr.ringType);
    }
    void RefreshAttributeOpen()
    {
        // After an element opens, the data is reloaded from slot 0 without replaying the rotation.
        curIndex = 0;
        maxLv = 0;

        Client.DoTishiCentre(0, CDataMgr.GetText(30183));
        InitiateRingInfo();

        SetAttributeOpenState();
    }
    void OnEnable()
    {
        curIndex = 0;
        maxLv = 0;
        // Data is loaded before StartRotate so the slots already show the current ring while they
        // turn.
        InitiateRingInfo();
        StartRotate();

        SetAttributeOpenState();
    }

    void OnDisable()
    {
        if (effectIdList != null && effectIdList.Count > 0)
        {
            effectIdList.Clear();
            effectIdList = null;
        }

        // Returns every slot to its original edge anchor, so the next OnEnable rotation starts
        // from a known layout. It relies on mRingSlotGo and mChildEdgePos having matching order
        // and length.
        ReviseSlotPos();
    }

    void ReviseSlotPos()
    {
        for (int i = 0; i < mRingSlotGo.Length; i++)
        {
            mRingSlotGo[i].transform.localPosition = mChildEdgePos[i].localPosition;
        }
    }

    void OnDestroy()
    {
        if (attributeCtrlList != null && attributeCtrlList.Count > 0)
        {
            attributeCtrlList.Clear();
            attributeCtrlList = null;
        }

        Singleton<Client>.Instance.MagicRingUp -= RefreshRingMsg;
        Singleton<Client>.Instance.MagicRingOpen -= RefreshAttributeOpen;
        Singleton<Client>.Instance.BreakDiamond -= BreakDiamondSuccess;
    }
    #endregion

    #region RefreshMagicRing

    void RefreshRingMsg(S2CRingUpdate req)
    {
        if (req.is_crazy)
        {
            Client.DoTishiCentre(0, CDataMgr.GetText(8140));
        }

        SetAttributeOpenState();

        // CurExp is the value from before this update, since InitiateRingInfo has not run yet. If
        // it plus add_exp reaches MaxExp, the element levelled: slots are reset, reloaded and
        // rotated again. Otherwise only the labels refresh.
        if (attributeCtrlList[curIndex].CurExp + req.add_exp >= attributeCtrlList[curIndex].MaxExp)
        {
            ReviseSlotPos();
            curIndex = 0;
            InitiateRingInfo();
            StartRotate();
        }
        else
        {
            InitiateRingInfo();
        }
    }
    void InitiateAttributeCtrlList()
    {
        if (attributeCtrlList == null)
        {
            // Built once and cached; the controllers line up by index with mRingSlotGo, so slot
            // position pos maps to attributeCtrlList[pos - 1].
            attributeCtrlList = new List<AttributeController>();
            for (int i = 0; i < mRingSlotGo.Length; i++)
            {
                AttributeController aCtrl = mRingSlotGo[i].GetComponent<AttributeController>();
                attributeCtrlList.Add(aCtrl);
            }
        }
    }

    #endregion

    #region MagicRingInfoSetup
    private void InitiateRingInfo()
    {
        InitiateAttributeCtrlList();

		// the index of the ring
		int ringIndex = Client.MagicRingMgr.mCurSelectRingIndex;

        // if a ring is not open
        PBRing ring = null;
        if (ringIndex-1 >= 0 && Client.MagicRingMgr.SelectRingList().Count > ringIndex-1)
        {
            ring = Client.MagicRingMgr.SelectRingList()[ringIndex-1];
        }
        for (int i = 0; i < mRingSlotGo.Length; ++i)
        {
            // Defaults for a ring with no element data: slot i uses position i+1 at level 0.
            // Server elements override both, and their pos (1-based) picks which controller gets
            // the data.
            int pos = i + 1;
            int level = 0;

            if (ring != null && ring.elem_list != null && ring.elem_list.Count > i)
            {
                level = ring.elem_list[i].level;
                pos = ring.elem_list[i].pos;
                attributeCtrlList[pos - 1].InitiateSlotData(ring.elem_list[i]);
            }

            // Must run before the three assignments below, which copy the exp, cost and use values
            // this call leaves in fields.
            GetAttribute(ringIndex, pos, level);

            attributeCtrlList[pos - 1].MaxExp = maxExpValue;
            attributeCtrlList[pos - 1].XCost = mXcost;
            attributeCtrlList[pos - 1].Use = mUse;

            if (level == 0)
            {
                attributeCtrlList[pos - 1].ringTex.color = Color.gray;
            }
            else
            {
                attributeCtrlList[pos - 1].ringTex.color = Color.white;
            }

            // disActiveAttriID comes from the latest GetAttribute call, so after the loop the name
            // reflects the last slot processed.
            disActiveAttriName = CDataMgr.MBuffers.GetData<string>(disActiveAttriID, WDB_MBuffer.Name);
            disActiveAttriName = Client.MagicRingMgr.GetCorrespondByType(Client.MagicRingMgr.mCurSelectRingIndex, disActiveAttriName);

            // Uses effectIdList and effectAdd built by GetAttribute for this slot, and must run
            // before SetAttriInfo reads effectAddInfo.
            GetAttrEffectAdd(level);

            SetAttriInfo(pos-1, level);
        }

        SetUpProgress();

        SetEliteMateriaCost();
        SetDiamondBtnLbl();
    }

    /// <summary>
    /// set upgrade slider progress 
    /// </summary>
    private void SetUpProgress()
    {
        // Level 0 (locked) or the maximum level hides the bar, because there is no progress to
        // show.
        if (maxLv == 0)
        {
            maxLv = CDataMgr.Ring_config.GetData<int>(1, WDB_Ring_Config.Lv);
        }
        if (attributeCtrlList[curIndex].Level == 0 || attributeCtrlList[curIndex].Level == maxLv)
        {
            progressBarLbl.text = string.Empty;
            ringUpProgressBar.gameObject.SetActive(false);
        }
        else
        {
            ringUpProgressBar.gameObject.SetActive(true);
            // Multiplying by 1.0f avoids integer division; CurExp 30 of MaxExp 120 gives 0.25.
            ringUpProgressBar.sliderValue = attributeCtrlList[curIndex].CurExp * 1.0f / attributeCtrlList[curIndex].MaxExp;
            progressBarLbl.text = string.Format(CDataMgr.GetText(1004), attributeCtrlList[curIndex].CurExp, attributeCtrlList[curIndex].MaxExp);
        }
    }

    #region 升级方式

    /// <summary>
    /// Breaking a diamond can change the bag count, so only the material label is recomputed.
    /// </summary>
    void BreakDiamondSuccess(PBInt num)
    {
        SetEliteMateriaCost();
    }
    /// <summary>
    /// set up materia cost,greed sort --> redsort
    /// </summary>
    private void SetEliteMateriaCost()
    {
        if (eliteID == 0)
        {
            // Item id fetched lazily and cached; 0 means not yet fetched.
            eliteID = Client.MagicRingMgr.GetElitFrageID();
        }
        int total = Client.Inventory.CountInBagItem(eliteID);
        // Red when the bag holds fewer than the slot needs, for example 3 of 5 shows a red "3/5";
        // otherwise green.
        string aStr = total < attributeCtrlList[curIndex].Use ? 
            ColorOperation.MakeRedColor(total.ToString() + "/" +
            attributeCtrlList[curIndex].Use.ToString()) : ColorOperation.MakeGreenColor(total.ToString() + "/" + attributeCtrlList[curIndex].Use.ToString());
        eliteCost.text = CDataMgr.GetText(47558) + aStr;
    }

    /// <summary>
    /// set up diamond cost ,use --> up ,msg --> easiar
    /// </summary>
    private void SetDiamondBtnLbl()
    {
        xDiamondCostBtnLbl.text = string.Format(CDataMgr.GetText(47552), attributeCtrlList[curIndex].XCost);
    }
    #endregion
    /// <summary>
    /// Linear scan of every Ring_Element row for the first one matching ring type, slot position
    /// and level. It fills the scratch fields, the effect id list and the effect add list, then
    /// stops. If no row matches, the fields keep the previous call's values and both lists stay
    /// empty.
    /// </summary>
    private void GetAttribute(int type, int compositor, int level)
    {
		int ret = CDataMgr.Ring_Element.GetRecordCount ();
        // Recreated on every call, while effectAdd is reused and cleared.
        effectIdList = new List<int>();

        if (effectAdd == null)
        {
            effectAdd = new List<int>();
        }
        effectAdd.Clear();

        for (int i = 0; i < ret; i++)
        {
            WDBSheetLine sheet = CDataMgr.Ring_Element.GetDataByNumber(i);

            if (sheet != null)
            {
                int aType = sheet.GetData<int>(WDB_Ring_Element.Type);
                int aComp = sheet.GetData<int>(WDB_Ring_Element.Compositor);
                int aLv = sheet.GetData<int>(WDB_Ring_Element.Level);

                if (aType == type && aComp == compositor && aLv == level)
                {
                    maxExpValue = sheet.GetData<int>(WDB_Ring_Element.Exp);
                    mXcost = sheet.GetData<int>(WDB_Ring_Element.Xcost);
                    mElementId = sheet.GetData<int>(WDB_Ring_Element.ID);
                    mUse = sheet.GetData<int>(WDB_Ring_Element.Use);
                    mName = sheet.GetData<string>(WDB_Ring_Element.Name);
                    mIcon = sheet.GetData<string>(WDB_Ring_Element.Icon);
                    // effectIdList and effectAdd are read as parallel lists: index 0 holds
                    // Effect_1 with Eff_1_1, and index 1 holds Effect_2 with Eff_2_1. The second
                    // id is added only when the ring is open.
                    effectIdList.Add(sheet.GetData<int>(WDB_Ring_Element.Effect_1));
                    effectAdd.Add(sheet.GetData<int>(WDB_Ring_Element.Eff_1_1));
                    effectAdd.Add(sheet.GetData<int>(WDB_Ring_Element.Eff_2_1));

                    int aRingIndex = Client.MagicRingMgr.mCurSelectRingIndex - 1;
                    disActiveAttriID = sheet.GetData<int>(WDB_Ring_Element.Effect_2);
                    if (Client.MagicRingMgr.SelectRingList()[aRingIndex].open)
                    {
                        effectIdList.Add(disActiveAttriID);
                    }

                    break;
                }
            }
        }
    }
    /// <summary>
    /// Joins "BuffName+value" entries for every positive effect id. A line break is added when
    /// another entry follows whose id is not -1. Ids A and B with adds 10 and 20 give
    /// "NameA+10\nNameB+20".
    /// </summary>
    private void GetAttrEffectAdd(int level)
    {
        effectAddInfo = string.Empty;

        for (int i = 0; i < effectIdList.Count; i++)
        {
            if (effectIdList[i] > 0)
            {
                string str = CDataMgr.MBuffers.GetData<string>(effectIdList[i], WDB_MBuffer.Name) + "+" + effectAdd[i];

                if (i < effectIdList.Count - 1 && effectIdList[i + 1] != -1)
                {
                    str += "\n";
                }

                effectAddInfo += str;
            }
        }
    }
    void SetAttriInfo(int index, int level)
    {
        // The same icon is applied to every slot controller, so after the loop all slots show the
        // last slot's icon.
        mIcon = "Resources/Textures/UI/Icon/" + mIcon;
        for (int i = 0; i < attributeCtrlList.Count; i++)
        {
            attributeCtrlList[i].SetRingTexture(mIcon);
        }

        string aPath = Client.MagicRingMgr.mCurSelectRingPath;
        motherRingTex.material = Singleton<TextureMgr>.Instance.GetMaterialPath(aPath, motherRingTex,
            TextureMgr.TextureResizeType.ResizeBasedOnHeight, false);

        if (index < attributeCtrlList.Count)
        {
            attributeCtrlList[index].AttributeName = Client.MagicRingMgr.GetCorrespondByType(Client.MagicRingMgr.mCurSelectRingIndex, mName);
            attributeCtrlList[index].SetAttributeNameAndGradeDetail(level);
            nameInfo[index].text = Client.MagicRingMgr.GetCorrespondByType(Client.MagicRingMgr.mCurSelectRingIndex, mName);
        }

        // A positive first effect value means the element grants something and gets green and
        // purple effect text. Otherwise the slot shows text 8013 and the grade is hidden behind
        // "????".
        if (effectAdd[0] > 0)
        {
            attributeCtrlList[index].attributeEffectAdd.text = ColorOperation.MakeGreenColor(effectAddInfo);
            gradeInfo[index].text = String.Format(CDataMgr.GetText(47556), level);
            effectInfo[index].text = ColorOperation.MakePurpleColor( effectAddInfo);
        }
        else
        {
            attributeCtrlList[index].attributeEffectAdd.text = ColorOperation.MakeDarkPurpleColor(CDataMgr.GetText(8013));
            gradeInfo[index].text = CDataMgr.GetText(8013) + "  ????";
            effectInfo[index].text = string.Empty;
        }
    }
    void SetDimondUpBtnLbl(int cost)
    {
        mBtnLbl.text = String.Format(CDataMgr.GetText(47552), cost);
    }

    #endregion

    #region Rotate_Animate

    /// <summary>
    /// Rings the rotate animation.
    /// </summary>
    void StartRotate()
    {
        slotSprite.SetActive(false);
        // Cancelling first stops a rotation already in progress from running a second repeating
        // timer at the same time.
        CancelInvoke("RotateAnimate");
        mCurAngle = 0;
        // Runs RotateAnimate every 0.05 s at 5.5° per tick. Ticks 1–21 turn 115.5°, and tick 22
        // reaches 121° > 120°, which ends the turn with a snap about 1.1 s after start.
        InvokeRepeating("RotateAnimate", 0f, mRatio);
    }

    void SetAttributeOpenState()
    {
        int ringIndex = Client.MagicRingMgr.mCurSelectRingIndex - 1;
        // The open-attribute panel shows only for a ring that is not open and has reached level 3
        // or more; otherwise the introduction panel shows.
        bool aIsOn = !Client.MagicRingMgr.SelectRingList()[ringIndex].open && Client.MagicRingMgr.SelectRingList()[ringIndex].level >= 3;
        mIntroduceInfoGo.SetActive(!aIsOn);
        mOpenAttributeInfo.SetActive(aIsOn);
        // The open button stays disabled and both currency choices are cleared until OnBlueClick
        // or OnRedClick records a type.
        openAttributeBtn.enable = false;

        for (int i = 0; i < moneyBtnList.Length; i++)
        {
            moneyBtnList[i].SetBackSelect(false);
        }
        // disActiveAttriName is set by InitiateRingInfo, so in OnEnable and RefreshAttributeOpen
        // this line runs after it and uses the fresh name.
        mTips.text = String.Format(CDataMgr.GetText(47622), disActiveAttriName);
    }

    void OnBlueClick()
    {
        if (!openAttributeBtn.enable)
        {
            openAttributeBtn.enable = true;
        }
        mCurSelectDiamondType = blueType;
    }

    void OnRedClick()
    {
        if (!openAttributeBtn.enable)
        {
            openAttributeBtn.enable = true;
        }
        mCurSelectDiamondType = redType;
    }
    void SetBtnClickedEnable(bool enable)
    {
        for (int i = 0; i < btnBoxCollider.Length; i++)
        {
            btnBoxCollider[i].enabled = enable;
        }
    }

    void RotateAnimate()
    {
        mCurAngle += mSpeed;
        if (mCurAngle > mTotalAngle)
        {
            // The stepped rotation stops short of exactly 120°, so each slot is snapped to its
            // nearest edge anchor and the indicator sprite reappears.
            ReviseRingGo();
            slotSprite.SetActive(true);
            CancelInvoke("RotateAnimate");
        }
        else
        {
            RotateRingGo(mSpeed);
        }
    }

    void RotateRingGo(float angle)
    {
        for(int i = 0; i < mRingSlotGo.Length; i++)
        {
            // RotateAround moves the slot along a circle about the mother centre. Resetting
            // localRotation afterwards keeps the slot art upright while only its position orbits.
            mRingSlotGo[i].transform.RotateAround(mMotherCenterPos.position, Vector3.back, angle);
            Vector3 r = Vector3.zero;
            mRingSlotGo[i].transform.localRotation = Quaternion.Euler(r);
        }
    }

    /// <summary>
    /// revise ring GO position use this function 
    /// </summary>
    void ReviseRingGo()
    {
        for(int i = 0; i < mRingSlotGo.Length; i++)
         {
            int index = GetCorrespondPosIndex(mRingSlotGo[i].transform.localPosition);
            mRingSlotGo[i].transform.localPosition = mChildEdgePos[index].localPosition;
        }
    }

    /// <summary>
    /// Gets the correspond position index.
    /// </summary>
    /// <returns>The correspond position index.</returns>
    /// <param name="ringPos">Ring position.</param>
    int GetCorrespondPosIndex(Vector3 ringPos)
    {
        // Nearest-anchor search by distance; on a tie the lower index is kept because only a
        // strictly smaller distance replaces it.
        int index = 0;
        float dis = GetDistance(ringPos, mChildEdgePos[0].localPosition);

        for (int i = 0; i < mChildEdgePos.Length; i++)
        {
            float d = GetDistance(ringPos, mChildEdgePos[i].localPosition);

            if (d < dis)
            {
                dis = d;
                index = i;
            }
        }

        return index;
    }

    /// <summary>
    /// Gets the distance.
    /// </summary>
    /// <returns>The distance.</returns>
    /// <param name="vec1">Vec1.</param>
    /// <param name="vec2">Vec2.</param>
    float GetDistance(Vector3 vec1, Vector3 vec2)
    {
        return Vector3.Distance(vec1, vec2);
    }
    #endregion

    #region Event function for UI
    void OnEiteUpBtnClicked()
    {
        Debug.Log("OnEiteUpBtnClicked");
        // false selects the non-diamond upgrade. The element id comes from the displayed slot's
        // controller.
        CClientSendMessage.SendRingElementUp(Client.MagicRingMgr.mCurSelectRingIndex, attributeCtrlList[curIndex].ID, false, Client.MagicRingMgr.ringType);
        SetBtnClickedEnable(false);
        // Colliders stay off for 0.2 s so rapid taps do not send repeated requests. StartCoroutine
        // by name needs SetBtnEnable to stay on this component.
        StartCoroutine("SetBtnEnable");
    }

    void OnDiamondUpBtnClicked()
    {
        string str = String.Format(CDataMgr.GetText(47571), attributeCtrlList[curIndex].XCost);

        // With the flag set, the player confirms through a dialog with a checkbox. With it
        // cleared, the request is sent at once.
        if (Client.MagicRingMgr.showDiamondUpTipsDialog)
        {
            MessageBox.ShowWithCheckBox(str, this.gameObject, ConfrimCostDiamond, null, CheckBox);
        }
        else
        {
            ConfrimCostDiamond();
        }

        SetBtnClickedEnable(false);
        StartCoroutine("SetBtnEnable");
    }

    IEnumerator SetBtnEnable()
    {
        yield return new WaitForSeconds(0.2f);

        SetBtnClickedEnable(true);
    }

    void CheckBox(bool isClicked)
    {
        // Ticking the checkbox clears the shared flag, so later diamond upgrades skip the dialog.
        Client.MagicRingMgr.showDiamondUpTipsDialog = !isClicked;
    }

    void ConfrimCostDiamond()
    {
        // true selects the diamond upgrade, which costs the XCost shown on the button.
        CClientSendMessage.SendRingElementUp(Client.MagicRingMgr.mCurSelectRingIndex, attributeCtrlList[curIndex].ID, true, Client.MagicRingMgr.ringType);
    }
    #endregion
}
