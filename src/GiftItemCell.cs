/*
 * Shows one reward row in a table view and sends the claim request for it. SetCellData picks one
 * of two SetGiftData overloads by the data's fromType; each stores the reward fields and calls
 * RefreshUI, which fills both labels through BuildStrByAward and then sets the icon. OnObtainBtn
 * sends one of three claim messages, chosen by m_type and fromType, and sets isClicked. The
 * client's award events reach every enabled cell, so RemoveGift and RemoveServerGift match each
 * event against this cell's stored fields, and PlayParticle shows the claim effect only when
 * isClicked is set.
 */
using System;
using UnityEngine;

/// <summary>
/// GiftItemCell刷行脚本，其中itemCode格式为：前缀-物品类型-物品ID
/// 例如：“i-3-3001”，物品数量单独传入
/// </summary>
public class GiftItemCell : BaseTableViewCell
{
    public UILabel m_Content1;
    public UILabel m_Content2;
    public UIImageButton m_ObtainBtn;
    /// <summary>
    /// Activity id of a fromType 0 reward; RefreshUI reads its decimal digits, and RemoveGift
    /// compares it with the ids in award events.
    /// </summary>
    private long giftId = 0;
    /// <summary>
    /// Reward code in prefix-type-id form, parsed by BuildStrByAward and RefreshUI and matched in
    /// RemoveGift.
    /// </summary>
    private string itemCode = string.Empty;
    private int itemNum = 0;

    private GiftType m_type;
    public GameObject cellItem;

    /// <summary>
    /// Set when a claim request is sent and cleared by SetCellData, so PlayParticle runs only for a
    /// cell that was clicked since its data was last set.
    /// </summary>
    private bool isClicked;

    //月卡相关
    public static readonly long MONTH_CARD_ID = 1199999999;

    #region 闪现best尖机相关
    /// <summary>
    /// Written as a side effect of BuildStrByAward and SetEquipInfo, and read by RefreshUI for
    /// rewards that are not type 3.
    /// </summary>
    private string iconName;
    #endregion

    #region particleEffect
    private string particleName = "lingqu";
        
    private int severId = 0;
    private int itemId = 0;
    private int itemType = 0;
    private int fromType = 0;// 0----奖励找回。1----闪现best机
    #endregion

    /// <summary>
    /// Subscriptions are added here and removed in OnDisable, so only enabled cells react to award
    /// events.
    /// </summary>
    void OnEnable()
    {
        #region event register
        Client.Instance.ChargeAwardGain += RemoveGift;
        Client.Instance.ServerAwardGain += RemoveServerGift;
        Client.Instance.CompensationGain += RemoveGift;
        #endregion
    }

    void OnDisable()
    {
        #region event remove
        Client.Instance.ChargeAwardGain -= RemoveGift;
        Client.Instance.ServerAwardGain -= RemoveServerGift;
        Client.Instance.CompensationGain -= RemoveGift;
        #endregion
    }

    public override void SetCellData(object cellData)
    {
        GiftCellData data = cellData as GiftCellData;
        // fromType 0 carries an activity id and item code; any other value carries server id, item
        // id and item type.
        if (data.fromType == 0)
        {
            SetGiftData(data.activity_id, data.item_code, data.item_num, data.m_Type);
        }
        else
        {
            SetGiftData(data.serverId, data.itemId, data.item_num, data.itemType);
        }
        // Reset after loading new data so a reused cell does not play the effect for a claim made
        // on its previous data.
        isClicked = false;
    }

