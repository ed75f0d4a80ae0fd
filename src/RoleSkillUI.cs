/*
 * A skill screen panel that builds one draggable cell per skill class, places each cell in a slot
 * by the position of its equipped skill, and shows the selected skill's effects, tip, description
 * and animation. Awake subscribes to the shared Client events and OnDestroy removes the same
 * handlers. Start creates the cells and, one frame later, records the slot positions. Dropping an
 * unlocked cell snaps it to the slot under it, swaps it with the cell already there, and sends an
 * equip message for each cell that moved. The panel also drives the upgrade button, the scroll
 * arrows, the upgrade label and the reset flow.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class RoleSkillUI : MonoBehaviour
{
    /// <summary>
    /// Horizontal step used by the previous/next buttons and by the arrow thresholds in Update.
    /// </summary>
    public static readonly float ClassCellWidth = 123f;

    public UILabel m_TitleLbl;
    public UILabel[] SkillEffectLbls;
    public UILabel m_SpNum;
    public UILineFlowLayout SkillClassParent;
    public GameObject m_SetBtn;
    public GameObject m_UpdateBtn;
    public GameObject PrefabLblUpdate;
    public GameObject SkillClassPrefab;
    public GameObject m_PreClassBtn;
    public GameObject m_NextClassBtn;
    private GameObject mSkillShow;
    public UILabel ExplainLbl;
    public UILabel TipLbl;
    public UILabel AttachLbl;
    public UIImageButton UpgradeBtn;
    /// <summary>
    /// Slot boundaries in creation order, captured once in WaitToRePosCells: the world x of each
    /// cell collider's right edge, read by GetIndexByWorldXPos.
    /// </summary>
    List<float> mXBourds = new List<float>();
    /// <summary>
    /// World position of each slot, indexed by SkillClassCellInfo.Index.
    /// </summary>
    List<Vector3> mOrgWorldPos = new List<Vector3>();
    
    /// <summary>
    /// Index is the slot the cell occupies, -1 until RefreshPos runs; because this is a struct,
    /// updates must be written through the array element and not through a local copy.
    /// </summary>
    struct SkillClassCellInfo
    {
        public int Index;
        public RoleSkillClassCell ClassCell;

        public SkillClassCellInfo(int index, RoleSkillClassCell classCell)
        {
            Index = index;
            ClassCell = classCell;
        }
    }

    SkillClassCellInfo[] m_SkillClasses;
    UIShake mUIShake;
    public UITexture mShowTexture;
    /// <summary>
    /// Local x of SkillClassParent taken at the end of Start; Update measures scrolling from it.
    /// </summary>
    float mClassOrgX = 0;


    void Awake()
    {
        // SelectSkill has two handlers, RefreshSkill and SelectSkill, and both run on every raise.
        Client.Instance.SelectSkill += RefreshSkill;
        Client.Instance.SkillUpdate += HandleSkillUpdate;
        Client.Instance.SkillEquip += RefreshUI;
        Client.Instance.RefreshSkillPoint += RefreshUI;
        Client.Instance.SelectSkillClass += SelectSkillClass;
        Client.Instance.StopDragSkillClass += StopDragSkillClass;
        Client.Instance.SelectSkill += SelectSkill;

        if (mUIShake == null)
        {
            mUIShake = GameObjectOperator.GetOrAddComponent<UIShake>(gameObject);
        }
    }



    void OnDestroy()
    {
        Client.Instance.SelectSkill -= RefreshSkill;
        Client.Instance.SkillUpdate -= HandleSkillUpdate;
        Client.Instance.SkillEquip -= RefreshUI;
        Client.Instance.RefreshSkillPoint -= RefreshUI;
        Client.Instance.StopDragSkillClass -= StopDragSkillClass;
        Client.Instance.SelectSkillClass -= SelectSkillClass;
        Client.Instance.SelectSkill -= SelectSkill;

        // The skill show object comes from the parent container, so it is only hidden here, not
        // destroyed.
        GameObjectOperator.SetGameObjectUnActive(mSkillShow);
    }




    /// <summary>
    /// Scans every SkillTree row; Class holds one bit per occupation, so occupation 3 matches rows
    /// whose Class is 8. Returns the class name of the first row that also has the given
    /// SkillClass, or an empty string if none does.
    /// </summary>
    public static string GetSkillClassName(int skillClassId)
    {
        int size = CDataMgr.SkillTree.GetRecordCount();

        for (int i = 0; i < size; i++)
        {
            int clas = CDataMgr.SkillTree.GetDataByNumber<int>(i, WDB_SkillTree.Class);
            int skillClass = CDataMgr.SkillTree.GetDataByNumber<int>(i, WDB_SkillTree.SkillClass);
            if (clas == Mathf.Pow(2,Client.ClientRole.occupation) && skillClass == skillClassId)
            {
                return CDataMgr.SkillTree.GetDataByNumber<string>(i, WDB_SkillTree.SkillClassName);
            }
        }

        return string.Empty;
    }

    /// <summary>
    /// Waits one frame before applying the current selection to the labels.
    /// </summary>
    System.Collections.IEnumerator WaitToSelectSkillClass()
    {
        yield return 0;

        SelectSkillClass();
        SelectSkill();
    }

    void SelectSkillClass()
    {

    }

    /// <summary>
    /// Splits SkillTypeDec on commas and fills label i with part i. Labels without a part are
    /// hidden and parts beyond the label count are dropped; for example, "A,B" with three labels
    /// shows two labels and hides the third.
    /// </summary>
    void SelectSkill()
    {
        var skillID = Client.RoleSkills.SelectSkillID;

        var skillEffect = CDataMgr.Skills.
			GetData(skillID, WDB_SkillTableField.SkillTypeDec).ToString();

		string[] tempArray = skillEffect.Split(new char[1] { ',' });

        for (int i = 0; i < SkillEffectLbls.Length; i++)
        {
            if (i < tempArray.Length)
            {
                GameObjectOperator.SetGameObjectActive(SkillEffectLbls[i]);
                SkillEffectLbls[i].text = tempArray[i];
            }
            else
            {
                GameObjectOperator.SetGameObjectUnActive(SkillEffectLbls[i]);
            }
        }

        string SkillTipName = CDataMgr.Skills.GetData(skillID, WDB_SkillTableField.SkillTip).ToString();
        // The tip is wrapped in parentheses and coloured; with no tip, the label is cleared.
        TipLbl.text = string.IsNullOrEmpty(SkillTipName) ? string.Empty : ColorOperation.MakeDarkPurpleColor("(" + SkillTipName + ")");
    }

    void Start()
    {
        // Starts with an empty child list so that Init is the only source of layout children; the
        // negative spacing overlaps neighbouring cells.
        SkillClassParent.childrens = new List<UILineFlowLayoutChild>();
		SkillClassParent.space = -54f;

        Init();
        RefreshUI();
        RefreshRightSkillShow();

        StartCoroutine(WaitToSelectSkillClass());
        StartCoroutine(WaitToActiveTexture());

        // Baseline for the scroll arrows in Update, read after Init has added the cells.
        mClassOrgX = SkillClassParent.transform.localPosition.x; 
    }

    /// <summary>
    /// Activates the preview texture one frame after Start.
    /// </summary>
    System.Collections.IEnumerator WaitToActiveTexture()
    {
        yield return 1;

        GameObjectOperator.SetGameObjectActive(mShowTexture);
    }

    /// <summary>
    /// Fetches the shared skill show object once from RefObject[0] of the parent's
    /// UIParentMessageContainer, and returns early when there is no parent. If the selected skill
    /// has no data, the text labels keep their old contents, but the animation still plays.
    /// </summary>
    private void RefreshRightSkillShow()
    {
        if (mSkillShow == null)
        {
            if (transform.parent == null)
            {
                return;
            }

		    var parentContainer 
                = transform.parent.gameObject.GetComponent<UIParentMessageContainer>();

            mSkillShow = parentContainer.RefObject[0];
        }

        RoleSkillData sd = Client.RoleSkills.GetSkillDataById(Client.RoleSkills.SelectSkillID);

        if (sd != null)
        {
            ExplainLbl.text = sd.GetDesc();

            // The second description appears only when the role level reaches the configured level
            // threshold.
            if (Client.ClientRole.level >= CDataMgr.GetGameConfigByIndex(181))
            {
                GameObjectOperator.SetGameObjectActive(AttachLbl);                
                AttachLbl.text = sd.GetDesc1();
            }
            else
            {
                GameObjectOperator.SetGameObjectUnActive(AttachLbl);  
            }
        }

        GameObjectOperator.SetGameObjectActive(mSkillShow);
        SkillShowController showController = mSkillShow.GetComponent<SkillShowController>();
        showController.PlaySkillAnimations(Client.RoleSkills.SelectSkillID, mUIShake);

        EasyMotion2D.Camera2D camera 
            = GameObjectOperator.GetComponentInChildren<EasyMotion2D.Camera2D>(mSkillShow);

        // Resets the preview camera's local position on every refresh.
        camera.transform.localPosition = new Vector3(0, 288.5f, -1);
    }

    /// <summary>
    /// Creates one cell per skill class, in the same order as Client.RoleSkills.Skills, so array
    /// index i and Skills[i] always refer to the same class.
    /// </summary>
    void Init()
    {
	    int skillCount = Client.RoleSkills.Skills.Count;

		m_SkillClasses = new SkillClassCellInfo[skillCount];

	    for(int i = 0; i < skillCount; i++)
	    {		
		    m_SkillClasses[i] = new SkillClassCellInfo
                (
                    -1,
			        NGUITools.AddChildNotLoseScale(SkillClassParent.gameObject, SkillClassPrefab, null)
				        .GetComponent<RoleSkillClassCell>()
			    );

            m_SkillClasses[i].ClassCell.gameObject.name = "SkillClass"+i;

            // The drag on each cell targets SkillClassParent rather than the cell itself.
            m_SkillClasses[i].ClassCell.GetComponent<UIDragObject>().target = SkillClassParent.transform;

		    m_SkillClasses[i].ClassCell.SetCell(Client.RoleSkills.Skills[i]);

			SkillClassParent.childrens.Add
                (new UILineFlowLayoutChild(m_SkillClasses[i].ClassCell.transform, false));
	    }

		// Bumps the layout's refresh counter by two before WaitToRePosCells reads the laid-out
		// positions.
		SkillClassParent.mRefreshCount += 2;
        StartCoroutine(WaitToRePosCells());
    }

    /// <summary>
    /// After one frame, records each cell's right edge and world position as slots 0..n-1 in
    /// creation order. It then disables the layout, so from then on cell positions come only from
    /// RefreshPos and StopDragSkillClass.
    /// </summary>
    System.Collections.IEnumerator WaitToRePosCells()
    {
        yield return 0;

        for (int i = 0; i < m_SkillClasses.Length; i++)
        {
            var bound = m_SkillClasses[i].ClassCell.collider.bounds;

            mXBourds.Add(bound.center.x + bound.extents.x);

            mOrgWorldPos.Add(m_SkillClasses[i].ClassCell.transform.position);
        }

        SkillClassParent.enabled = false;

        RefreshPos();
    }

    /// <summary>
    /// Classes whose last skill has a skillPos take that slot. The remaining classes get the lowest
    /// free slots in class order. For example, with four classes where class 0 has pos 2, class 1
    /// has pos 0, and classes 2 and 3 have none, the free slots are {1,3,4,5}, so class 2 gets 1
    /// and class 3 gets 3.
    /// </summary>
    void RefreshPos()
    {
        List<int> withNoIndexClasses = new List<int>();
        // The free list holds slots 0 to 5, which index mOrgWorldPos.
        List<int> freeOrgIndex = new List<int> { 0, 1, 2, 3, 4, 5 };

        for (int i = 0; i < m_SkillClasses.Length; i++)
        {
            int skillID = Client.RoleSkills.Skills[i].GetLastSkillID();
            if (skillID == -1)
            {
                withNoIndexClasses.Add(i);
                continue;
            }

            RoleSkillData skillData = Client.RoleSkills.GetSkillDataById(skillID);

            if (skillData == null || skillData.skillPos == -1)
            {
                withNoIndexClasses.Add(i);
                continue;
            }

            m_SkillClasses[i].Index = skillData.skillPos;
            freeOrgIndex.Remove(skillData.skillPos);
        }

        for (int i = 0; i < withNoIndexClasses.Count; i++)
        {
            m_SkillClasses[withNoIndexClasses[i]].Index = freeOrgIndex[0];
            freeOrgIndex.RemoveAt(0);
        }

        for (int i = 0; i < m_SkillClasses.Length; i++)
        {
            int index = m_SkillClasses[i].Index;
            m_SkillClasses[i].ClassCell.transform.position = mOrgWorldPos[index];
        }
    }

    /// <summary>
    /// Locked cells are skipped. An unlocked cell is snapped to the slot under its x. If that slot
    /// belongs to another cell, the two swap slots and equip messages go out. For example, cell A
    /// in slot 1 dropped over slot 3 held by B moves B to slot 1 and sends equip(1, B's skill),
    /// then sets A to 3 and sends equip(3, A's skill).
    /// </summary>
    void StopDragSkillClass()
    {
        for (int i = 0; i < m_SkillClasses.Length; i++)
        {
            if (!m_SkillClasses[i].ClassCell.IsUnLocked)
            {
                continue;
            }

            int index = GetIndexByWorldXPos(m_SkillClasses[i].ClassCell.transform.position.x);
            m_SkillClasses[i].ClassCell.transform.position = mOrgWorldPos[index];
            
            if (index != m_SkillClasses[i].Index)
            {
                for (int j = 0; j < m_SkillClasses.Length; j++)
                {
                    if (m_SkillClasses[j].Index == index)
                    {
                        m_SkillClasses[j].ClassCell.transform.position
                            = mOrgWorldPos[m_SkillClasses[i].Index];

                        m_SkillClasses[j].Index = m_SkillClasses[i].Index;

                        // A class with no last skill still moves but sends no equip message.
                        int j_skillID 
                            = Client.RoleSkills.Skills[j].GetLastSkillID();

                        if (j_skillID != -1)
                        {
                            CClientSendMessage.SendSkillEquip
                                (m_SkillClasses[j].Index, j_skillID);  
                        }

                        break;
                    }
                }

                m_SkillClasses[i].Index = index;

                int i_skillID 
                    = Client.RoleSkills.Skills[i].GetLastSkillID();

                if (i_skillID != -1)
                {
                    CClientSendMessage.SendSkillEquip
                        (m_SkillClasses[i].Index, i_skillID);  
                }
            }
        }
    }

    /// <summary>
    /// Maps x to a slot among the unlocked prefix. At or left of the first edge gives 0, at or
    /// right of the last unlocked edge gives maxIndex, and otherwise the slot whose edge range
    /// contains x. With edges 100, 200 and 300 and maxIndex 2, x=150 gives 1 and x=350 gives 2.
    /// </summary>
    private int GetIndexByWorldXPos(float x)
    {
        int maxIndex = GetMaxUnlockedSkillIndex();

        for (int i = 0; i <= maxIndex; i++)
        {
            if (i == 0 && x <= mXBourds[0])
            {
                return 0;
            }

            if (i == maxIndex && x >= mXBourds[i])
            {
                return i;
            }

            if (x < mXBourds[i] && x > mXBourds[i - 1])
            {
                return i;
            }
        }

        return 0;
    }

    /// <summary>
    /// Counts unlocked cells from index 0 until the first locked one and returns the index of the
    /// last unlocked cell. For example, unlocked, unlocked, locked returns 1, and a locked first
    /// cell returns -1.
    /// </summary>
    private int GetMaxUnlockedSkillIndex()
    {
        int index = 0;

        for (; index < m_SkillClasses.Length; index++)
        {
            if (! m_SkillClasses[index].ClassCell.IsUnLocked)
            {
                break;
            }
        }

        return --index;
    }



    /// <summary>
    /// Shows the skill point count and enables upgrading according to the selected skill's
    /// CanIconDisplay; without skill data, the button is left as it is.
    /// </summary>
    void RefreshUI()
    {
        m_SpNum.text = Client.RoleSkills.SkillCount.ToString();

        RoleSkillData sd = Client.RoleSkills.GetSkillDataById(Client.RoleSkills.SelectSkillID);
        if (sd != null)
        {
            SetUpgradeBtnState(sd.CanIconDisplay());
        }
    }

    void SetUpgradeBtnState(bool canUp)
    {
        // The collider is toggled together with the button so that a disabled button ignores
        // clicks.
        UpgradeBtn.enable = canUp;
        if (!canUp)
        {
            UpgradeBtn.target.spriteName = "button_gry_big";
        }

        UpgradeBtn.GetComponent<Collider>().enabled = canUp;
    }

    void RefreshSkill()
    {
        RefreshUI();
        RefreshRightSkillShow();
    }

    void OnUpdateBtn()
    {
        CClientSendMessage.SendSkillPointsRoleLevelup();
    }

    /// <summary>
    /// Each select button sets UseSkillNum to n, forwards a click to m_SetBtn and equips into
    /// position n-1.
    /// </summary>
    void OnSelectBtn_1()
    {
        Client.RoleSkills.UseSkillNum = 1;
        m_SetBtn.SendMessage("OnClick",SendMessageOptions.DontRequireReceiver);
        SelectBtn(0);
    }

    void OnSelectBtn_2()
    {
        Client.RoleSkills.UseSkillNum = 2;
        m_SetBtn.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
        SelectBtn(1);
    }

    void OnSelectBtn_3()
    {
        Client.RoleSkills.UseSkillNum = 3;
        m_SetBtn.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
        SelectBtn(2);
    }

    void OnSelectBtn_4()
    {
        Client.RoleSkills.UseSkillNum = 4;
        m_SetBtn.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
        SelectBtn(3);
    }

    void OnClose()
    {
        gameObject.transform.parent.gameObject.SetActive(false);
    }

    /// <summary>
    /// SelectSkillClassID is 1-based, hence the -1. Scans sub-skills from last to first and equips
    /// the highest one with a level above zero; for levels [2,1,0] it equips the second. If none is
    /// learned, nothing is sent.
    /// </summary>
    void SelectBtn(int pos)
    {
        var skillClassId = Client.RoleSkills.SelectSkillClassID;
        var skillList = Client.RoleSkills.Skills[skillClassId - 1].subSkills;

        int size = skillList.Count;

        for (int i = size; i > 0; i--)
        {
            if (skillList[i - 1].skill_level > 0)
            {
                CClientSendMessage.SendSkillEquip(pos, skillList[i - 1].GetID());
                break;
            }
        }
    }

    /// <summary>
    /// Refreshes the button state, spawns the floating upgrade label, and then moves the selection
    /// to a sub-skill that can level next.
    /// </summary>
    void HandleSkillUpdate()
    {
        RefreshUI();
		CreateLbL();
        SelectCell();
    }

    /// <summary>
    /// Loops over every sub-skill without stopping, so each match selects itself and raises
    /// DoSelectSkill, and the last match is the one left selected.
    /// </summary>
    public static void SelectCell()
    {
        var skillList = Client.RoleSkills.Skills[Client.RoleSkills.SelectSkillClassID - 1].subSkills;
        int size = skillList.Count;

        for (int i = 0; i < size; i++)
        {			
            if (skillList[i].CanBeNextLevel() && skillList[i].GetID() != Client.RoleSkills.SelectSkillID)
            {
                Client.RoleSkills.SelectSkillID = skillList[i].GetID();
                Client.DoSelectSkill();
            }
        }
    }

    /// <summary>
    /// Spawns the prefab label at the update button's local position under the same parent at scale
    /// 20. UpdateLbl.Init then receives a path from that position to 40 units higher.
    /// </summary>
    void CreateLbL()
    {
        Vector3 tempPos = m_UpdateBtn.transform.localPosition;

        GameObject kAttachGameObject = UnityEngine.Object.Instantiate(PrefabLblUpdate, tempPos, Quaternion.identity) as GameObject;

        Transform kGameObjectTransform = kAttachGameObject.transform;

        kGameObjectTransform.parent = m_UpdateBtn.transform.parent;
        kGameObjectTransform.localPosition = tempPos;
        kGameObjectTransform.localScale = 20 * Vector3.one; 

        UILabel nameLbl = kAttachGameObject.GetComponent<UILabel>();

		nameLbl.text = string.Format(CDataMgr.GetText(EClientText.E_CT_8388));

        var title = kAttachGameObject.GetComponent<UpdateLbl>();
        var orgPos = new Vector3(tempPos.x, tempPos.y, tempPos.z);
        var endPos = new Vector3(orgPos.x, orgPos.y + 40, orgPos.z);

        title.Init(orgPos, endPos);
    }


    /// <summary>
    /// Shifts the class row left by one cell width over 0.2 seconds. The tween is configured and
    /// disabled first, and its finish callback is routed to OnTweenPositionFinish on this object.
    /// </summary>
    void OnNextBtn()
    {
        var tpos = GameObjectOperator.GetOrAddComponent<TweenPosition>(SkillClassParent.gameObject);
        tpos.callWhenFinished = "OnTweenPositionFinish";
        tpos.eventReceiver = gameObject;
        tpos.enabled = false;

        var pos = SkillClassParent.transform.localPosition;
        pos.x -= ClassCellWidth;

        TweenPosition.Begin(SkillClassParent.gameObject, 0.2f, pos);
    } 

    /// <summary>
    /// Mirror of OnNextBtn that shifts the row right by one cell width.
    /// </summary>
    void OnPreBtn()
    {
        var tpos = GameObjectOperator.GetOrAddComponent<TweenPosition>(SkillClassParent.gameObject);
        tpos.callWhenFinished = "OnTweenPositionFinish";
        tpos.eventReceiver = gameObject;
        tpos.enabled = false;

        var pos = SkillClassParent.gameObject.transform.localPosition;
        pos.x += ClassCellWidth;

        TweenPosition.Begin(SkillClassParent.gameObject, 0.2f, pos);
    }

    /// <summary>
    /// Pulls the row back inside the parent panel's bounds after each tween.
    /// </summary>
    void OnTweenPositionFinish()
    {
        var panel = SkillClassParent.transform.parent.GetComponent<UIPanel>();
        var b = NGUIMath.CalculateRelativeWidgetBounds(panel.cachedTransform, SkillClassParent.transform);
        panel.ConstrainTargetToBounds(SkillClassParent.transform, ref b, false);
    }

    /// <summary>
    /// The previous arrow shows once the row has moved more than half a cell left of its start, and
    /// the next arrow hides after 1.5 cells. Starting at 0, x=-70 shows both arrows, x=-190 shows
    /// only the previous arrow, and x=0 shows only the next arrow.
    /// </summary>
    void Update()
    {
        float x = SkillClassParent.transform.localPosition.x;

        if (x < mClassOrgX - ClassCellWidth / 2f)
        {
            GameObjectOperator.SetGameObjectActive(m_PreClassBtn);
        }
        else
        {
            GameObjectOperator.SetGameObjectUnActive(m_PreClassBtn);
        }

        if (x > mClassOrgX - ClassCellWidth * 1.5f)
        {
            GameObjectOperator.SetGameObjectActive(m_NextClassBtn);
        }
        else
        {
            GameObjectOperator.SetGameObjectUnActive(m_NextClassBtn);
        }
    }






    void OnReset()
    {
        // GameConfig rows 0 and 1 hold the reset cost and the required level.
        int ResetCost = CDataMgr.GameConfig.GetDataByNumber<int>(0, WDB_GameConfig.Param);
        int ResetNeedLevel = CDataMgr.GameConfig.GetDataByNumber<int>(1, WDB_GameConfig.Param);

        // Below the required level, a message with the level requirement is shown, and its
        // callback sends the reset request.
        if (Client.ClientRole.level < ResetNeedLevel)
        {
            string Msg = CDataMgr.GetText(EClientText.E_CT_11010);
            Msg += Environment.NewLine;
            Msg += string.Format(CDataMgr.GetText(EClientText.E_CT_11011), ResetNeedLevel); 

            var messageBox = new MessageBox();
            messageBox.Show(Msg, gameObject,
            () =>
            {
                CClientSendMessage.SendSkillPointsReset();
            }
            );
        }
        else
        {
            // Otherwise, one of the configured reset item is needed. Without it, the message names
            // the item and cost and routes through CheckToShowPayUI before resetting. With it, a
            // confirmation message resets directly.
            int ItemID = CDataMgr.GetGameConfigByIndex(105);

            if (!ClientOperator.CheckItemIsEnough(ItemID, 1))
            {
                string almostNotEnoughMsg
                    = string.Format
                        (
                            new CItem(ItemID, 0).GetColorName() +
                            CDataMgr.GetText(40310) + ","
                            + CDataMgr.GetText(EClientText.E_CT_3023),
                            ResetCost,
                            CDataMgr.GetText(40366)
                        );

                MessageBox.JustShow(almostNotEnoughMsg,
              () =>
              {
                  ClientOperator.CheckToShowPayUI(ResetCost, () =>
                  {
                      CClientSendMessage.SendSkillPointsReset(); 
                  }, false);
              }
              );
            }
            else
            {
                string msg = string.Format(CDataMgr.GetText(40311), 1, new CItem(ItemID, 0).GetColorName())
                            + CDataMgr.GetText(40366);

                MessageBox.JustShow(msg, () =>
                {
                    CClientSendMessage.SendSkillPointsReset();
                });
            }
        }
    }
}
