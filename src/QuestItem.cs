/*
 * Drives one expandable quest row in a table view: OnEnable resets it to the collapsed height, and
 * then InitItem, InitDailyActivityQuest or InitNextCanAcceptableQuest fill its labels and button.
 * A click on a quest row starts a TweenScale on the back sprite. While the tween grows or shrinks,
 * Update copies the back's scaled height into the table cell and the box collider. It also hides
 * detail objects that fall below the back's bottom edge. The tween's finish callbacks, OnPadded
 * and OnShrinked, set the final state, and the delegate fields report size, expand, collapse and
 * disable events to the owner with this cell.
 */
using UnityEngine;
using Object = UnityEngine.Object;


public class QuestItem : MonoBehaviour
{
    public UISlicedSprite m_Back;
    public UILabel m_Button;
    public UILabel m_QuestName;
    public UILabel m_RequestTitle;
    public UILabel m_AwardTitle;
    public UILabel m_Request;
    public UILabel m_Award;
    public UISprite m_Line1;
    public UISprite m_Line3;

    public GuideViewController m_GuideViewController;
    public QuestUI m_QuestUI;


    private BoxCollider m_Collider;
    /// <summary>
    /// Holds the six detail objects shown only when expanded. Awake fills it, and SetUIVisible and
    /// UpdateUIState toggle it.
    /// </summary>
    private GameObject[] m_UIObjects;
    private LKUITableViewCell mTableViewCell;
    private Quest m_Quest;
    public DailyActivityQuest m_ActivityQuest;
    private Transform mBackTransform;

    /// <summary>
    /// Called each time FitCellToBack recalculates the height, so the owner can restack the other
    /// cells.
    /// </summary>
    public QuestUI.QuestItemSizeChanging itemSizeChanging;
    public QuestUI.QuestItemDisable itemDisable;

    public QuestUI.QuestItemOnPadded itemOnPadded;
    public QuestUI.QuestItemOnShrinked itemOnShrinked;

    /// <summary>
    /// The back's y scale in the collapsed and expanded states. OnEnable also writes shrinkedScaleY
    /// straight into the cell and collider height.
    /// </summary>
    public float shrinkedScaleY = 100;
    public float paddedScaleY = 240;

    /// <summary>
    /// Update acts only in Padding, Padded or Shrinking, so a fresh cell stays idle until clicked.
    /// </summary>
    private ItemPaddingState mCurrentState = ItemPaddingState.Shrinked;

    #region build-in methods
    void Awake()
    {
        // These references are cached here because Unity runs Awake before the first OnEnable,
        // which uses them.
        m_Collider = collider as BoxCollider;

        mTableViewCell = GetComponent<LKUITableViewCell>();
        mBackTransform = m_Back.transform;
        m_UIObjects = new GameObject[6];
        m_UIObjects[0] = m_RequestTitle.gameObject;
        m_UIObjects[1] = m_AwardTitle.gameObject;
        m_UIObjects[2] = m_Request.gameObject;
        m_UIObjects[3] = m_Award.gameObject;
        m_UIObjects[4] = m_Line1.gameObject;
        m_UIObjects[5] = m_Line3.gameObject;
    }

    void Start()
    {
        MoveDown();
    }

    private void MoveDown()
    {
        // Runs once from Start, so it does not shift children again on later enables. Every child
        // moves 10 units down except those whose name contains "SlicedSprit", which leaves the
        // back sprite where it is.
        int childCount = transform.GetChildCount();
        for (int i = 0; i < childCount; ++i)
        {
            Transform child = transform.GetChild(i);
            if (child.gameObject.name.Contains("SlicedSprit"))
            {
                continue;
            }
            
            child.localPosition += new Vector3(0, -10, 0);
           
        }
    }

    void OnEnable()
    {
        // init item
        mCurrentState = ItemPaddingState.Shrinked;
        // Clearing the quest makes IsActivityCell true until InitItem stores a non-null quest.
        m_Quest = null;
        SetUIVisible(false);

        Vector3 localScale = m_Back.transform.localScale;
        // Resets the height to the collapsed size. The collider center sits at minus half the
        // height, so the collider hangs down from the top. For example, 100 gives size 100 and
        // center -50.
        m_Back.transform.localScale = new Vector3(localScale.x, shrinkedScaleY, localScale.z);
        mTableViewCell.cellSize = new Vector2(mTableViewCell.cellSize.x, shrinkedScaleY);
        m_Collider.size = new Vector3(m_Collider.size.x, shrinkedScaleY, m_Collider.size.z);
        m_Collider.center = new Vector3(m_Collider.center.x, shrinkedScaleY * (-0.5f), m_Collider.center.z);

        TweenScale tweener = mBackTransform.GetComponent<TweenScale>();

        // Stops a tween left running from before the cell was disabled, so it cannot keep scaling
        // over the reset size.
        if (tweener != null && tweener.enabled)
        {
            tweener.enabled = false;
        }
    }

