/*
 * Builds a rewards hall screen: a row of top-level tabs and, for the chosen tab, a scrollable
 * column of second-level buttons that each load a content page. Awake reads every row of the award
 * table into awardList once and sorts it with AwardComparer. OnEnable rebuilds the tabs from the
 * award type table, and each tab delivers its type to ChooseMaxAward, which lays out the matching
 * awards on pooled buttons that deliver their MinRewardType to ChooseMinAward. ChooseMinAward
 * swaps the page prefab into RightContainer or loginContainer. ChooseAward only stores a request;
 * Update applies it after OnEnable sets initFinish, and static helpers format reward text and
 * label XML.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AwardUI : MonoBehaviour
{
    /// <summary>
    /// Parent of the generated tabs. Each shown tab sits at x = position * (tapsBtnWidth +
    /// tapsSpace) + tapsStartX; with the defaults the third tab (position 2) lands at 2 * (150 +
    /// 20) - 74 = 266.
    /// </summary>
    public GameObject TapsBtnList;
    public int tapsSpace = 20;
    public int tapsBtnWidth = 150;
    public int tapsStartX = -74;
    public string tapsPrefabName;
    public string normalRadioBtn = "HeroCommon/ComplexRadioButton"; 
    
    /// <summary>
    /// With radioBtnHeight, sets the vertical step between second-level buttons: 80 + 10 = 90
    /// units.
    /// </summary>
    private int btnSpace = 10;                  //按钮间隔
    private int radioBtnHeight = 80;           //按钮高度
    public GameObject leftBtnList;
    public GameObject RightContainer;
    public GameObject loginNode;
    public GameObject loginContainer;
    public GameObject rightNode;
    /// <summary>
    /// Set only by the first Awake that finds it null, and cleared in OnDestroy.
    /// </summary>
    public static AwardUI mSelf;
    //当前显示的二级按钮分类
    [HideInInspector]
    public AwardMinType CurrMinType = AwardMinType.Award_Type_None;
    public UILabel m_RightTitle;
    public AwardData m_AwardData;

    /// <summary>
    /// Its z is pushed to -10 whenever a page opens under rightNode.
    /// </summary>
    public GameObject hook;

    #region //当前显示的福利
    [HideInInspector]
    //当前显示的一级按钮分类              
    public List<UIRadioButton> tapsList = new List<UIRadioButton>();   

    #endregion

    #region 女神周卡
    /// <summary>
    /// A single fixed button for the accumulative pay award. It is kept out of the pooled column,
    /// and ChooseMaxAward hides it before each layout.
    /// </summary>
    public GameObject m_ChargeBtn;
    public GameObject GoddessBtn;
    public GameObject GoddessBtnCorner;
    #endregion
    void Start()
    {
        // Removed again in OnDestroy, so the handler is attached for this component's lifetime.
        Client.Instance.GoddessGetAwardSuccess += OnOpenAward;
    }

    void Awake()
    {
        if (mSelf == null)
        {
            mSelf = this;
        }

        // The list is filled from scratch on each Awake, so nothing from an earlier load survives.
        if (awardList == null)
        {
            awardList = new ArrayList();
        }
        awardList.Clear();

        if (m_AwardData == null)
        {
            m_AwardData = new AwardData();
        }

        // One Award per table row, copied field by field; rows are not filtered here, only when
        // buttons are laid out.
        int count = CDataMgr.DB_Award.GetRecordCount();//需要显示的福利项目

        for (int i = 0; i < count; i++)
        {
            Award award = new Award();
            award.ID = CDataMgr.DB_Award.GetDataByNumber<int>(i, WDB_AwardTableField.Id);
            award.Name = CDataMgr.DB_Award.GetDataByNumber<string>(i, WDB_AwardTableField.Name);
            award.Show = CDataMgr.DB_Award.GetDataByNumber<int>(i, WDB_AwardTableField.Show);
            award.ShowLv = CDataMgr.DB_Award.GetDataByNumber<int>(i, WDB_AwardTableField.ShowLv);
            award.Sort = CDataMgr.DB_Award.GetDataByNumber<int>(i, WDB_AwardTableField.Sort);
            award.type = CDataMgr.DB_Award.GetDataByNumber<int>(i, WDB_AwardTableField.Type);
            award.MinRewardType = CDataMgr.DB_Award.GetDataByNumber<int>(i, WDB_AwardTableField.MinRewardType);
            awardList.Add(award);
        }

        AwardComparer awardComparer = new AwardComparer();
        // The order set here is the top-to-bottom order of buttons in ChooseMaxAward, and it
        // decides which button is checked by default.
        awardList.Sort(awardComparer);        //福利排序
    }

    /// <summary>
    /// Pending guide request from ChooseAward. Update acts only when both this and m_minType are
    /// not None, then clears both.
    /// </summary>
    private AwardMaxType m_tapsType = AwardMaxType.Award_Type_None;
    private AwardMinType m_minType = AwardMinType.Award_Type_None;

    void OnEnable()
    {
        // Old tabs are destroyed first so that re-enabling the screen does not stack a second row
        // on top of the first.
        foreach (UIRadioButton oldTap in tapsList)
        {
            if (oldTap != null)
            {
                Destroy(oldTap.gameObject);
            }
        }
        tapsList.Clear();
        
        int count = CDataMgr.DB_AwardType.GetRecordCount();         //显示类型

        int position = 0;

        for (int i = 0; i < count; i++)
        {
            //运营活动，没开启福利大厅左侧的一级按钮福利中，不会出现运营活动的按钮。
            if (Client.Instance.ServerlistResult.ActiveCodeOpen == false)
            {
                if (CDataMgr.DB_AwardType.GetDataByNumber<int>(i, WDB_AwardTypeField.Type) == 4)
                {
                    continue;
                }
            }

            int show = CDataMgr.DB_AwardType.GetDataByNumber<int>(i, WDB_AwardTypeField.Show);
            int lv = CDataMgr.DB_AwardType.GetDataByNumber<int>(i, WDB_AwardTypeField.ShowLv);

            // A tab appears only when Show is 1 and the role level is at least ShowLv. position
            // counts only shown tabs, so skipped rows leave no gap in the row.
            if (show == 1 && (Client.ClientRole.level >= lv))
            {
                GameObject tap = NGUITools.AddChild(TapsBtnList, Resources.Load(UIPrefabDummy.GetUIPrefabPath(tapsPrefabName)) as GameObject);
                tap.GetComponentInChildren<UILabel>().text = CDataMgr.DB_AwardType.GetDataByNumber<string>(i, WDB_AwardTypeField.Name);
                UIRadioButton radioBtn = tap.GetComponent<UIRadioButton>();
                int type = CDataMgr.DB_AwardType.GetDataByNumber<int>(i, WDB_AwardTypeField.Type);
                // The tab's type is stored as a boxed int; it reaches ChooseMaxAward as its
                // argument and is what Update compares against.
                radioBtn.user_data = type;
                radioBtn.user_data_recvs = new GameObject[1];
                radioBtn.user_data_recvs[0] = gameObject;
                radioBtn.user_data_send_name = "ChooseMaxAward";
                tap.transform.localPosition = new Vector3(position * (tapsBtnWidth + tapsSpace) + tapsStartX, 0, 0);

                // Only the first tab that is actually shown starts checked.
                if (position == 0)
                {
                    radioBtn.check = true;
                }

                // The prefab may already carry AwardTapsGuide; it is added only when missing.
                AwardTapsGuide tapGuide = tap.GetComponent<AwardTapsGuide>();
                if (tapGuide == null)
                {
                    tapGuide = tap.AddComponent<AwardTapsGuide>();
                }
                tapGuide.SetData(CDataMgr.DB_AwardType.GetDataByNumber<int>(i, WDB_AwardTypeField.Type));


                tapsList.Add(radioBtn);

                position++;
            }
        }
        // From here on Update may act on guide requests, since the tabs now exist in tapsList.
        initFinish = true;
    }

    //引导调用接口
    public void ChooseAward(AwardMaxType type, AwardMinType minType)
    {
        m_tapsType = type;
        m_minType = minType;
    }

    /// <summary>
    /// Lays out the second-level column for a tab type (a boxed int). For type 1 the goddess button
    /// shows only when an award can be claimed, and its corner mark shows when any daily award has
    /// available == 1; for other types the button stays hidden.
    /// </summary>
    void ChooseMaxAward(object type)
    {
        if (type != null)
        {
            GoddessBtn.SetActive(false);
            if((int)type ==1)
            {
                if (Client.GoddessMgr.CanGetAward)
                {
                    GoddessBtn.SetActive(true);
                }
                else
                {
                    GoddessBtn.SetActive(false);
                }
                bool corner = false; 
                for (int i =0 ;i < Client.GoddessMgr.m_dailyAwards.Count;i++)
                {
                    if (Client.GoddessMgr.m_dailyAwards[i].available == 1)
                    {
                        corner = true;
                    }
                }
                GoddessBtnCorner.SetActive(corner);
            }

            //默认隐藏
            m_ChargeBtn.SetActive(false);

            // Every pooled button is unchecked and hidden first; the loop below reactivates them
            // in order through cacheIndex, so buttons left over from a longer list stay hidden.
            for (int i = 0; i < m_CacheList.Count; i++)
			{
                 UIRadioComplexButton radioButton = m_CacheList[i].GetComponent<UIRadioComplexButton>();
                 radioButton.check = false;
                 m_CacheList[i].SetActive(false);
			}
            // DontRequireReceiver keeps SendMessage from logging an error when nothing on the
            // container handles RemoveChildren.
            RightContainer.SendMessage("RemoveChildren", SendMessageOptions.DontRequireReceiver);
            // position counts down, so the first laid-out button is at y = 0, the second at -90,
            // the third at -180.
            int position = 0;
            int cacheIndex = 0;
            bool hasItem = false;
            for (int i = 0; i < awardList.Count; i++)
            {
                Award award = awardList[i] as Award;

                //运营活动，没开启福利大厅左侧的一级按钮福利中，不会出现运营活动的按钮
                if (Client.Instance.ServerlistResult.ActiveCodeOpen == false)
                {
                    if (award.MinRewardType == (int)AwardMinType.Award_Type_GiftCode)
                    {
                        continue;
                    }
                }

                //不在开服宝箱开启时间内 不显示开服宝箱按钮
                if (award.MinRewardType == (int)AwardMinType.Award_Type_OpenServer)
                {
                    if (Client.Instance.isShowOpenServer == false)
                    {
                        continue;
                    }
                }
                //不在成长天数活动开启内，不显示成长天数活动按钮
                if (award.MinRewardType == (int)AwardMinType.Award_Type_Growup)
                {
                    if (Client.Instance.isShowGrowUp == false)
                    {
                        continue;
                    }
                }

                // An award joins this tab only when its level gate passes, its type matches the
                // tab and Show is 1; the three checks above already dropped gift codes,
                // server-opening and grow-up entries while those are switched off.
                if (award.ShowLv <= Client.ClientRole.level && award.type == (int)type && award.Show == 1)
                {

                    GameObject btn = null;
                    // The accumulative pay entry takes no pooled slot and does not advance
                    // position, so the column below it keeps no gap for it.
                    if (award.MinRewardType == (int)AwardMinType.Award_Type_AccumulativePay)
                    {
                        btn = m_ChargeBtn;
                        btn.SetActive(true);
                        btn.GetComponentInChildren<UILabel>().text = award.Name;
                    }
                    else
                    {
                        // Reuses the next pooled button if one exists; otherwise instantiates a
                        // new one and adds it to the pool, so the pool only grows to the longest
                        // list seen.
                        if (cacheIndex < m_CacheList.Count)
                         {
                             btn = m_CacheList[cacheIndex];
                             btn.SetActive(true);
                         }
                         else
                         {
                            btn = NGUITools.AddChild(leftBtnList, Resources.Load(UIPrefabDummy.GetUIPrefabPath(normalRadioBtn)) as GameObject);
                            btn.name = "Award_Item_" + cacheIndex;
                            m_CacheList.Add(btn);
                        }
                        cacheIndex++;
                        // Post-decrement: the current position sets y and only then moves down, so
                        // after the first button position is -1.
                        btn.transform.localPosition = new Vector3(0, position-- * (radioBtnHeight + btnSpace), 0);
                        UIRadioComplexButton radioBtn = btn.GetComponent<UIRadioComplexButton>();
                        radioBtn.Text = award.Name;
                        radioBtn.user_data = award.MinRewardType;
                        radioBtn.user_data_recvs = new GameObject[1];
                        radioBtn.user_data_recvs[0] = gameObject;
                        radioBtn.user_data_send_name = "ChooseMinAward";
                        // A guide-requested type is checked; otherwise the first laid-out button
                        // (position now -1) is checked by default.
                        if (m_minType != AwardMinType.Award_Type_None && award.MinRewardType == (int)m_minType)
                        {
                            radioBtn.check = true;
                        }
                        else if (position == -1)
                        {
                            radioBtn.check = true;
                        }

                        // The button prefab is expected to carry AwardCountFlag; it is given the
                        // award's type and ID and refreshed for each layout.
                        AwardCountFlag flag = btn.GetComponent<AwardCountFlag>();
                        flag.m_MiniType = award.MinRewardType;
                        flag.m_ID = award.ID;
                        flag.RefreshCountFlag();
                    }

                    AddDragObject(btn);
                    hasItem = true;
                }
            }

            // Nothing matched this tab. If a login-style page was showing, its node is hidden, and
            // CurrMinType is reset so the next ChooseMinAward reloads even a type it had before.
            if (!hasItem)
            {
                 if (CurrMinType == AwardMinType.Award_Type_Login || CurrMinType == AwardMinType.Award_Type_Stamina)
                 {
                     loginNode.SetActive(false);
                 }
                 CurrMinType = AwardMinType.Award_Type_None;
                 RightContainer.transform.localPosition = new Vector3(5, 84, -1);
             }
        }
    }

    /// <summary>
    /// Loads the content page for a second-level type (a boxed int). Repeating the current type or
    /// passing None does nothing, so a page is never rebuilt just by checking its button again.
    /// </summary>
    void ChooseMinAward(object awardType)
    {
        if (CurrMinType == (AwardMinType)awardType || (AwardMinType)awardType == AwardMinType.Award_Type_None)
        {
            return;
        }

        CurrMinType = (AwardMinType)awardType;

        // Both containers are emptied and RightContainer is moved back to its base position before
        // a new prefab is added, so only one page exists at a time.
        RightContainer.SendMessage("RemoveChildren", SendMessageOptions.DontRequireReceiver);
        loginContainer.SendMessage("RemoveChildren", SendMessageOptions.DontRequireReceiver);
        RightContainer.transform.localPosition = new Vector3(5, 84, -1);

        switch ((AwardMinType)awardType)
        {
            // Login, month card and stamina pages go into loginContainer with loginNode shown and
            // rightNode hidden; every other case does the opposite.
            case AwardMinType.Award_Type_Login:     //登陆福利
                {
                    loginNode.SetActive(true);
                    rightNode.SetActive(false);

                    //左侧内容
                    NGUITools.AddChild(loginContainer, Resources.Load(UIPrefabDummy.GetUIPrefabPath("HeroAward/LoginAwardUI")) as GameObject);
                    m_RightTitle.text = CDataMgr.GetText(30041);
                    loginContainer.transform.localPosition = new Vector3(5f, 55.04827f, -1);
                    break;
                }
            case AwardMinType.Award_Type_Pvx:       //竞技福利
                {
                    loginNode.SetActive(false);
                    rightNode.SetActive(true);

                    NGUITools.AddChild(RightContainer, Resources.Load(UIPrefabDummy.GetUIPrefabPath("HeroAward/ArenaAwardUI")) as GameObject);
                    break;
                }
            case AwardMinType.Award_Type_Vip:       //VIP福利
                {
                    loginNode.SetActive(false);
                    rightNode.SetActive(true);

                    NGUITools.AddChild(RightContainer, Resources.Load(UIPrefabDummy.GetUIPrefabPath("HeroAward/VipAwardUI")) as GameObject);
                  
                    break;
                }
            case AwardMinType.Award_Type_Gift:      //礼包展示    
            {
                loginNode.SetActive(false);
                rightNode.SetActive(true);

                NGUITools.AddChild(RightContainer, Resources.Load(UIPrefabDummy.GetUIPrefabPath("HeroAward/GiftAwardUI")) as GameObject);

                break;
            }
            case AwardMinType.Award_Type_NewServer: //新服有礼
                {
                    loginNode.SetActive(false);
                    rightNode.SetActive(true);

                    NGUITools.AddChild(RightContainer, Resources.Load(UIPrefabDummy.GetUIPrefabPath("HeroAward/ServerAwardUI")) as GameObject);

                    break;
                }
            case AwardMinType.Award_Type_CrashAct:      //冲级活动
                {
                    loginNode.SetActive(false);
                    rightNode.SetActive(true);
                    NGUITools.AddChild(RightContainer, Resources.Load(UIPrefabDummy.GetUIPrefabPath("HeroAward/CrashAwardUI")) as GameObject);
                    break;
                }
            case AwardMinType.Award_Type_Growup:            //成长天数
                {
                    loginNode.SetActive(false);
                    rightNode.SetActive(true);
                    NGUITools.AddChild(RightContainer, Resources.Load(UIPrefabDummy.GetUIPrefabPath("HeroAward/GroupUpAwardUI")) as GameObject);
                    break;
                }
                
                //右侧公用的结构
            case AwardMinType.Award_Type_OpenServer:    //开服宝箱
            case AwardMinType.Award_Type_FristCrash:    //首充活动
            case AwardMinType.Award_Type_GiftCode:      //领取cdk
            case AwardMinType.Award_Type_AccumulativePay:
                {
                    loginNode.SetActive(false);
                    rightNode.SetActive(true);
                    NGUITools.AddChild(RightContainer, Resources.Load(UIPrefabDummy.GetUIPrefabPath("HeroAward/AwardCtrl")) as GameObject);
                    break;
                }
            case AwardMinType.Award_Type_MonthCard:
                {
                    loginNode.SetActive(true);
                    rightNode.SetActive(false);
                    NGUITools.AddChild(loginContainer, Resources.Load(UIPrefabDummy.GetUIPrefabPath("HeroAward/MonthCardAwardUI")) as GameObject);
                    loginContainer.transform.localPosition = new Vector3(5f, 55.04827f, -1);
                    break;
                }                
            // Same layout as the login page, but with its own title and a higher container offset
            // (y 70 rather than 55.04827).
            case AwardMinType.Award_Type_Stamina:
        {
            loginNode.SetActive(true);
            rightNode.SetActive(false);
            NGUITools.AddChild(loginContainer, Resources.Load(UIPrefabDummy.GetUIPrefabPath("HeroAward/StaminaAwardUI")) as GameObject);
            m_RightTitle.text = CDataMgr.GetText(800121);
            loginContainer.transform.localPosition = new Vector3(5f, 70, -1);
            break;
        }

                //藏宝阁广告
            case AwardMinType.Award_Type_Indiana:
                {
                    loginNode.SetActive(false);
                    rightNode.SetActive(true);
                    NGUITools.AddChild(RightContainer, Resources.Load(UIPrefabDummy.GetUIPrefabPath("HeroAward/RechargeIndiana")) as GameObject);
               
                    break;
                }
        }
        // The hook's z is moved only when a right-side page opened; other cases leave it where it
        // was.
        if (rightNode.activeSelf == true)
        {
            Vector3 localPos = hook.transform.localPosition;
            hook.transform.localPosition = new Vector3(localPos.x, localPos.y, -10);
        }
    }

    void OpenVipUI()
    {
        Client.DoOpenVipUI();
    }
    
    /// <summary>
    /// Makes a button drag the whole left list: the scale (0, 1, 0) allows vertical movement only,
    /// target points at leftBtnList, and dragging is held inside the panel. It is applied to pooled
    /// buttons and to m_ChargeBtn alike.
    /// </summary>
    void AddDragObject(GameObject go)
    {
        UIDragObject dragObject = go.GetComponent<UIDragObject>();
        if (dragObject == null)
        {
            dragObject = go.AddComponent<UIDragObject>();
        }

        if (dragObject != null)
        {
            dragObject.scale = new Vector3(0, 1, 0);
            dragObject.restrictWithinPanel = true;
            dragObject.backTop = true;
            dragObject.target = leftBtnList.transform;
        }
        else
        {
            Debug.LogWarning("UIDragObject not found");
        }
    }

    /// <summary>
    /// Returns one white size-20 label line for a reward: the amount text in param followed by a
    /// localized unit name; for example AT_Money with param "500" gives content "500" plus that
    /// name. For items, param2 is the item ID and is used only when above 0. Unknown types, and
    /// items with param2 &lt;= 0, return an empty string.
    /// </summary>
    public static string GetXmlContent(int type, string param, int param2)
    {
        string content = string.Empty;

        string strMiddleName = string.Empty;
        switch ((AwardType)type)
        {
            case AwardType.AT_EXP:
                {
                    strMiddleName = CDataMgr.GetText(EClientText.E_CT_3003);
                    content = MakeXMLLable(Color.white, 20, string.Format("{0}{1}", param, strMiddleName), 0, 0);
                    break;
                }
            case AwardType.AT_Money:
                {
                    strMiddleName = CDataMgr.GetText(EClientText.E_CT_3004);
                    content = MakeXMLLable(Color.white, 20, string.Format("{0}{1}", param, strMiddleName), 0, 0);
                    break;
                }
            case AwardType.AT_Item:
                {
                    if (param2 > 0)
                    {
                        content = MakeItemXml(param, param2);
                    }
                    break;
                }
            case AwardType.AT_Honour:
                {
                    strMiddleName = CDataMgr.GetText(EClientText.E_CT_3005);
                    content = MakeXMLLable(Color.white, 20, string.Format("{0}{1}", param, strMiddleName), 0, 0);
                    break;
                }
            case AwardType.AT_DragonStone:
                {
                    strMiddleName = CDataMgr.GetText(EClientText.E_CT_3006);
                    content = MakeXMLLable(Color.white, 20, string.Format("{0}{1}", param, strMiddleName), 0, 0);
                    break;
                }
            case AwardType.AT_Diamond:
                {
                    strMiddleName = CDataMgr.GetText(EClientText.E_CT_7006);
                    content = MakeXMLLable(Color.white, 20, string.Format("{0}{1}", param, strMiddleName), 0, 0);
                    break;
                }
            case AwardType.AT_Prestige:
                {
                    strMiddleName = CDataMgr.GetText(EClientText.E_CT_6005);
                    content = MakeXMLLable(Color.white, 20, string.Format("{0}{1}", param, strMiddleName), 0, 0);
                    break;
                }
            case AwardType.AT_Tili:
                {
                    strMiddleName = CDataMgr.GetText(EClientText.E_CT_43);
                    content = MakeXMLLable(Color.white, 20, string.Format("{0}{1}", param, strMiddleName), 0, 0);
                    break;
                }
            case AwardType.AT_Luck:
                {
                    strMiddleName = CDataMgr.GetText(EClientText.E_CT_7011);
                    content = MakeXMLLable(Color.white, 20, string.Format("{0}{1}", param, strMiddleName), 0, 0);
                    break;
                }
        }
        return content;
    }

    /// <summary>
    /// Looks up the item's name by ID and appends it to the count text, inside the same label
    /// format.
    /// </summary>
    public static string MakeItemXml(string count, int itemId)
    {
        string strMiddleName = (string)CDataMgr.Item.GetData(itemId, CItemTableField.ItemName);
        string strText = string.Format("{0}{1}", count, strMiddleName);
        return MakeXMLLable(Color.white, 20, strText, 0, 0);
    }

    /// <summary>
    /// Same rules and cases as GetXmlContent, but returns the plain text with no label markup.
    /// </summary>
    public static string GetAwardContent(int type, string param, int param2)
    {
        string retStr = string.Empty;
        switch ((AwardType)type)
        {
            case AwardType.AT_EXP:
                {
                    retStr = string.Format("{0}{1}", param, CDataMgr.GetText(EClientText.E_CT_3003));
                    break;
                }
            case AwardType.AT_Money:
                {
                    retStr = string.Format("{0}{1}", param, CDataMgr.GetText(EClientText.E_CT_3004));
                    break;
                }
            case AwardType.AT_Item:
                {
                    if (param2 > 0)
                    {
                        string itemName = (string)CDataMgr.Item.GetData(param2, CItemTableField.ItemName);
                        retStr = string.Format("{0}{1}", param, itemName);
                    }
                    break;
                }
            case AwardType.AT_Honour:
                {
                    retStr = string.Format("{0}{1}", param, CDataMgr.GetText(EClientText.E_CT_3005));
                    break;
                }
            case AwardType.AT_DragonStone:
                {
                    retStr = string.Format("{0}{1}", param, CDataMgr.GetText(EClientText.E_CT_3006));
                    break;
                }
            case AwardType.AT_Diamond:
                {
                    retStr = string.Format("{0}{1}", param, CDataMgr.GetText(EClientText.E_CT_7006));
                    break;
                }
            case AwardType.AT_Prestige:
                {
                    retStr = string.Format("{0}{1}", param, CDataMgr.GetText(EClientText.E_CT_6005));
                    break;
                }
            case AwardType.AT_Tili:
                {
                    retStr = string.Format("{0}{1}", param, CDataMgr.GetText(EClientText.E_CT_43));
                    break;
                }
            case AwardType.AT_Luck:
                {
                    retStr = string.Format("{0}{1}", param, CDataMgr.GetText(EClientText.E_CT_7011));
                    break;
                }
        }
        return retStr;
    }

    /// <summary>
    /// Writes one self-closing Lable element ending in a newline, so several can be joined and
    /// wrapped by MakeXMLLast. The f format gives colour channels two decimals, so Color.white
    /// gives r="1.00" g="1.00" b="1.00" a="1.00".
    /// </summary>
    public static string MakeXMLLable(Color color, int fontSize, string content, int Separator = 0, int Compose = 0)
    {
        return string.Format("<Lable font=\"{0:d}\" content=\"{1}\" r=\"{2:f}\" g=\"{3:f}\" b=\"{4:f}\" a=\"{5:f}\" Separator=\"{6:d}\"  Compose=\"{7:d}\" />\n",
                             new object[] {fontSize, content, color.r, color.g, color.b, color.a, Separator, Compose});
    }

    /// <summary>
    /// Wraps already-built label lines in a root element.
    /// </summary>
    public static string MakeXMLLast(string nodes)
    {
        return string.Format("<root>\n{0}</root>\n", nodes);
    }

    void OnDestroy()
    {
        mSelf = null;
        // CurrMinType is reset so the page is reloaded next time rather than skipped as the
        // current one.
        CurrMinType = AwardMinType.Award_Type_None;
        Client.Instance.GoddessGetAwardSuccess -= OnOpenAward;
    }

    #region 竞技场
    public Dictionary<EArenaAwardType, int> m_ArenaAwardTypes = new Dictionary<EArenaAwardType, int>();
    #endregion

    #region 胜利奖励

    public List<GiftCellData> m_GiftResult;

    #endregion

    #region 冲级福利
    public List<GiftCellData> m_CrashResult;

    #endregion

    #region VIP

    public bool hasGetGift = false;
    public bool hasGetCrash = false;

    #endregion

    #region 援军
    public List<int> m_GrowLevels;
    #endregion

    #region 成长天数
    public bool initedGrowUp = false;
    #endregion

    private GameObject[] awardItem = new GameObject[10];
    /// <summary>
    /// Pool of second-level buttons reused by ChooseMaxAward; entries are hidden, never destroyed.
    /// </summary>
    private List<GameObject> m_CacheList = new List<GameObject>();

    private bool initFinish = false;

    /// <summary>
    /// Index 0 shows loginNode, any other index shows rightNode. Among the non-null awardItem
    /// entries, only the one at index is activated; an index of 10 or more returns right after
    /// toggling the two nodes.
    /// </summary>
    private void MutualAwardItem(int index)
    {

        if (index == 0)
        {
            loginNode.SetActive(true);
            rightNode.SetActive(false);
        }
        else
        {
            loginNode.SetActive(false);
            rightNode.SetActive(true);
        }

        if (index >= awardItem.Length)
            return;
        for (int i = 0; i < awardItem.Length; i++)
        {
            GameObject itemNode = awardItem[i];
            if (itemNode != null)
            {
                if (i != index)
                {
                    itemNode.SetActive(false);
                }
                else
                {
                    itemNode.SetActive(true);
                }
            }
        }
    }

    private System.Type lastType;

    private ArrayList awardList;   //福利项集合

    void Update()
    {
        // Runs one pending guide request. The tab is found by the type held in its user_data.
        if (initFinish && m_tapsType != AwardMaxType.Award_Type_None && m_minType != AwardMinType.Award_Type_None)
        {
            UIRadioButton tap = null;
            for (int t = 0; t < tapsList.Count; t++)
            {
                // user_data holds a boxed int, so object.Equals compares by value against the
                // boxed requested type.
                if (object.Equals(tapsList[t].user_data, (int)m_tapsType))
                {
                    tap = tapsList[t];
                    break;
                }
            }
            if (tap != null)
            {
                tap.check = true;
            }

            // ChooseMinAward is called directly only when the requested type exists in awardList
            // and is not already loaded.
            for (int i = 0; i < awardList.Count; i++)
            {
                Award award = awardList[i] as Award;

                if (award.MinRewardType == (int)m_minType)
                {
                    if (CurrMinType != m_minType)
                    {
                        ChooseMinAward(award.MinRewardType);
                    }
                    break;
                }
            }
            // Cleared after one attempt, even when no tab or award matched, so a request is never
            // retried.
            m_tapsType = AwardMaxType.Award_Type_None;
            m_minType = AwardMinType.Award_Type_None;
        }
    }

    /// <summary>
    /// Asks the server for the goddess award; the success event then runs OnOpenAward, which opens
    /// GoddessAwardUI.
    /// </summary>
    void OpenGoddessAward()
    {
        CClientSendMessage.SendGetGoddessAward();
    }

    void OnOpenAward()
    {
        Client.DoUINodeShow("GoddessAwardUI", true);
    }
}
