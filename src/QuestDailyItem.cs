/*
 * Renders one row of the daily-quest table view. With a null quest the row is the header, showing
 * today's count against the daily limit. With a quest it shows the name, target, awards and the
 * buttons allowed in the quest's state. The background grows from shrinkedScaleY to paddedScaleY,
 * and the table cell's height is kept equal to the background's drawn height so the table can lay
 * rows out again. OnEnable resets everything, so a recycled cell starts from the shrunk
 * header-less state before InitItem fills it.
 */
using UnityEngine;
using System.Collections.Generic;

public class QuestDailyItem : MonoBehaviour
{
    public UISlicedSprite m_Back;
    public UISlicedSprite m_BackGround;
    public UILabel m_TodayCount;
    public UILabel m_QuestName;
    public GameObject m_AwardsParent;
    public UILabel m_Award;
	public UILabel m_Award2;
    public UILabel m_QuestDesc;
    public GameObject m_DiamondBtn = null;
    public GameObject m_AbandonBtn;
    public GameObject m_AcceptBtn;
	public GameObject m_QuestUI;
    /// <summary>
    /// Star objects created by DisplayStar, kept so DestoryAllStar can remove every one of them.
    /// </summary>
    HashSet<QuestStarDisplay> stars;
    GameObject starPrefab;

    Quest m_Quest;

    LKUITableViewCell mTableViewCell;
    Transform mBackGroundTransform;

    public QuestUI.QuestItemSizeChanging itemSizeChanging;
    public QuestUI.QuestItemDisable itemDisable;

    public float paddedScaleY = 170f;
    public float shrinkedScaleY = 100f;

    void Awake()
    {
        mTableViewCell = GetComponent<LKUITableViewCell>();
        mBackGroundTransform = m_BackGround.transform;
        stars = new HashSet<QuestStarDisplay>();
        // DontSave keeps these created rows out of saved scenes.
        gameObject.hideFlags = HideFlags.DontSave;
    }

    void Start()
    {
        // Shifts the content down 10 units once per object, skipping any child whose name contains
        // "Border".
        MoveDown();
    }

    void MoveDown()
    {
        int count = transform.GetChildCount();
        for (int i = 0; i < count; ++i)
        {
            Transform child = transform.GetChild(i);
            if (child.gameObject.name.Contains("Border"))
            {
                continue;
            }
            child.localPosition += new Vector3(0, -10, 0);
        }
    }

    void OnEnable()
    {
        // OpenAll runs before Layout, so every element starts visible. Layout then hides the
        // elements that do not apply, which removes anything left hidden by the row's previous
        // use.
        OpenAll();
        DestoryAllStar();
        m_Quest = null;

        m_BackGround.MakePixelPerfect();
        mBackGroundTransform.localScale = new Vector3(mBackGroundTransform.localScale.x, shrinkedScaleY, mBackGroundTransform.localScale.z);
        Layout(false);
        // The cell size is set straight to shrinkedScaleY, without multiplying by relativeSize as
        // Update and OnPadded do.
        this.mTableViewCell.cellSize = new Vector2(this.mTableViewCell.cellSize.x, shrinkedScaleY);
        mCurrentItemPaddingState = ItemPaddingState.Shrinked;

        // Stops any scale tween left running from earlier use, so it cannot change the new row's
        // background.
        TweenScale ts = m_BackGround.GetComponent<TweenScale>();
        if (ts != null)
        {
            ts.enabled = false;
        }

        Client.Instance.DailyQuestRefresh += RefreshQuestStar;
    }

    void OnDisable()
    {
		if (itemDisable != null)
		{
			// Tells the owner that this cell went away, so it can update the table.
			itemDisable(this.mTableViewCell);
		}
        Client.Instance.DailyQuestRefresh -= RefreshQuestStar;
    }

    void OnDestroy()
    {
    }

    public void InitItem(Quest quest,bool isListFirstInit)
    {
        // A null quest turns the row into the header.
        if (quest == null)
        {
            m_Quest = null;
            InitHeader();
            return;
        }

        m_Quest = quest;
        InitItem(isListFirstInit);
    }

    