    void OnDisable()
    {
        if (itemDisable != null)
        {
            itemDisable(mTableViewCell);
        }
    }
    #endregion


    #region public methods
    public void InitItem(Quest quest, ItemPaddingState state)
    {
        // The state is stored before the null check, so a null quest still keeps the requested
        // state.
        m_Quest = quest;
        mCurrentState = state;

        if (m_Quest == null)
        {
            UnityEngine.Debug.Log("Quest data is null");
            return;
        }

        Init();
    }

    public void InitDailyActivityQuest(DailyActivityQuest dailyQuest)
    {
        if (dailyQuest == null)
        {
            // With no daily quest, the row shows a hint about the next main quest instead.
            InitNextCanAcceptableQuest();
            return;
        }

        m_ActivityQuest = dailyQuest;

        InitDailyActivityQuest();
    }

    public void InitNextCanAcceptableQuest()
    {
        string strText = string.Empty;
        // Picks one of three texts: no further main quest, a level requirement with the level and
        // name, or a power requirement with the power and name.
        Quest quest = Client.QuestMgr.GetNextUnAccpteQuest(QuestType.QT_Main);
        if (quest == null)
        {
            strText = string.Format(CDataMgr.GetText(EClientText.E_CT_3025));
        }
        else
        {
            int lv = quest.GetAcceptableLv();
            if (Client.ClientRole.level < lv)
            {
                strText = string.Format(CDataMgr.GetText(EClientText.E_CT_3024), lv, quest.Name);
            }
            else
            {
                strText = string.Format(CDataMgr.GetText(EClientText.E_CT_3316), quest.GetAcceptablePower(), quest.Name);
            }
        }

        m_QuestName.text = " " + strText;

        // Hides the button's parent. InitDailyActivityQuest and Init make it active again.
        GameObjectOperator.SetGameObjectUnActive(m_Button.transform.parent);
    }

    private void InitDailyActivityQuest()
    {
        if (m_ActivityQuest == null)
        {
            return;
        }

        GameObjectOperator.SetGameObjectActive(m_Button.transform.parent);
        m_QuestName.text = m_ActivityQuest.QuestName + ": " + m_ActivityQuest.Desc;

        if (!m_ActivityQuest.IsDone)
        {
            // The button is clickable only while the activity is not done.
            m_Button.text = CDataMgr.GetText(40326);
            m_Button.transform.parent.GetComponent<UIImageButton>().enable = true;
        }
        else
        {
            m_Button.text = CDataMgr.GetText(5200);
            m_Button.transform.parent.GetComponent<UIImageButton>().enable = false;
        }
    }
    #endregion


    #region private methods
    void Update()
    {
        // Runs only while Padding, Padded or Shrinking. It recomputes the height from the back's scaled size
        // every frame, so the table can re-stack neighbours while the tween grows or shrinks.
        if (mCurrentState == ItemPaddingState.Padding || mCurrentState == ItemPaddingState.Padded || mCurrentState == ItemPaddingState.Shrinking)
        {
            // change the tableView cell's height
            // update the collider's size and anchore point
            FitCellToBack();

            // While the back changes size, detail objects below its bottom edge are hidden so they
            // do not show outside it.
            UpdateUIState();
        }
    }

    /// <summary>
    /// Sets the cell height and the collider from the back's scaled size and tells the table.
    /// </summary>
    void FitCellToBack()
    {
        // Height is relativeSize.y times the y scale. For example, a relativeSize.y of 1 and a
        // scale of 240 gives 240. The collider center is again minus half of that.
        float backSize = m_Back.relativeSize.y * mBackTransform.localScale.y;
        mTableViewCell.cellSize.y = backSize;
        m_Collider.size = new Vector3(m_Collider.size.x, backSize, m_Collider.size.z);
        m_Collider.center = new Vector3(m_Collider.center.x, backSize * (-0.5f), m_Collider.center.z);

        if (itemSizeChanging != null)
        {
            itemSizeChanging(mTableViewCell);
        }
    }

