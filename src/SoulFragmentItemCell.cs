/*
 * Implements one slot of the soul-fragment shop. SetData stores the server's item, count, slot
 * position, price, currency type and purchase count, then loads the icon, fragment badge, count
 * text, currency sprite and quality-coloured name. The shared SoulFragmentCharge event carries a
 * slot position, and only the cell whose m_Pos matches marks itself as bought. Clicking shows
 * either a notice for a bought slot or a confirm box whose OK sends a purchase request for m_Pos.
 * Items whose item-table Function is 801 count as soul fragments and take their icon and scale
 * from the SoulShow table.
 */
using UnityEngine;

public class SoulFragmentItemCell : MonoBehaviour
{

    public ItemCell itemcell;
    public UILabel descLbl;
    public UILabel costLbl;
    public UITexture fragSignIcon;
    private int m_Pos;
    public UILabel countLabel;
    public GameObject mSoulCost;
    public UITexture fragSoulIcon;

    private int m_Num;
    private int m_Price;
    private int m_ChargeTime;
    private int m_itemID;
    private Vector3 mLocalScale;
    private string curMoneyName;
    private float imageScale;

    void Awake()
    {
        Client.Instance.SoulFragmentCharge += SoulFragmentShopCharge;
        // The icon's scale from the prefab is captured once, so SetData can multiply imageScale
        // against it on every call without compounding.
        mLocalScale = fragSoulIcon.gameObject.transform.localScale;
    }

    void OnDestroy()
    {
        Client.Instance.SoulFragmentCharge -= SoulFragmentShopCharge;
    }

    /// <summary>
    /// Every cell receives this event, and only the matching position reacts. The bought state is
    /// set locally to 1 rather than re-read from the server.
    /// </summary>
    void SoulFragmentShopCharge(int pos)
    {
        if (pos == m_Pos)
        {
            m_ChargeTime = 1;
            SetChargeFlag();
        }
    }

    void SetChargeFlag()
    {
        // Any positive charge time counts as already bought: the currency icon is hidden and the
        // price is replaced by a grey text.
        if(m_ChargeTime > 0)
        {
            if (mSoulCost.gameObject.activeSelf) mSoulCost.gameObject.SetActive(false);
            costLbl.text = string.Format("[909090]{0}[-]", CDataMgr.GetText(3039));
        }
        else
        {
            if (!mSoulCost.gameObject.activeSelf) mSoulCost.gameObject.SetActive(true);
            costLbl.text = string.Format("{0}", m_Price);
        }
    }

    public void SetData(int itemId, int num, int pos, int price,int type,int chargeTime)
    {
        m_Num = num;
        m_Pos = pos;
        m_Price = price;
        m_ChargeTime = chargeTime;
        m_itemID = itemId;
        CItemData itemExcel = new CItemData();
        itemExcel.Init(itemId);
        itemcell.SetShopItemQuality(itemExcel);
        // Reset to 1 before GetIconPath runs, because GetIconPath overwrites it only when a
        // SoulShow row matches. Other items keep a scale of 1.
        imageScale = 1.0f;
        // m_itemID must already be assigned here, because GetIconPath reads the field rather than
        // only its parameter.
        bool isShowFrag = JudgeShowFrag(m_itemID);
        string iconName = GetIconPath(itemId);
        CItem item = new CItem(itemId, 0);
        itemcell.SetItem(item);
        if (!string.IsNullOrEmpty(iconName))
        {
            // Fragment icons are loaded from a path, other icons by name through GetMaterial. An
            // empty icon name leaves the material unchanged.
            if (isShowFrag)
            {
                fragSoulIcon.material = Singleton<TextureMgr>.Instance.GetMaterialPath(iconName, fragSoulIcon);
            }
            else
            {
                fragSoulIcon.material = Singleton<TextureMgr>.Instance.GetMaterial(iconName, fragSoulIcon, null);
            }
        }
        fragSoulIcon.depth = 15;
        
        if (isShowFrag)
        {
            string iconName1 = "Resources/Textures/UI/Icon/Icon_Item_SoulChip";
            fragSignIcon.gameObject.SetActive(true);
            fragSignIcon.material = Singleton<TextureMgr>.Instance.GetMaterialPath(iconName1, fragSignIcon);
        }
        else
        {
            fragSignIcon.gameObject.SetActive(false);
        }
        // The badge's size, top-left offset and depth are set whether or not it is visible.
        fragSignIcon.transform.localScale = new Vector3(25f, 25f, 1f);
        fragSignIcon.transform.localPosition = new Vector3(-29f, 29f, -3f);
        fragSignIcon.depth = 16;

        fragSoulIcon.gameObject.transform.localScale = new Vector3
            (imageScale * mLocalScale.x,imageScale * mLocalScale.y,imageScale * mLocalScale.z);

        // The count text appears only above 1, so 0 and 1 both show nothing.
        if (num > 1)
        {
            countLabel.text = Helper.GetBagItemNum(num);
        }
        else
        {
            countLabel.text = string.Empty;
        }
        // Besides returning the sprite name, this sets curMoneyName, which OnClick puts into the
        // confirm text. An unknown type gives a null sprite name and an empty money name.
        string spriteName = GetCostMoneyTypeName(type);
        mSoulCost.GetComponent<UISlicedSprite>().spriteName = spriteName;
        string showContent = string.Format("{0}", CDataMgr.Item.GetData(itemId, CItemTableField.ItemName));
        showContent = GetColorText(itemExcel.GetQuality(), showContent);
        descLbl.text = showContent;
        // Runs last so the price or bought display reflects the chargeTime just received.
        SetChargeFlag();
    }

