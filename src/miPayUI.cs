/*
 * Builds a grid of payment option cells from a downloaded pay config, then sends a purchase to
 * either a native platform payment call or an in-app web page. Awake subscribes to three Client
 * events and OnDestroy removes them. Start lays out the cells and asks the server for the current
 * double-amount promotion, and RefreshUI uses the reply to flag each cell. A cell click stores the
 * chosen config in m_CurrCfg and requests either a month-card purchase (Type 2) or an order ID
 * (Type 1); a confirmed month card also leads to an order-ID request. The order-ID reply reaches
 * DoPayment, which reads m_CurrCfg, so a selection must be stored before that reply arrives.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using net_protocol;

public class miPayUI : MonoBehaviour
{
    #region Prefab
    public UILabel m_TipsLabel;
    #endregion
	/// <summary>
	/// Config of the last clicked cell, set in OnBuyBtnClick and read by DoPayment and IxleLiaPay
	/// without a null check.
	/// </summary>
	private PayConfig m_CurrCfg;
    /// <summary>
    /// Web view for the web payment path; it is cleared when the page calls back or, on Android,
    /// when Escape is pressed.
    /// </summary>
    private WebViewObject mWebView;
    public GameObject m_CellPrefab;
    public GameObject m_ParentObj;

    public float h_space = 47.5f;
    public float v_space = 30f;
    public Vector3 m_StartPos = new Vector3(-310f, 53f);
    public Vector2 m_CellV = new Vector2(175f, 220f);
    /// <summary>
    /// Cell controllers in config order, refilled in Start and walked by RefreshUI.
    /// </summary>
    List<miPayClick> list = new List<miPayClick>();

    void Awake()
    {
        // Subscribing here, before Start sends its request, lets the promotion reply be received;
        // OnDestroy removes the same three handlers.
        Singleton<Client>.Instance.ChargeOrderID += GetChargeOrderID;
        Singleton<Client>.Instance.ChargeDoubleAmount += RefreshUI;
        Singleton<Client>.Instance.MonthCardCharge += MonthCardCharge;
    }

    void Start()
    {
        // Without a downloaded config, no cells are built and no promotion request is sent.
        if(CustomPayDownload.gConfig != null)
        {
            list.Clear();
            bool isExist = false;
            int cols = 0;
            int length = CustomPayDownload.gConfig.ConfigList.Count;
            for(int i = 0; i < length; i++)
            {
                PayConfig cfg = CustomPayDownload.gConfig.ConfigList[i] as PayConfig;
                // Any Type 2 entry puts an extra text line before the standard tip.
                if(cfg.Type == 2) isExist = true;
                GameObject cell = NGUITools.AddChild(m_ParentObj, m_CellPrefab);
                int row_index = i / 5;
                int col_index = i % 5;
                // Five cells per row, growing right and down: for i = 7, row 1 and column 2 give
                // (-310 + 2 * 222.5, 53 - 1 * 250) = (135, -197).
                Vector3 pos = m_StartPos - new Vector3(-col_index * (m_CellV.x + h_space), row_index * (m_CellV.y + v_space), 0f);
                cell.transform.localPosition = pos;
                cell.name = "Payment_Cell_" + i;
                miPayClick click = cell.GetComponent<miPayClick>();
                click.target = this;
                click.payCfg = cfg;
                click.ShowUI();
                list.Add(click);
                cols += 1;
                UIDragObject uiDrag = cell.GetComponent<UIDragObject>();
                // Every cell drags the shared parent, so dragging any cell moves the whole grid.
                uiDrag.target = m_ParentObj.transform;
            }
            if(isExist)
            {
                m_TipsLabel.text = string.Format("{0}\n{1}", CDataMgr.GetText(30148), CDataMgr.GetText(30143));
            }
            else
            {
                m_TipsLabel.text = CDataMgr.GetText(30143);
            }

		
            //由于优惠时间问题,因此要求进入首充界面必须重新获得数据
            CClientSendMessage.SendChargeDoubleAmount();
        }
    }
    
    void OnDestroy()
    {
        Singleton<Client>.Instance.ChargeOrderID -= GetChargeOrderID;
        Singleton<Client>.Instance.ChargeDoubleAmount -= RefreshUI;
        Singleton<Client>.Instance.MonthCardCharge -= MonthCardCharge;
    }
    /// <summary>
    /// Writes the promotion state into each cell's own PayConfig, then asks the cell to redraw its
    /// activity flag. A closed promotion clears every flag.
    /// </summary>
    private void RefreshUI(S2CChargeDoubleAmount item)
    {
        if(CustomPayDownload.gConfig != null)
        {
            int length = list.Count;
            for(int i = 0; i < length; i++)
            {
                miPayClick ui = list[i];
                PayConfig cfg = ui.payCfg;
                if(item.open)
                {
                    if(FindChargeAmount(item, cfg.Number))
                    {
                        cfg.isOpen = true;
                        // Only open tiers get an award amount; a closed tier keeps its previous
                        // award_amount value.
                        cfg.award_amount = GetAwardAmount(cfg.Number, item.award_amount);
                    }
                    else
                    {
                        cfg.isOpen = false;
                    }
                }
                else
                {
                    cfg.isOpen = false;
                }
                ui.FreshActivityFlag();
            }
        }
    }

    /// <summary>
    /// The reply's charge_amount list excludes tiers, and award_amount lists the promoted tiers.
    /// Example: excluded [30] and awards for 30 and 60 give false for 30, true for 60 and false for
    /// 90.
    /// </summary>
    private bool FindChargeAmount(S2CChargeDoubleAmount item, int charge_amount)
    {
        //先判定是否该档次需要过滤
        int length = item.charge_amount.Count;
        for(int i = 0; i < length; i++)
        {
            int curr_water = item.charge_amount[i];
            if(curr_water.CompareTo(charge_amount) == 0)
            {
                return false;
            }
        }

        //最后查询所有列表是否包含该档次
        length = item.award_amount.Count;
        for(int i = 0; i < length; i++)
        {
            PBDoubleAmount temp = item.award_amount[i];
            if(temp.charge_amount.CompareTo(charge_amount) == 0)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// The first entry with a matching charge wins; with no match the result is 0.
    /// </summary>
    private int GetAwardAmount(int charge, List<PBDoubleAmount> item)
    {
        int res = 0;
        int count = item.Count;
        for(int i = 0; i < count; i++)
        {
            PBDoubleAmount temp = item[i];
            if(temp.charge_amount.CompareTo(charge) == 0)
            {
                res = temp.award_amount;
                break;
            }
        }
        return res;
    }

    private void GetChargeOrderID(string token, string orderid)
    {
        // The token is masked in the log; the order ID is logged as is.
        LKDebug.Log(string.Format("GetChargeOrderID::token = {0},orderid = {1}", "***", orderid));
        DoPayment(token, orderid);
    }

    private void MonthCardCharge()
    {
        //确认购买月卡，该消息通知服务器购买月卡成功，请求充值ID
        CClientSendMessage.SendChargeOrderID();
    }

    /// <summary>
    /// Any other Type overwrites m_CurrCfg but sends nothing.
    /// </summary>
    public void OnBuyBtnClick(object data)
    {
        LKDebug.Log("OnBuyBtnClick::data = " + (data == null));
        if(data != null)
        {
            m_CurrCfg = data as PayConfig;
            if(m_CurrCfg.Type == 2)
            {
                //客户端发送购买月卡
                CClientSendMessage.SendMonthCardCharge();
            }
            else if(m_CurrCfg.Type == 1)
            {
                //发请求充值ID
                CClientSendMessage.SendChargeOrderID();
            }
        }
    }

    private void DoPayment(string token, string orderid)
    {
        // The web payment path uses only m_CurrCfg and stored prefs; the token and order ID are
        // not passed on.
        if(PlatformSDKConfig.lkPayType == SDKPayType.SDK_PAY_Type_Lk)
        {
            IxleLiaPay();
        }
        else
        {
            string sid = PlayerPrefs.GetInt("lastServerID", 0).ToString();
            string productName = GameDefine.GoodsName;
            string productCount = "1";
            // A month card uses the localized name with count "1"; otherwise Number 60 gives count
            // "60" and the name "60" followed by GoodsName.
            if(m_CurrCfg.Type == 2)
            {
                productName = Singleton<InnerLocalization>.Instance.GetLocalizationText("MonthCardName", string.Empty);
            }
            else
            {
                productCount = m_CurrCfg.Number.ToString();
                productName = productCount + productName;
            }
            string curr_product_id = string.Empty;
            //加载数据中的商品id
            if(!string.IsNullOrEmpty(m_CurrCfg.Pid))
            {
                curr_product_id = m_CurrCfg.Pid;
            }
            // Apple payments need a product ID, so a missing Pid stops the payment before any
            // platform call.
            if(string.IsNullOrEmpty(curr_product_id)
                && PlatformSDKConfig.lkPayType == SDKPayType.SDK_PAY_Type_Apple)
            {
                LKDebug.LogError("Unity::DoPayment->product id is null");
                return;
            }

            var priceMultiple = PlatformSDKConfig.SharedInstance().GetFloatConfig(PlatformSDKConfig.ChargePriceRate,1);
            // The price is scaled by a configured rate (default 1) and truncated: Price 6 at rate
            // 0.7 gives 4.2, sent as "4".
            var productPrice = ((int)(m_CurrCfg.Price * priceMultiple)).ToString();
            string user_id = Singleton<CClientConfig>.Instance.UserName;

            // Braces are doubled because this is a string.Format template; its sixteen
            // placeholders are filled in order at the Format call below.
            string extJsonValue = "{{\"roleId\" : \"{0}\",\"roleName\" : \"{1}\",\"roleLevel\" : \"{2}\",\"platform\":\"{3}\",\"billingIndex\" : \"{4}\",\"userId\":\"{5}\",\"orderId\":\"{6}\",\"md5Key\":\"{7}\",\"bundleId\":\"{8}\",\"productId\":\"{9}\",\"productNumber\":\"{10}\",\"callback\":\"{11}\",\"freeName\":\"{12}\",\"vacCode\":\"{13}\",\"customCode\":\"{14}\",\"serverName\":\"{15}\"}}";
            string platform = string.Empty;
            if(Application.platform == RuntimePlatform.Android)
            {
                platform = "android";
            }
            else if(Application.platform == RuntimePlatform.IPhonePlayer)
            {
                platform = "ios";
            }

            string curr_productid = string.Empty;
            string curr_productCode = string.Empty;
            // A Pid with exactly one space splits into an ID and a code, for example "abc 123"
            // gives "abc" and "123". Any other shape leaves both empty, and the full Pid still
            // goes into productId.
            if (!string.IsNullOrEmpty(curr_product_id) && curr_product_id.IndexOf(' ') >= 0)
            {
                string[] pid_arry = curr_product_id.Split(new char[]{' '}, StringSplitOptions.RemoveEmptyEntries);
                if(pid_arry != null && pid_arry.Length == 2)
                {
                    curr_productid = pid_arry[0];
                    curr_productCode = pid_arry[1];
                }
            }
            // The auth token is handed to the platform before U3dPay is called.
            Singleton<PlatformCall>.Instance.Call("U3dSetAuth", token, Singleton<CClientConfig>.Instance.UserName);
            var md5key = PlatformSDKConfig.SharedInstance().GetStringConfig(PlatformSDKConfig.Md5KeyForKY, string.Empty);
            var bundleId = PlatformSDKConfig.SharedInstance().GetStringConfig(PlatformSDKConfig.BundleId, string.Empty);
            // Percent-encoding keeps quotes in the role name from breaking the JSON text.
            var role_name = Uri.EscapeDataString(Client.ClientRole.name);
            // The billing index is looked up per price, for example price "9" reads key
            // BillingIndex + "_9".
            var billIndex = PlatformSDKConfig.SharedInstance().GetStringConfig(PlatformSDKConfig.BillingIndex + "_" + productPrice , string.Empty);
            string extJson = string.Format(extJsonValue, Client.ClientRole.role_id, role_name, Client.ClientRole.level, platform, billIndex, user_id, orderid, md5key, bundleId, curr_product_id, productCount, GameDefine.m_CashURL, productName, curr_productid, curr_productCode, PlayerPrefsEx.GetString("lastServerName"));
            // The md5 key is masked wherever it appears in the logged JSON.
            LKDebug.Log("DoPayment::extJsonValue = " + (string.IsNullOrEmpty(md5key) ? extJson : extJson.Replace(md5key, "***")));

            Singleton<PlatformCall>.Instance.Call("U3dPay", sid, productPrice, productName, extJson);
        }
    }



    /// <summary>
    /// Opens the web payment page, returning silently when there is no stored server ID or either
    /// user ID is missing.
    /// </summary>
    private void IxleLiaPay()
    {
        if(this.gameObject == null)
        {
            return;
        }
        int sid = PlayerPrefs.GetInt("lastServerID");
        string user_id = Singleton<CClientConfig>.Instance.UserName;
        string plat_user_id = PlayerPrefs.GetString("arther_userId");

        if(sid == 0 || string.IsNullOrEmpty(user_id) || string.IsNullOrEmpty(plat_user_id))
        {
            return ;
        }

        //网页url
        string charge_url = GameDefine.m_CashURL.Replace('-', '=');
        string curr_type = string.Empty;
        if(m_CurrCfg.Type == 2)
        {
            curr_type = "mc";
        }
        // The placeholders take, in order, the game ID, server ID, user, platform user, price and
        // type ("mc" for a month card, empty otherwise).
        charge_url = string.Format(charge_url, PlayerPrefs.GetInt("GameID"), sid, user_id, plat_user_id, m_CurrCfg.Price, curr_type);
        // Escaping runs after formatting, so it applies to the filled-in values as well.
        charge_url = Uri.EscapeUriString(charge_url);

        mWebView = this.gameObject.GetComponent<WebViewObject>();
        if(mWebView == null)
        {
            mWebView = this.gameObject.AddComponent<WebViewObject>();
            mWebView.Init(
                (msg) => {
                    Debug.Log(string.Format("CallFromJS[{0}]", msg));
                    Destroy(mWebView);
                    mWebView = null;
                });

            if(Application.platform == RuntimePlatform.IPhonePlayer)
            {
                // On iOS, this script gives the page a window.Unity.call that loads a hidden
                // iframe with a unity: URL, so page messages reach the callback above.
                mWebView.EvaluateJS(@""
                                    + "window.addEventListener('load', function() {"
                                    + "\twindow.Unity = {"
                                    + "\t\tcall:function(msg) {"
                                    + "\t\t\tvar iframe = document.createElement('IFRAME');"
                                    + "\t\t\tiframe.setAttribute('src', 'unity:' + msg);"
                                    + "\t\t\tdocument.documentElement.appendChild(iframe);"
                                    + "\t\t\tiframe.parentNode.removeChild(iframe);"
                                    + "\t\t\tiframe = null;"
                                    + "\t\t}"
                                    + "\t}}, false);");
            }

            mWebView.LoadURL(charge_url);
            // The page is shown only after the URL has been loaded into the new view.
            mWebView.SetVisibility(true);
            LKDebug.Log(charge_url);
        }
    }
 
    void Update()
    {
        // On Android, the back key closes an open payment page.
        if(Application.platform == RuntimePlatform.Android
            && mWebView != null 
            && Input.GetKeyDown(KeyCode.Escape))
        {
            Destroy (mWebView);
            mWebView = null;
        }
    }
    private void OnClose()
    {
        // Destroying the object triggers OnDestroy, which unsubscribes the Client events.
        Destroy(this.gameObject);
    }
}