    private void RefreshUI()
    {
        if (fromType == 0)
        {
            // Takes the third and fourth decimal digits of giftId as the notice id; for example
            // giftId 1012345 gives "12", so 12. giftId needs at least four digits, or Substring
            // throws.
            string tempstr = giftId.ToString().Substring(2, 2);
            int tempId = Convert.ToInt32(tempstr);
            // Scans the Compensate rows for the first whose column 1 equals that notice id; if
            // none matches, the labels and icon stay unchanged.
            for (int i = 0; i < CDataMgr.Compensate.GetRecordCount(); i++)
            {
                WDBSheetLine sheet = CDataMgr.Compensate.GetDataByNumber(i);
                int noticeID = sheet.GetData<int>(1);
                if (noticeID == tempId)
                {
                    this.m_Content1.text = sheet.GetData<string>(3);
                    // BuildStrByAward must run before the icon branch below because it is what
                    // sets iconName.
                    this.m_Content2.text = BuildStrByAward(itemCode, itemNum);
                    string[] typeAndId = itemCode.Split('-');
                    // Type 3 rewards go through SetEquipInfo, which builds item data and sets its
                    // own icon; other types use the iconName just set.
                    if (Convert.ToInt32(typeAndId[1]) == 3)
                    {
                        SetEquipInfo(Convert.ToInt32(typeAndId[2]));
                    }
                    else
                    {
                        ItemCellImageData test = cellItem.GetComponentInChildren<ItemCellImageData>();
                        test.SetImageData(iconName);
                    }
                    break;
                }
            }
        }
        else
        {
            m_Content1.text = string.Empty;
            // Rebuilds a code in the same prefix-type-id form so BuildStrByAward can parse it;
            // itemType 1 and itemId 0 give "i-1-0".
            string stype = "i-" + itemType + "-" + itemId;
            m_Content2.text = BuildStrByAward(stype, itemNum);
            m_Content2.transform.localPosition = new Vector3(m_Content2.transform.localPosition.x,
                3, m_Content2.transform.localPosition.z);
            string[] typeAndId = stype.Split('-');
            if (Convert.ToInt32(typeAndId[1]) == 3)
            {
                SetEquipInfo(Convert.ToInt32(typeAndId[2]));
            }
            else
            {
                ItemCellImageData test = cellItem.GetComponentInChildren<ItemCellImageData>();
                test.SetImageData(iconName);
            }
        }
    }

    private void RefreshMonthCard()
    {
        int totalDayNum = Client.Instance.QueryDataCountByEnum(DataCountEnum.MONTH_CARD_EXPIREDTIME);
        int curDayNum = Client.QueryDayCountByType(DayCountEnum.MONTH_CARD_DAILY_AWARD);
        // The claim button is enabled only while the daily award count is zero.
        m_ObtainBtn.enable = (curDayNum == 0);
        // The expiry count is multiplied by ticks per second, so it is read as seconds; 86400
        // gives 864,000,000,000 ticks. Added to GetTimeZoneTick, it becomes a DateTime shown as
        // yyyy/MM/dd.
        long dayTicks = totalDayNum * TimeSpan.TicksPerSecond;
        long day_ticks = WPPlugin.GetTimeZoneTick() + dayTicks;
        DateTime curDateTime = new DateTime(day_ticks);
        string datestr = string.Format("{0:yyyy/MM/dd}", curDateTime);
        m_Content1.text = string.Format(CDataMgr.GetText(EClientText.E_CT_3215), datestr);
        m_Content2.text = BuildStrByAward(itemCode, itemNum);
    }

    /// <summary>
    /// Fills the ItemCellData on cellItem for this item id, sets its quality and icon, and
    /// overwrites iconName with the item table icon.
    /// </summary>
    private void SetEquipInfo(int itemId)
    {
        ItemCellData icd = cellItem.GetComponent<ItemCellData>();
        icd.IsShowEquipInfo = false;

        CItem ci = new CItem(itemId, 0);
        // Function code 20 builds a CEquipItem; other items get a plain CItem with second argument
        // 0.
        if (ci.GetFunction() == 20)
        {
            icd.SetItemData(new CEquipItem(itemId));
        }
        else
        {
            icd.SetItemData(new CItem(itemId, 0));
        }
            

        CItemData itemQuality = new CItemData();
        itemQuality.Init(itemId);
        icd.SetItemQuality(itemQuality);
        ItemCellImageData icid = cellItem.GetComponentInChildren<ItemCellImageData>();

        iconName = CDataMgr.Item.GetData<string>(itemId, CItemTableField.Icon);
        icid.SetImageData(iconName);
    }