    void InitHeader()
    {
        Layout(true);
        string className = CDataMgr.GetText(EClientText.E_CT_3017) + "\n" + CDataMgr.GetText(40327);
        // Fills the joined header text with two arguments: today's daily-quest count and the
        // per-day count.
        if (className != null)
        {
            int todayCount = Client.QueryDayCountByType(DayCountEnum.DC_DAILY_QUEST);
            int countPerDay = Client.QueryDayCountByType(DayCountEnum.DC_DAILY_QUEST_COUNT);
            m_TodayCount.text = string.Format(className, todayCount, countPerDay);
        }
    }

    void OnGoBtn()
    {
        // Looks up the ItemGain row whose EveryDayQuestId matches this quest. With no match the
        // button does nothing.
        WDBSheetLine setting = CDataMgr.GetRightMatchLine(CDataMgr.ItemGain, WDB_ItemGain.EveryDayQuestId, m_Quest.ID);
        if (setting == null)
        {
            return;
        }

        ItemGetHintCell.DoItemGetHintAction(setting, null);
    }

    void Update()
    {
        // While the grow tween runs, the cell height follows the background each frame: scale y
        // times relativeSize y. itemSizeChanging then lets the table reposition the rows below.
        if (mCurrentItemPaddingState == ItemPaddingState.Padding)
        {
            mTableViewCell.cellSize = new Vector2(mTableViewCell.cellSize.x, mBackGroundTransform.localScale.y * m_BackGround.relativeSize.y);
            if (itemSizeChanging != null)
            {
                itemSizeChanging(this.mTableViewCell);
            }
        }
    }

    void InitItem(bool isFirstInit)
    {
        Layout(false);
        // Target is refreshed before it is read, so the description shows current progress.
        m_Quest.RefreshDailyQuestTarget();
        m_QuestDesc.text = m_Quest.Target;

        // Acceptable quests show the single award text. Accepted and finishable quests switch to
        // the double text, and the diamond button label differs between those two states.
        string text = CDataMgr.GetText(8276) + m_Quest.DailyAwardText;
        switch (m_Quest.State)
        {
            case QuestState.QS_Accepted:
                text = CDataMgr.GetText(8276) + m_Quest.DailyAwardTextDouble;
                ChangeQuestName(m_Quest.Name, true);
                m_AcceptBtn.SetActive(false);
                m_DiamondBtn.GetComponentsInChildren<UILabel>(true)[0].text = CDataMgr.GetText(8144);
                break;
            case QuestState.QS_Finishable:
                text = CDataMgr.GetText(8276) + m_Quest.DailyAwardTextDouble;
                ChangeQuestName(m_Quest.Name, true);
                m_AcceptBtn.SetActive(false);
                m_DiamondBtn.GetComponentsInChildren<UILabel>(true)[0].text = CDataMgr.GetText(3008);
                break;
            case QuestState.QS_Acceptable:
                ChangeQuestName(m_Quest.Name, false);
                break;
        }
        m_Award.text = text;
		m_Award2.text = "x" + WDB_Daily.GetDailyFlower(Client.ClientRole.level).ToString();
        // Goes straight to the final grown size without a tween. This needs m_Quest to be set,
        // because OnPadded reads its state.
        OnPadded();
    }