    bool JudgeShowFrag(int itemID)
    {
        WDBSheetLine item = CDataMgr.Item.GetData(itemID);
        // Returns true exactly when the item row's Function column equals 801.
        if (item.GetData<int>(CItemTableField.Function) == 801) return true;
        return false;
    }

    string GetColorText(int quility, string showContent)
    {
        // Qualities 1 to 9 each wrap the text in a colour, with 5 using an explicit hex value. Any
        // other quality returns the text unchanged.
        switch (quility)
        {
            case 1:
                showContent = ColorOperation.MakeGrayColor(showContent);
                break;
            case 2:
                showContent = ColorOperation.MakeWhiteColor(showContent);
                break;
            case 3:
                showContent = ColorOperation.MakeGreenColor(showContent);
                break;
            case 4:
                showContent = ColorOperation.MakeBlueColor(showContent);
                break;
            case 5:
                showContent = ColorOperation.MakeColorStr("9932cc", showContent);
                break;
            case 6:
                showContent = ColorOperation.MakeOrangeColor(showContent);
                break;
            case 7:
                showContent = ColorOperation.MakeRedColor(showContent);
                break;
            case 8:
                showContent = ColorOperation.MakeGoldColor(showContent);
                break;
            case 9:
                showContent = ColorOperation.MakePinkColor(showContent);
                break;
            default:
                break;
        }
        return showContent;
    }

    string GetCostMoneyTypeName(int type)
    {
        curMoneyName = string.Empty;
        switch (type)
        {
            case 1:
                curMoneyName = CDataMgr.GetText(3004);
                return "goldmoney";
            case 2:
                curMoneyName = CDataMgr.GetText(7006);
                return "diamond";
            case 3:
                curMoneyName = CDataMgr.GetText(3073);
                return "diamond_red";
            case 4:
                curMoneyName = CDataMgr.GetText(3005);
                return "Hornor";
            case 5:
                curMoneyName = CDataMgr.GetText(47451);
                return "SoulFragMoney";
            default:
                return null;
        }
    }

    string GetIconPath(int itemId)
    {
        // The fragment check and the item-table lookup use m_itemID, while the SoulShow match uses
        // the itemId parameter. SetData passes the same value to both, so they agree.
        bool isShowSoul = JudgeShowFrag(m_itemID);
        if (isShowSoul)
        {
            // A linear scan where the first row with this ItemId wins. It also sets imageScale as
            // a side effect. If no row matches, the method falls through to an empty string.
            for (int i = 0; i < CDataMgr.SoulShow.GetRecordCount(); i++)
            {
                WDBSheetLine itemRow = CDataMgr.SoulShow.GetDataByNumber(i);
                if (itemRow.GetData<int>(WDB_SoulShow.ItemId) == itemId)
                {
                    imageScale = itemRow.GetData<float>(WDB_SoulShow.Image_Scale);
                    return itemRow.GetData<string>(WDB_SoulShow.Icon);
                }
            }
        }
        else
        {
            WDBSheetLine item = CDataMgr.Item.GetData(m_itemID);
            if (item != null)
            {
                string icon = item.GetData<string>(CItemTableField.Icon);
                return icon;
            }
        }
        return string.Empty;
    }

    void OnClick()
    {
        MessageBox messageBox = new MessageBox();
        // A bought slot gets a single-button notice. Otherwise, the confirm text is formatted with
        // the price, currency name, count and item name, in that order.
        if (m_ChargeTime > 0)
        {
            messageBox.ShowSingleBtn(string.Format(CDataMgr.GetText(30082), CDataMgr.Item.GetData(m_itemID, CItemTableField.ItemName)), transform.parent.gameObject,
                () =>
                {
                    return;
                });
        }
        else
        {
            messageBox.Show(string.Format(CDataMgr.GetText(47449), m_Price, curMoneyName, m_Num, CDataMgr.Item.GetData(m_itemID, CItemTableField.ItemName)),
                transform.parent.gameObject, () =>
                {
                    CClientSendMessage.SendSoulFragmentShopCharge(m_Pos);
                }, () =>
                {
                    return;
                });
        }
    }
}