    private bool IsActivityCell
    {
        get
        {
            // The expression is true whenever m_Quest is null, whatever m_ActivityQuest holds.
            return ((m_ActivityQuest != null && m_Quest == null) || (m_ActivityQuest == null && m_Quest == null));
        }
    }

    void OnClick()
    {
        // Activity and hint rows do not expand or collapse.
        if (IsActivityCell)
        {
            return;
        }

        OnClickFun();
    }

    void OnClickFun()
    {
        // Clicks while Padding or Shrinking fall to default and are ignored until the tween
        // finishes.
        switch (mCurrentState)
        {
            case ItemPaddingState.Padded:
                if (itemOnShrinked != null)
                {
                    itemOnShrinked(mTableViewCell);
                }

                mCurrentState = ItemPaddingState.Shrinking;
                // Starts a 0.5 s tween from paddedScaleY, whatever the current scale is. When it
                // finishes, the tween sends "OnShrinked" to this game object.
                TweenScale shrinkTweener = UITweener.Begin<TweenScale>(m_Back.gameObject, 0.5f);
                shrinkTweener.from = new Vector3(mBackTransform.localScale.x, paddedScaleY, mBackTransform.localScale.z);
                shrinkTweener.to = new Vector3(mBackTransform.localScale.x, shrinkedScaleY, mBackTransform.localScale.z);
                shrinkTweener.callWhenFinished = "OnShrinked";
                shrinkTweener.eventReceiver = gameObject;

                break;
            case ItemPaddingState.Shrinked:
                if (itemOnPadded != null)
                {
                    itemOnPadded(mTableViewCell);
                }

                // Padding makes Update start resizing the cell from the next frame. The tween
                // later calls OnPadded to settle the state.
                mCurrentState = ItemPaddingState.Padding;
                TweenScale paddingTweener = UITweener.Begin<TweenScale>(m_Back.gameObject, 0.5f);
                paddingTweener.from = new Vector3(mBackTransform.localScale.x, shrinkedScaleY, mBackTransform.localScale.z);
                paddingTweener.to = new Vector3(mBackTransform.localScale.x, paddedScaleY, mBackTransform.localScale.z);
                paddingTweener.eventReceiver = gameObject;
                paddingTweener.callWhenFinished = "OnPadded";

                break;
            default:
                break;
        }
    }

    private void CloseBattleMap()
    {
        GameObject exitObject = GameObject.Find("BattleMapExit");
        if (exitObject != null)
        {
            OpenMultiUI openMul = exitObject.GetComponent<OpenMultiUI>();

            // Closes the battle map by sending OnClick to its exit object. Nothing happens if that
            // object is absent.
            openMul.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
        }
    }

    void OnButtonClick()
    {
        if (IsActivityCell)
        {
            // Activity rows open ActivityUI with the activity's ID instead of routing by quest
            // state.
            Client.DoOpenUI(m_ActivityQuest.ID, "ActivityUI");
            return;
        }

        CityControl cc = CityControl.GetCitySceneControl();
        switch (m_Quest.State)
        {
            // Acceptable and Finishable quests both close the battle map and walk to the accept or
            // finish NPC. Walking is skipped when there is no city control.
            case QuestState.QS_Acceptable:
                CloseBattleMap();
                if (cc != null)
                {
                    cc.GoToNpc(m_Quest.AccecptNPC);
                }
                break;
            case QuestState.QS_Finishable:
                CloseBattleMap();
                if (cc != null)
                {
                    cc.GoToNpc(m_Quest.FinishNPC);
                }
                break;
            case QuestState.QS_Accepted:
                if (m_Quest.Direct == -1)
                {
                }
                else if (m_Quest.Direct == -2 || m_Quest.Direct == -3)
                {
                }
                else if (m_Quest.Direct < 1000)     //打开对应的ui
                {
                    m_GuideViewController.OpenDiscussCenter(m_Quest.Direct);
                }
                else
                {
                    if (cc != null)
                    {
                        Client.QuestMgr.BattleMapGuid = m_Quest.ID;
                        cc.GoToBattle();
                    }
                }
                break;
            default:
                Debug.Log("error");
                break;
        }

        // The quest UI is closed after every branch, including the default.
        m_QuestUI.SendMessage("OnClose", SendMessageOptions.DontRequireReceiver);
    }