    /// <summary>
    /// In both modes the diamond and abandon buttons are hidden; OnPadded decides later whether
    /// they show.
    /// </summary>
    public void Layout(bool isTop)
    {
        if (isTop)
        {
            GameObjectOperator.SetGameObjectUnActive(m_QuestName);
            GameObjectOperator.SetGameObjectUnActive(m_QuestDesc);
            GameObjectOperator.SetGameObjectUnActive(m_AwardsParent);
            GameObjectOperator.SetGameObjectUnActive(m_AcceptBtn);
            GameObjectOperator.SetGameObjectActive(m_TodayCount);
        }
        else
        {
            GameObjectOperator.SetGameObjectUnActive(m_TodayCount);
        }

        GameObjectOperator.SetGameObjectUnActive(m_DiamondBtn);
        GameObjectOperator.SetGameObjectUnActive(m_AbandonBtn);
    }
    void OpenAll()
    {
        GameObjectOperator.SetGameObjectActive(m_QuestName);
        GameObjectOperator.SetGameObjectActive(m_QuestDesc);
        GameObjectOperator.SetGameObjectActive(m_AwardsParent);
        GameObjectOperator.SetGameObjectActive(m_AcceptBtn);
        GameObjectOperator.SetGameObjectActive(m_TodayCount);
        GameObjectOperator.SetGameObjectActive(m_DiamondBtn);
        GameObjectOperator.SetGameObjectActive(m_AbandonBtn);
    }
    void PaddedDailyQuest()
    {
        m_BackGround.MakePixelPerfect();
        // The background is reset to the shrunk height first, so the tween always grows from
        // shrinkedScaleY to paddedScaleY over 0.5 s.
        mBackGroundTransform.localScale = new Vector3(mBackGroundTransform.localScale.x, shrinkedScaleY, mBackGroundTransform.localScale.z);
        // Setting Padding lets Update track the cell height while the tween runs.
        mCurrentItemPaddingState = ItemPaddingState.Padding;
        TweenScale trans = UITweener.Begin<TweenScale>(m_BackGround.gameObject, 0.5f);
        trans.from = mBackGroundTransform.localScale;
        trans.to = new Vector3(mBackGroundTransform.localScale.x, paddedScaleY, mBackGroundTransform.localScale.z);
        trans.eventReceiver = this.gameObject;
        // The tween calls OnPadded by name on this object when it finishes, which fixes the final
        // size and the buttons.
        trans.callWhenFinished = "OnPadded";
    }

    void OnPadded()
    {
        mCurrentItemPaddingState = ItemPaddingState.Padded;
        m_BackGround.MakePixelPerfect();
        mBackGroundTransform.localScale = new Vector3(mBackGroundTransform.localScale.x, paddedScaleY, mBackGroundTransform.localScale.z);
        // The cell height equals the drawn height of the background at its full padded scale.
        mTableViewCell.cellSize.y = m_BackGround.relativeSize.y * mBackGroundTransform.localScale.y;
        m_AcceptBtn.gameObject.SetActive(false);
        // A finishable quest cannot be abandoned and always gets the diamond button. Otherwise the
        // diamond button needs VIP CanTaskDone, and abandon is offered.
        if (m_Quest.State == QuestState.QS_Finishable)
        {
            m_AbandonBtn.gameObject.SetActive(false);
            m_DiamondBtn.gameObject.SetActive(true);
        }
        else
        {
            if (Client.VipMgr.Vip.CanTaskDone == true)
            {
                m_DiamondBtn.gameObject.SetActive(true);
            }
			if (Client.VipMgr.Vip.CanTaskFull)
			{

			}
            m_AbandonBtn.gameObject.SetActive(true);
        }
    }

    void OnAcceptBtnClick()
    {
        bool param = true;
        // Only one daily quest may be accepted or finishable at a time. If any such quest exists,
        // a system message is shown instead of accepting.
        foreach (int questId in Client.QuestMgr.DailyQuests)
        {
            Quest quest = Client.QuestMgr.GetQuest(questId);
            if (quest.State == QuestState.QS_Accepted || quest.State == QuestState.QS_Finishable)
            {
                param = false;
                break;
            }
        }
        if (param)
        {
            Client.QuestMgr.AcceptedDailyQuest(m_Quest.ID);
        }
        else
        {
            Client.ShowSystemText(EClientText.E_CT_3021);
        }
    }

    void OnDiamondBtnClick()
    {
        // Opens the finish window under the grandparent of this row, places it, and hands it this
        // quest. SetQuestData is called last, after the window is positioned.
        GameObject window = NGUITools.AddChildByPath("DailyQuestBuy", gameObject.transform.parent.parent.gameObject);
        DailyQuestBuyController controller = window.GetComponent<DailyQuestBuyController>();
        controller.transform.localPosition = new Vector3(24f, -26f, -8f);
        controller.SetQuestData(m_Quest);
    }

    void OnAbandonBtnClick()
    {
        // Only an accepted quest can be abandoned; in any other state the click is ignored.
        if (m_Quest.State == QuestState.QS_Accepted)
        {
            Client.QuestMgr.AbandonDailyQuest(m_Quest.ID);
        }
    }

