/*
 * Fetches the payment product configuration into a static PaymentAnalyse, then for the Apple pay
 * type builds an in-app purchase setup string and hands it to the native layer. DownloadProduct
 * starts a download coroutine when no config is cached and otherwise reuses the cached one. The
 * coroutine parses the response, invokes the caller's callback, and after a successful parse runs
 * the App Store setup. InitPaymentForAppstore joins product ids with '#' and splices server id,
 * game id and product list into the iOS config JSON before calling the native method.
 */
using UnityEngine;
using System.Collections;
using System.Text;

public class CustomPayDownload : MonoBehaviour
{
    /// <summary>
    /// 声明一个回调方法，当商品信息下载成功的时候返回
    /// </summary>
    public delegate void DownloadSuccess();

    /// <summary>
    /// 定制支付信息
    /// </summary>
    public static PaymentAnalyse gConfig = null;

    void OnEnable()
    {
        // Subscribes only if the SDK controller instance exists when this component is enabled.
        if (PlatformSDKController.mSelf != null)
            PlatformSDKController.mSelf.PayFinish += new PlatformSDKController.OnPayFinishDelegate(onPayFinish);
    }

    void OnDisable()
    {
        if (PlatformSDKController.mSelf != null)
            PlatformSDKController.mSelf.PayFinish -= new PlatformSDKController.OnPayFinishDelegate(onPayFinish);
    }

    /// <summary>
    /// 下载苹果商品信息
    /// </summary>
    public void DownloadProduct(DownloadSuccess succ = null)
    {
        if (null == gConfig)
        {
            string url = string.Format(GameDefine.m_PidURL, new object[0]);
            // Appends the current tick count as a query value, so each request URL is distinct.
            url += "?id=" + System.DateTime.Now.Ticks;
            if (!string.IsNullOrEmpty(url))
                StartCoroutine(DownloadProductID(url, succ));
        }
        else
        {
            if (SDKPayType.SDK_PAY_Type_Apple == PlatformSDKConfig.lkPayType)
                InitPaymentForAppstore();
        }
    }

    /// <summary>
    /// 下载苹果商品信息
    /// </summary>
    /// <param name="url">URL.</param>
    /// <param name="succ">Succ.</param>
    IEnumerator DownloadProductID(string url, DownloadSuccess succ = null)
    {
        WWW www = new WWW(System.Uri.EscapeUriString(url));
        yield return www;
        bool errorFlag = true;
        if (www.error == null)
        {
            // A config created here stays cached even when parsing fails, so later DownloadProduct
            // calls skip the download.
            if (null == gConfig)
                gConfig = new PaymentAnalyse();

            if (true == gConfig.Analyse(www.bytes))
                errorFlag = false;

            // The callback runs after any download without a network error, even if parsing
            // failed.
            if (null != succ) succ();
        }

        if (false == errorFlag)
        {
            if (SDKPayType.SDK_PAY_Type_Apple == PlatformSDKConfig.lkPayType)
                InitPaymentForAppstore();
        }
        else
        {
            LKDebug.Log("Get product config failed !!!");
        }
    }

    private void InitPaymentForAppstore()
    {
        StringBuilder builder = new StringBuilder();
        int nPidLength = gConfig.ConfigList.Count;
        for (int i = 0; i < nPidLength; ++i)
        {
            PayConfig config = gConfig.ConfigList[i] as PayConfig;
            if (!string.IsNullOrEmpty(config.Pid))
            {
                builder.Append(config.Pid);
                builder.Append("#");
            }
        }

        string productList = builder.ToString();
        // Drops the trailing separator: pids A and B give "A#B#" and then "A#B".
        if (productList.Length > 0 && '#' == productList[productList.Length - 1])
        {
            productList = productList.Substring(0, productList.Length - 1);
        }

        LKJson json = new LKJson();


        LKJsonObj obj = json.DeSerializer(PlatformSDKConfig.lkIosConfig);
        string param = string.Empty;
        // A default orientation of 0 is added only when the base config lacks one.
        if(obj.ContainsKey("orientation"))
        {
            param = ",\"serverId\":\"{0}\",\"gameId\":\"{1}\",\"productList\":\"{2}\"";
        }
        else
        {
            param = ",\"orientation\":\"0\",\"serverId\":\"{0}\",\"gameId\":\"{1}\",\"productList\":\"{2}\"";
        }
        param = string.Format(param,
                             PlayerPrefs.GetInt("lastServerID").ToString(), GameDefine.GameID.ToString(), productList);
        // Inserts before the last character, relying on the config ending in its closing brace, so
        // {"a":"1"} becomes {"a":"1","serverId":...}.
        string strIosConfig = PlatformSDKConfig.lkIosConfig.Insert(PlatformSDKConfig.lkIosConfig.Length - 1, param);
        string appID = string.Empty;
        if (obj.ContainsKey("appId"))
        {
            // appID stays empty when the config has no appId key.
            appID = (string)(obj["appId"]);
        }
        Singleton<PlatformCall>.Instance.Call("U3dInitIAPForAppstore", appID, strIosConfig);
    }
    private void onPayFinish(string transcation)
    {
    }

    private void onPaymentFailed(string msg)
    {
    }
}
