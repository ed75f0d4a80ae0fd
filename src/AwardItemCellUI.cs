/*
 * Fills one early-activity reward cell: a description label, a label listing the rewards, an icon,
 * and a button that requests the gift. SetItemData splits the award string on ';', turns each part
 * into text with BuildStrByAward and joins the parts with spaces. BuildStrByAward also sets
 * iconName as a side effect, so the icon shown belongs to the last part whose type it recognised.
 * OnObtainBtn sends giftId and disables the button.
 */
using System;
using UnityEngine;

public class AwardItemCellUI : MonoBehaviour {

    /// <summary>
    /// Stays 0 until SetItemData runs, and OnObtainBtn sends nothing while it is not positive.
    /// </summary>
    public int giftId = 0;

    public UILabel m_Content1;
    public UILabel m_Content2;
    public UIImageButton m_ObtainBtn;

    public GameObject cellItem;

    private string iconName;

    public void SetItemData(int activityId, string title, string description, string awards)
    {
        giftId = activityId;
        m_Content1.text = description;

        // Example: "1-0-50;3-1001-2" gives two parts, shown as the E_CT_3003 text with " +50",
        // then a space, then item 1001's name with " +2"; the icon ends up as item 1001's. A
        // trailing ';' yields an empty last part that adds no text but leaves a trailing space.
        string[] award = awards.Split(';');
        string str = string.Empty;
        for (int i = 0; i < award.Length; i++)
        {
            str += BuildStrByAward(award[i]);
            if (i != award.Length - 1)
            {
                str += " ";
            }
        }
        m_Content2.text = str;
        // The icon uses whatever iconName holds after the loop, which can be left from an earlier
        // call if no part was recognised.
        ItemCellImageData data = cellItem.GetComponentInChildren<ItemCellImageData>();
        data.SetImageData(iconName);
    }

    /// <summary>
    /// Expects dash-separated fields type-id-count. The id is read only for type 3, which uses the
    /// item table; types 1, 2 and 4 to 8 use text ids and RewardTypeIcon rows 0 to 6 in that order.
    /// Non-numeric fields make Convert.ToInt32 throw. An unknown type or a string without '-'
    /// returns empty and leaves iconName unchanged.
    /// </summary>
    public string BuildStrByAward(string code)
    {
        string str = string.Empty;
        string[] award = code.Split('-');
        if (award.Length > 1)
        {
            int type = Convert.ToInt32(award[0]);
            int num = Convert.ToInt32(award[2]);
            switch (type)
            {
                case 1:
                    str = string.Format("{0} +{1:d}", CDataMgr.GetText(EClientText.E_CT_3003), num);
                    iconName = CDataMgr.RewardTypeIcon.GetDataByNumber<string>(0, CRewardTypeIconField.I_Icon);
                    break;
                case 2:
                    str = string.Format("{0} +{1:d}", CDataMgr.GetText(EClientText.E_CT_3004), num);
                    iconName = CDataMgr.RewardTypeIcon.GetDataByNumber<string>(1, CRewardTypeIconField.I_Icon);
                    break;
                case 3:
                    {
                        string typeName = CDataMgr.Item.GetData<string>(Convert.ToInt32(award[1]), CItemTableField.ItemName);
                        str = string.Format("{0} +{1:d}", typeName, num);
                        iconName = CDataMgr.Item.GetData<string>(Convert.ToInt32(award[1]), CItemTableField.Icon);
                        break;
                    }
                case 4:
                    str = string.Format("{0} +{1:d}", CDataMgr.GetText(EClientText.E_CT_3005), num);
                    iconName = CDataMgr.RewardTypeIcon.GetDataByNumber<string>(2, CRewardTypeIconField.I_Icon);
                    break;
                case 5:
                    str = string.Format("{0} +{1:d}", CDataMgr.GetText(EClientText.E_CT_4031), num);
                    iconName = CDataMgr.RewardTypeIcon.GetDataByNumber<string>(3, CRewardTypeIconField.I_Icon);
                    break;
                case 6:
                    str = string.Format("{0} +{1:d}", CDataMgr.GetText(EClientText.E_CT_7006), num);
                    iconName = CDataMgr.RewardTypeIcon.GetDataByNumber<string>(4, CRewardTypeIconField.I_Icon);
                    break;
                case 7:
                    str = string.Format("{0} +{1:d}", CDataMgr.GetText(EClientText.E_CT_6005), num);
                    iconName = CDataMgr.RewardTypeIcon.GetDataByNumber<string>(5, CRewardTypeIconField.I_Icon);
                    break;
                case 8:
                    str = string.Format("{0} +{1:d}", CDataMgr.GetText(EClientText.E_CT_43), num);
                    iconName = CDataMgr.RewardTypeIcon.GetDataByNumber<string>(6, CRewardTypeIconField.I_Icon);
                    break;
            }
        }
        return str;
    }

    void OnObtainBtn()
    {
        if (giftId > 0)
        {
            CClientSendMessage.SendGetEarlyActivityDraw(giftId);
            // Disabled right after sending so that repeat presses do not resend; nothing in this
            // class enables it again.
            m_ObtainBtn.enable = false;
        }
    }
}