    CityControl GetCitySceneControl()
    {
        return CityControl.mSelf;
    }

    void Init()
    {
        // Re-activates the button that InitNextCanAcceptableQuest may have hidden on this reused
        // cell.
        GameObjectOperator.SetGameObjectActive(m_Button.transform.parent);
        m_Button.transform.parent.GetComponent<UIImageButton>().enable = true;

        string strQuestName = m_Quest.Name;
        // Main, branch and gang quests get a type prefix. Any other type keeps its bare name.
        if (m_Quest.Type == QuestType.QT_Main)
        {
            strQuestName = CDataMgr.GetText(EClientText.E_CT_3013) + strQuestName;
        }
        else if (m_Quest.Type == QuestType.QT_Branch)
        {
            strQuestName = CDataMgr.GetText(EClientText.E_CT_3014) + strQuestName;
        }
        else if (m_Quest.Type == QuestType.QT_Gang)
        {
            strQuestName = CDataMgr.GetText(30049) + strQuestName;
        }

        strQuestName = ColorOperation.MakeGreenColor(strQuestName);
        m_QuestName.text = strQuestName + ": " + m_Quest.Target;
        // The bracketed hex and "[-]" tags color each NPC name and then restore the previous
        // color.
        m_Request.text = CDataMgr.GetText(EClientText.E_CT_3001) + "[e3bf8f]" + m_Quest.AcceptNPCName + "[-]" + "   " + CDataMgr.GetText(EClientText.E_CT_3002) + "[e3bf8f]" + m_Quest.FinishNPCName + "[-]" + "\n" + m_Quest.Target;
        m_Award.text = m_Quest.AwardText;
        // States not listed here leave the button text as it was.
        switch (m_Quest.State)
        {
            case QuestState.QS_Accepted:
                m_Button.text = CDataMgr.GetText(40326);
                break;
            case QuestState.QS_Finishable:
                m_Button.text = CDataMgr.GetText(EClientText.E_CT_3008);
                break;
            case QuestState.QS_Acceptable:
                m_Button.text = CDataMgr.GetText(EClientText.E_CT_3009);
                break;
        }

        // An item that should already be expanded gets its full height at once, with no tween.
        // Other states leave the size as it is.
        if (mCurrentState == ItemPaddingState.Padded)
        {
            SetUIVisible(true);
            Vector3 localScale = m_Back.transform.localScale;
            m_Back.transform.localScale = new Vector3(localScale.x, paddedScaleY, localScale.z);

            mTableViewCell.cellSize = new Vector2(mTableViewCell.cellSize.x, m_Back.relativeSize.y * mBackTransform.localScale.y);
            m_Collider.size = new Vector3(m_Collider.size.x, m_Back.relativeSize.y * mBackTransform.localScale.y, m_Collider.size.z);
            m_Collider.center = new Vector3(m_Collider.center.x, m_Back.relativeSize.y * mBackTransform.localScale.y * (-0.5f), m_Collider.center.z);
        }
    }

    void OnPadded()
    {
        mCurrentState = ItemPaddingState.Padded;
        SetUIVisible(true);
    }

    void OnShrinked()
    {
        mCurrentState = ItemPaddingState.Shrinked;
        SetUIVisible(false);
        // Update stops running once the state is Shrinked. This last fit is what passes the final
        // collapsed height to the table.
        FitCellToBack();
    }

    void SetUIVisible(bool bVisible)
    {
        foreach (GameObject obj in m_UIObjects)
        {
            if (obj.activeSelf != bVisible)
            {
                obj.SetActive(bVisible);
            }
        }
    }

    private void UpdateUIState()
    {
        // If SpriteBack's anchore point is on the bottom
        float limit = mBackTransform.localPosition.y - m_Back.relativeSize.y * mBackTransform.localScale.y;
        foreach (GameObject obj in m_UIObjects)
        {
            float objEndHeight = obj.transform.localPosition.y;

            
            UIWidget uiWidget = obj.GetComponent<UIWidget>();
            if (uiWidget != null)
            {
                objEndHeight -= uiWidget.relativeSize.y * uiWidget.transform.localScale.y;
            }

            if (objEndHeight < limit)
            {
                if (obj.active)
                {
                    obj.SetActive(false);
                }
            }
            else
            {
                if (!obj.active)
                {
                    obj.SetActive(true);
                }
            }
        }
    }
    #endregion
}