    /// <summary>
    /// Turns a prefix-type-id code into "name +number" and sets iconName as a side effect. A code
    /// with no '-' gives an empty string; types outside 1 to 8 also return empty and leave iconName
    /// unchanged.
    /// </summary>
    public string BuildStrByAward(string code, int number)
    {
        string returnVal = string.Empty;
        string[] strlist = code.Split('-');
        if (strlist.Length > 1)
        {
            int type = Convert.ToInt32(strlist[1]);

            switch (type)
            {
                case 1:
                    returnVal = string.Format("{0} +{1:d}", CDataMgr.GetText(EClientText.E_CT_3003), number);
                    // Types 1, 2 and 4 to 8 read their text from client text ids and their icon
                    // from column 2 of RewardTypeIcon rows 0 to 6, in that order.
                    iconName = CDataMgr.RewardTypeIcon.GetDataByNumber<string>(0, 2);
                    break;
                case 2:
                    returnVal = string.Format("{0} +{1:d}", CDataMgr.GetText(EClientText.E_CT_3004), number);
                    iconName = CDataMgr.RewardTypeIcon.GetDataByNumber<string>(1, 2);
                    break;
                case 3:
                    {
                        // Type 3 reads name and icon from the item table, using the third part as
                        // the item id, so the code needs three parts.
                        string itemName = CDataMgr.Item.GetData<string>(Convert.ToInt32(strlist[2]), CItemTableField.ItemName);
                        returnVal = string.Format("{0} +{1:d}", itemName, number);
                        iconName = CDataMgr.Item.GetData<string>(Convert.ToInt32(strlist[2]), CItemTableField.Icon);
                        break;
                    }
                case 4:
                    returnVal = string.Format("{0} +{1:d}", CDataMgr.GetText(EClientText.E_CT_3005), number);
                    iconName = CDataMgr.RewardTypeIcon.GetDataByNumber<string>(2, 2);
                    break;
                case 5:
                    returnVal = string.Format("{0} +{1:d}", CDataMgr.GetText(EClientText.E_CT_4031), number);
                    iconName = CDataMgr.RewardTypeIcon.GetDataByNumber<string>(3, 2);
                    break;
                case 6:
                    returnVal = string.Format("{0} +{1:d}", CDataMgr.GetText(EClientText.E_CT_7006), number);
                    iconName = CDataMgr.RewardTypeIcon.GetDataByNumber<string>(4, 2);
                    break;
                case 7:
                    returnVal = string.Format("{0} +{1:d}", CDataMgr.GetText(EClientText.E_CT_6005), number);
                    iconName = CDataMgr.RewardTypeIcon.GetDataByNumber<string>(5, 2);
                    break;
                case 8:
                    returnVal = string.Format("{0} +{1:d}", CDataMgr.GetText(EClientText.E_CT_43), number);
                    iconName = CDataMgr.RewardTypeIcon.GetDataByNumber<string>(6, 2);
                    break;

            }
        }
        return returnVal;
    }

    /// <summary>
    /// Stores a fromType 0 reward. For MONTH_CARD_ID the fields are stored, but m_type keeps its
    /// previous value and no UI refresh happens.
    /// </summary>
    public void SetGiftData(long activityId, string code, int num,GiftType type)
    {
        this.giftId = activityId;
        this.itemCode = code;
        this.itemNum = num;
        this.fromType = 0;
        if(activityId != MONTH_CARD_ID)
        {
            this.m_type = type;
            RefreshUI();
        }
    }

    /// <summary>
    /// Stores a fromType 1 reward and always marks it CRASH, so OnObtainBtn sends a server award
    /// request with severId.
    /// </summary>
    public void SetGiftData(int severId, int itemId, int itemNum, int itemType)
    {
        this.severId = severId;
        this.itemId = itemId;
        this.itemNum = itemNum;
        this.itemType = itemType;
        this.fromType = 1;
        this.m_type = GiftType.CRASH;
        RefreshUI();
    }

    //请求物品
    private void OnObtainBtn()
    {
        // GIFT sends a compensation claim; CRASH sends a charge award claim for fromType 0 and a
        // server award claim otherwise. Other types send nothing and leave isClicked unchanged.
        switch (m_type)
        {
            case GiftType.GIFT:
                CClientSendMessage.SendCompensationGain(giftId, itemCode, itemNum);
                isClicked = true;
                break;
            case GiftType.CRASH:
                if (fromType == 0)
                {
                    CClientSendMessage.SendChargeAwardGain(giftId, itemCode, itemNum);
                }
                else
                {
                    CClientSendMessage.SendServerAwardGain(severId);
                }
                isClicked = true;
                break;
        }
    }

    /// <summary>
    /// Reacts only when the event id equals severId and is positive, so a cell left at the default
    /// 0 never matches.
    /// </summary>
    private void RemoveServerGift(int id)
    {
        if (id == severId && id > 0)
        {
            PlayParticle();
        }
    }
    private void RemoveGift(long giftId, string itemCode, int itemNum)
    {
        // All three fields must match and giftId must be positive, because the event is delivered
        // to every enabled cell.
        if (giftId == this.giftId && itemCode == this.itemCode && this.itemNum == itemNum && giftId > 0)
        {
            PlayParticle();
        }
    }

    public void PlayParticle()
    {
        if (!isClicked)
        {
            return;
        }

        // The effect is parented under the first child of the UI root, placed at the button's
        // world position, then shifted by -70 on local z.
        GameObject lingqu = NGUITools.AddParticleByName(particleName, UIRoot.mSelf.transform.GetChild(0).gameObject);
        lingqu.transform.position = m_ObtainBtn.transform.position;
        lingqu.transform.localPosition += new Vector3(0, 0, -70);
        AutoDestroy autoDestroy = lingqu.AddComponent("AutoDestroy") as AutoDestroy;
        autoDestroy.isParticle = true;
    }
}
