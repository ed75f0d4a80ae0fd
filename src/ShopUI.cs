/*
 * Builds a paged shop window. Awake subscribes six Client events and OnDestroy removes them.
 * OpenShop calls RefreshUI, which stores the shop type, fills pages of up to nine ShopItemCells
 * from the Shop table or, for type 100, from newShopData, sets titles and the currency sprite, and
 * then runs one currency display routine chosen by type. The previous and next buttons turn pages
 * through m_UIPageController, and currency and purchase events update the labels.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ShopUI : MonoBehaviour
{
    public UIPageController m_UIPageController;
    public GameObject m_PreButton;
    public GameObject m_NextButton;
    public GameObject m_ShopCellPrefab;
    public GameObject m_ShopPagePrefab;
    public GameObject m_PlayerMoney;

    public UILabel m_moneyTitle;
    public UILabel m_moneyNumber;
    public UILabel m_ShopTopLabel;    
    public UILabel m_ShopBottomLabel;
    public BackgroundGenerator m_BackGround;

    public UILineFlowLayout m_TitleLayout;

    public UISprite GoldSprite;
    public UILabel m_titleMoneyNum;

    public int posX;
    public int posY;
    public int offsetX;
    public int offsetY;

    private int type;

    /// <summary>
    /// Source of cells, costs and filters for type 100; it must be assigned before OpenShop fires
    /// with that type, or no cells are built.
    /// </summary>
    public NewShopData newShopData;


    public int Type
    {

        get { return type; }
    }

    void Awake()
    {
        // Each handler is removed in OnDestroy by a new delegate to the same method, which matches
        // because delegates compare by target and method.
        Singleton<Client>.Instance.OpenShop += new Client.OnOpenShop(RefreshUI);
        Singleton<Client>.Instance.MedalChanged += new Client.OnMedalChanged(OnMoneyChange);
        Singleton<Client>.Instance.BuyItemSuccess += new Client.OnBuyItemSuccess(OnBuyItemSuccess);
        Singleton<Client>.Instance.SoulMoneyChange += new Client.OnSoulMoneyChange(OnSoulMoneyChange);
        Singleton<Client>.Instance.GangGvGPointChange += new Client.OnGangGvGPointChange(OnGangGvGPointChange);
        Singleton<Client>.Instance.BalanceShopBuy += new Client.OnBalanceShopBuy(OnBalanceBuy);
    }

    void OnDestroy()
    {
        Singleton<Client>.Instance.OpenShop -= new Client.OnOpenShop(RefreshUI);
        Singleton<Client>.Instance.MedalChanged -= new Client.OnMedalChanged(OnMoneyChange);
        Singleton<Client>.Instance.BuyItemSuccess -= new Client.OnBuyItemSuccess(OnBuyItemSuccess);
        Singleton<Client>.Instance.SoulMoneyChange -= new Client.OnSoulMoneyChange(OnSoulMoneyChange);
        Singleton<Client>.Instance.GangGvGPointChange -= new Client.OnGangGvGPointChange(OnGangGvGPointChange);
        Singleton<Client>.Instance.BalanceShopBuy -= new Client.OnBalanceShopBuy(OnBalanceBuy);
    }

    void RefreshUI(int shopType)
    {
        type = shopType;

        // 初始化页面
        initPagePrefab();
        initShopLabelAndSprite();

        // Type 12 shows medals, 17 shows gvg points, 100 shows hero_balance_score, and every other
        // type goes through OnSoulMoneyChange, which shows the money panel only for type 16.
        if (type == 12)
        {
            OnMoneyChange();
        }
        else if (type == 17)
        {
            OnGangGvGPointChange();
        }
        else if (type == 100)
        {
            OnBalanceChange();
        }
        else
        {
            OnSoulMoneyChange(Client.ClientRole.soul_money);
        }
    }
    #region 初始化
    /// <summary>
    /// 初始化翻页器上的Page
    /// </summary>
    void initPagePrefab()
    {
        // Counts cells on the current page; it goes back to zero whenever a new page starts.
        int itemCount = 0;//记录添加了多少条道具
        
        List<GameObject> pageObjs = new List<GameObject>();

        int end = 0;
        // For type 100 the loop runs once per serverData entry, so a null newShopData leaves end
        // at 0 and builds no pages.
        if(type != 100)
        {
            end = CDataMgr.Shop.GetRecordCount();
        }
        else
        {
            if (newShopData != null)
            {
                end = newShopData.serverData.Count;
            }
        }

        for (int i = 0; i < end; i++)
        {
            int shopType = CDataMgr.Shop.GetDataByNumber<int>(i,WDB_ShopField.ShopType);
            int vipLevel = CDataMgr.Shop.GetDataByNumber<int>(i, WDB_ShopField.VipLv);
            int roleLevel = CDataMgr.Shop.GetDataByNumber<int>(i, WDB_ShopField.RoleLv);
            int id = CDataMgr.Shop.GetDataByNumber<int>(i, WDB_ShopField.ID);

            int occupation = CDataMgr.Item.GetData<int>(id, CItemTableField.UseProfession);
            // For type 100 the table values are replaced by newShopData's shared filters and the
            // item_id of entry i.
            if(100 == type)
            {
                if (newShopData == null)
                {
                    return;
                }
                shopType = newShopData.ShopType;
                vipLevel = newShopData.VipLv;
                roleLevel = newShopData.RoleLv;
                id = newShopData.serverData[i].item_id;
                occupation = newShopData.Occupation;
            }
            // 根据职业
            if (occupation != -1 && occupation != 1 << Client.ClientRole.occupation)
                continue;
            if (shopType != type)
                continue;
            //vip
            if (Client.VipMgr.Vip.Level < vipLevel)
                continue;
            //level
            if (Client.ClientRole.level < roleLevel)
                continue;

            // Every MaxPageItem (9) cells a new page of width 960 is added, and later cells go
            // onto the newest page.
            if (itemCount % MaxPageItem == 0)
            {
                itemCount = 0;
                GameObject page = UIAddPage.AddOnePage(m_UIPageController, m_ShopPagePrefab, 960);
                pageObjs.Add(page);
            }
            GameObject itemObj = NGUITools.AddChild(pageObjs[pageObjs.Count - 1], m_ShopCellPrefab);

            // Three columns: itemCount 4 gives column 1 and row 1, i.e. (posX + offsetX, posY -
            // offsetY).
            itemObj.transform.localPosition = new Vector3(posX + offsetX * (itemCount % 3), posY - offsetY * (itemCount / 3), 0);

            ShopItemCell cell = itemObj.GetComponent<ShopItemCell>();
            cell.shopUI = this;
            // Set before setShopData because the cell's setBtnState reads it to index serverData
            // for type 100.
            cell.BalanceIndex = i;
            cell.setShopData(id, shopType);

            ++itemCount;
        }

        // Every UIDragXPage child, inactive ones included, gets the page width and page count, and
        // the first one becomes pageCell0.
        UIDragXPage[] ArrayDragXPage = m_UIPageController.gameObject.GetComponentsInChildren<UIDragXPage>(true);
        for (int i = 0; i < ArrayDragXPage.Length; i++)
        {
            ArrayDragXPage[i].SetPageInformation(m_UIPageController.transform, 960, m_UIPageController.pages.Count);
        }

        if (ArrayDragXPage.Length > 0)
        {
            m_UIPageController.pageCell0 = ArrayDragXPage[0].gameObject;
        }

        // The new pages start inactive, and the controller is then turned to page 0 at once.
        foreach (GameObject page in pageObjs)
        {
            page.SetActive(false);
        }

        m_UIPageController.SimulatorOnClickTurnPageImmediately(0);
    }

    void OnClose()
    {
        Destroy(this.gameObject);
    }

    void initShopLabelAndSprite()
    {
        // Reset on each call and overridden only by some cases below; cases that do not set the
        // bottom label leave its earlier text.
        GoldSprite.spriteName = "goldmoney";
        string title = string.Empty;
        switch ((ShopTypes)type)
        {
            case ShopTypes.ST_Diamond:
                title = CDataMgr.GetText(EClientText.E_CT_3027);
                m_ShopTopLabel.text = CDataMgr.GetText(EClientText.E_CT_3031);
                m_ShopBottomLabel.text = CDataMgr.GetText(41801);
                break;
            case ShopTypes.ST_Equip:
                title = CDataMgr.GetText(EClientText.E_CT_3028);
                m_ShopTopLabel.text = CDataMgr.GetText(EClientText.E_CT_3032);
                break;
            case ShopTypes.ST_Map:
                title = CDataMgr.GetText(EClientText.E_CT_3075);
                m_ShopTopLabel.text = CDataMgr.GetText(EClientText.E_CT_3076);
                break;
            case ShopTypes.ST_Skill:
                title = CDataMgr.GetText(EClientText.E_CT_3122);
                m_ShopTopLabel.text = CDataMgr.GetText(EClientText.E_CT_3123);
                m_ShopBottomLabel.text = CDataMgr.GetText(41800);
                break;
            case ShopTypes.ST_RUNE:
                title = CDataMgr.GetText(EClientText.E_CT_3144);
                m_ShopTopLabel.text = CDataMgr.GetText(EClientText.E_CT_3145);
                break;
            case ShopTypes.ST_PVPStride:
                title = CDataMgr.GetText(EClientText.E_CT_7187);
                m_ShopTopLabel.text = CDataMgr.GetText(EClientText.E_CT_3177);
                m_ShopBottomLabel.text = CDataMgr.GetText(10742);
                GoldSprite.spriteName = "xunzhang_gold";
                GoldSprite.transform.localScale = new Vector3(26, 26, 1);
                GoldSprite.transform.localPosition = new Vector3(-303, -226, 0);
                break;
            case ShopTypes.ST_SoulShop:
                title = CDataMgr.GetText(46507);
                m_ShopTopLabel.text = CDataMgr.GetText(46508);
                m_ShopBottomLabel.text = CDataMgr.GetText(46509);
                GoldSprite.spriteName = "soulpower";
                GoldSprite.transform.localScale = new Vector3(26, 26, 1);
                GoldSprite.transform.localPosition = new Vector3(-303, -226, 0);
                break;
            case ShopTypes.ST_RedFragementShop:
                title = CDataMgr.GetText(47324);
                m_ShopTopLabel.text = CDataMgr.GetText(47378);
                m_ShopBottomLabel.text = CDataMgr.GetText(47379);
                GoldSprite.gameObject.SetActive(false);
                break;
            case ShopTypes.ST_3V3Shop:
                title = CDataMgr.GetText(47682);
                m_ShopTopLabel.text = CDataMgr.GetText(47378);
                m_ShopBottomLabel.text = CDataMgr.GetText(47681);
                break;
            default:
                break;
        }
        m_BackGround.SetTitleStr(title);

        m_TitleLayout.RefreshNow();
        
    }
    #endregion

    #region 事件
    void OnPrePage()
    {
        // The current page comes from GetLastPage; one step back is requested without the button
        // animation.
        int currentPage = m_UIPageController.GetLastPage();
        currentPage--;

        m_UIPageController.SimulatorOnClickTurnPageWithoutButton(currentPage);
    }

    void OnNextPage()
    {
        int currentPage = m_UIPageController.GetLastPage();
        currentPage++;

        m_UIPageController.SimulatorOnClickTurnPageWithoutButton(currentPage);
    }

    void OnTurnPage()
    {
        CheckArrowBtn();
    }
    #endregion

    void CheckArrowBtn()
    {
        // The first page hides Previous, the last hides Next, and with fewer than two pages Next
        // is hidden as well, which overrides the first branch.
        if (m_UIPageController.GetLastPage() == 0)
        {
            m_PreButton.SetActive(false);
            m_NextButton.SetActive(true);
        }
        else if (m_UIPageController.GetLastPage() == m_UIPageController.pages.Count - 1)
        {
            m_PreButton.SetActive(true);
            m_NextButton.SetActive(false);
        }
        else
        {
            m_PreButton.SetActive(true);
            m_NextButton.SetActive(true);
        }

        if (m_UIPageController.GetAllPages().Count < 2)
        {
            m_NextButton.SetActive(false);
        }
    }

    void OnBalanceChange()
    {
        // Used for type 100: it sets and shows the currency sprite at 30x30 and shows
        // hero_balance_score.
        GoldSprite.spriteName = "icon_fuhuobi";
        GoldSprite.gameObject.SetActive(true);
        GoldSprite.transform.localScale = new Vector3(30, 30, 0f);
        m_PlayerMoney.SetActive(true);
        m_moneyNumber.gameObject.SetActive(true);
        m_moneyNumber.text = Client.ClientRole.hero_balance_score.ToString();
    }

    void OnMoneyChange()
    {
        // Also runs on MedalChanged for any shop, so for types other than 12 it hides the money
        // panel.
        if (type == 12)
        {
            m_PlayerMoney.SetActive(true);
            m_moneyNumber.text = Client.ClientRole.medal.ToString();
        }
        else
        {
            m_PlayerMoney.SetActive(false);
        }
    }

    void OnSoulMoneyChange(int soulMoney)
    {
        // Only type 16 shows soul money; RefreshUI calls this for every unlisted type, and for
        // those it hides the panel.
        if (type == 16)
        {
            m_PlayerMoney.SetActive(true);
            m_moneyNumber.text = soulMoney.ToString();
        }
        else
        {
            m_PlayerMoney.SetActive(false);
        }
    }

    void OnGangGvGPointChange()
    {
        // Type 17 hides the money panel and puts the points into the title label through format
        // text 47318; other types hide that label's parent.
        if (type == 17)
        {
            m_PlayerMoney.SetActive(false);
            m_titleMoneyNum.text = string.Format(CDataMgr.GetText(47318), Client.ClientRole.gvg_point);
        }
        else
        {
            m_PlayerMoney.SetActive(false);
            m_titleMoneyNum.transform.parent.gameObject.SetActive(false);
        }
    }
    
    /// <summary>
    /// Nine cells fill the 3x3 grid laid out in initPagePrefab.
    /// </summary>
    private static int MaxPageItem = 9;

    void OnBuyItemSuccess(int itemId)
    {
        // Scans the whole Item table; the last row with a matching ID sets the Function, and no
        // match leaves 0, which shows no tip.
        int recordCounts = CDataMgr.Item.GetRecordCount();
        int materialType = 0;
        for (int i = 0; i< recordCounts; ++i)
        {
            int ID = CDataMgr.Item.GetDataByNumber<int>(i, CItemTableField.ItemID);
            if (ID == itemId)
            {
                materialType = CDataMgr.Item.GetDataByNumber<int>(i, CItemTableField.Function);
            }
        }

        // Only Functions 506 and 90 show a tip after a purchase.
        switch (materialType)
        {
            case 506:
                Client.DoTishiCentreSimple(45114, 1);
                break;
            case 90:
                Client.DoTishiCentreSimple(46611, 1);
                break;
            default:
                break;
        }
    }

    void OnBalanceBuy(int id)
    {
        // After a balance purchase it shows tip 45122 and refreshes only the score label.
        Client.DoSimpleTiShiCentre(45122);

        m_moneyNumber.text = Client.ClientRole.hero_balance_score.ToString();
    }
}