    void OnRefreshBtnClick()
    {
		// The item used for refreshing comes from game config entry 70.
		int itemId = CDataMgr.GetGameConfigByIndex(70);
        
        // Without the item, the prompt offers a refresh for RefreshDailyCoin coins. After
        // confirming, the refresh is sent only if the role has that many coins; otherwise a system
        // message is shown.
        if (!ClientOperator.CheckItemIsEnough(itemId, 1, false, null))
        {
			MessageBox window = new MessageBox();
            string refreshString = string.Format(new CItem(itemId, 0).GetName() + CDataMgr.GetText(40310) + "," + CDataMgr.GetText(EClientText.E_CT_3023),CPlayerConfig.RefreshDailyCoin, CDataMgr.GetText(EClientText.E_CT_3022));
            window.Show(refreshString, this.gameObject, () =>
			{
				if (Client.ClientRole.coin < CPlayerConfig.RefreshDailyCoin)
				{
					Client.ShowSystemText(EClientText.E_CT_5205);
				}
				else
				{
					Client.QuestMgr.RefreshDailyQuest(m_Quest.ID);
				}
                
			}, null);
        }
        else
        {
			MessageBox window = new MessageBox();
			// With the item, the prompt names a count of 1 of it, and confirming sends the refresh
			// at once.
			string refreshText = string.Format(CDataMgr.GetText(40311),1 , new CItem(itemId, 0).GetName()) + CDataMgr.GetText(3022);            
            window.Show(refreshText, this.gameObject, () =>
            {
                Client.QuestMgr.RefreshDailyQuest(m_Quest.ID);
            }, null);
        }
    }

    /// <summary>
    /// Handles the DailyQuestRefresh event but uses only questId; rows showing other quests ignore
    /// it. The matching row refreshes its award and target text and hides abandon once the quest
    /// becomes finishable.
    /// </summary>
    void RefreshQuestStar(int questId, int state, int level)
    {
        if (m_Quest != null && m_Quest.ID == questId)
        {
            m_Award.text = CDataMgr.GetText(8276) + m_Quest.DailyAwardTextDouble;
            m_Quest.RefreshDailyQuestTarget();
            m_QuestDesc.text = m_Quest.Target;
            if (m_Quest.State == QuestState.QS_Finishable)
            {
                m_AbandonBtn.gameObject.SetActive(false);
            }
        }
    }

    void ChangeQuestName(string name, bool accepting)
    {
        // Wraps the name in an NGUI colour tag, then appends one of two texts depending on whether
        // CheckFinishable passes.
        m_QuestName.text = "[6fff20]" + name + "[-]";
        if (m_Quest == null)
        {
            return;
        }
        
        // 查完成情况
        if (m_Quest.CheckFinishable())
        {
            m_QuestName.text += string.Format(CDataMgr.GetText(40328), CDataMgr.GetText(5200));
            return;
        }
        m_QuestName.text += CDataMgr.GetText(EClientText.E_CT_3019);
    }

    void DisplayStar(int limitNum)
    {
        // A limit above MaxQuestStar leaves the existing stars untouched.
        if (limitNum > CPlayerConfig.MaxQuestStar)
        {
            return;
        }

        DestoryAllStar();

        if (starPrefab == null)
        {
            // The prefab is loaded only on first use, then reused.
            starPrefab = Resources.Load("prefab/UI/QuestStar") as GameObject;
        }

        for (int i = 0; i < CPlayerConfig.MaxQuestStar; ++i)
        {
            // Stars are placed right to left, 30 units apart, starting at x 740: 740, 710, 680 and
            // so on.
            Vector3 position = new Vector3(740 - i * 30, -22, 0);
            QuestStarDisplay star = ((GameObject)GameObject.Instantiate(starPrefab, position, Quaternion.identity)).GetComponent<QuestStarDisplay>();
            // Star i gets true when i is at or past limitNum. With MaxQuestStar 5 and limitNum 3,
            // stars 3 and 4 get true.
            star.displayStar(i >= limitNum, transform);
            stars.Add(star);
        }
    }

    void DestoryAllStar()
    {
        foreach (QuestStarDisplay star in stars)
        {
            GameObject.Destroy(star.gameObject);
        }
        // Clearing the set after destroying the stars keeps later calls from touching destroyed
        // objects.
        stars.Clear();
    }


    /// <summary>
    /// Tracks the background animation: Shrinked after OnEnable, Padding while the tween runs,
    /// Padded once OnPadded has finished.
    /// </summary>
    ItemPaddingState mCurrentItemPaddingState = ItemPaddingState.Shrinked;
}
