/*
 * Runs a loading screen that first downloads a list of asset bundles and then loads the scene
 * named by Client.NextScene asynchronously. Start clears cached data and bundles, shows a random
 * background and calls LoadAsset. The download callbacks in LoadAsset fill prow with WWW handles
 * and set m_fJinDu. Each frame, Update reads this shared state: before the scene load it drives
 * the slider from m_fJinDu, shows the slowest download's percentage and watches total progress for
 * stalls, and once m_isLoadingScene is set it follows the AsyncOperation instead. A stall or a
 * missing resource ends in a message box whose button leads back to login.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LoaderControl : MonoBehaviour
{
	#region 变量...
	/// <summary>
	/// Assigned by Loading; Update reads it only after m_isLoadingScene is true and only while it
	/// is non-null.
	/// </summary>
	private AsyncOperation async;								
	public UISlider UIJingDu;									
	public UILabel UIText;										
	public UILabel LoadingText;									
	public UISprite SpriteLeft;									
	public UISprite SpriteRight;								
	public UISprite SpriteStar;									// 左边安全区的星星UI

	/// <summary>
	/// Bundle download progress from 0 to 1, written by LoadGameHallCallback as index / listCount
	/// and reset to 0 when the list completes.
	/// </summary>
	private float m_fJinDu;										// 进度
    private bool m_isLoadingScene;
    private List<string> m_assetList = new List<string>();

    /// <summary>
    /// Local x bounds for the star on the slider: progress 0 maps to 23.2 and progress 1 maps to
    /// 582.
    /// </summary>
    private float XLEFT = 23.2f;
    private float XRIGHT = 582f;
    /// <summary>
    /// The download whose percentage is shown; Update picks a new one when this is null or has
    /// finished.
    /// </summary>
    public WWW curw;
    /// <summary>
    /// Every non-null WWW reported by the download callback; Update sums these for stall detection,
    /// and ShowloadError clears the list.
    /// </summary>
    public List<WWW> prow = new List<WWW>();

    public UITexture loadingBg;
    public string progresstxt = string.Empty;
	public string showtxt = string.Empty;

    /// <summary>
    /// Set once all bundles finish with no not-found failure; Update then shows text 6310 instead
    /// of a percentage.
    /// </summary>
    private bool mallisok = false;

    /// <summary>
    /// lastProTotal is the last summed progress that changed, and difftime is the number of seconds
    /// it has stayed at the same whole percent.
    /// </summary>
    private float lastProTotal = 0.0f;
    private float difftime = 0.0f;
	#endregion//变量...

	#region 内部函数...

	/**
	  * \brief 根据进度，重新设置滑动条上星星的位置
	  * \param fPercent 进度，范围为0～1
	  * \return 无
	 */
	void SetStarSlider(float fPercent)
	{
		float SpriteStarPosY = SpriteStar.transform.localPosition.y;
		float SpriteStarPosZ = SpriteStar.transform.localPosition.z;

		// Example: fPercent 0.5 gives 23.2 + 558.8 * 0.5 = 302.6, and the 2.5 offset places the
		// star at x = 300.1.
		float PlayerPos = XLEFT + (XRIGHT - XLEFT) * fPercent;
		SpriteStar.transform.localPosition = new Vector3(PlayerPos - 2.5f, SpriteStarPosY, SpriteStarPosZ);
	}		
	#endregion//内部函数...

	#region 主要函数...
    private void Awake()
    {
        // Runs in Awake so the tip text and its side sprites are laid out before the first frame
        // renders.
        SetText();
    }

	void Start()
	{        
        // Sends a heartbeat immediately and then every 5 seconds until OnDestroy cancels it.
        InvokeRepeating("SayAlive", 0f, 5f);

        // Clears data and stops and destroys all bundles first, so UnloadUnusedAssets and
        // GC.Collect can reclaim that memory before new bundles arrive.
        Singleton<CDataMgr>.Instance.Clear();
        Singleton<Client>.Instance.BundleManager.ClearPanel();
        Singleton<Client>.Instance.BundleManager.StopMission();
        Singleton<Client>.Instance.BundleManager.DestoryAllBundle(true);

        Resources.UnloadUnusedAssets();
        System.GC.Collect();

        // While the checker is running, the screen offers only a quit button, and the return skips
        // all loading.
        if (Singleton<ApkChecker>.Instance.IsRunning())
        {
            MessageBox ms = new MessageBox();
            ms.ShowSingleBtn(CDataMgr.GetText(EClientText.E_CT_56), GameObject.Find("Camera"), delegate ()
            {
                Singleton<Client>.Instance.QuitGame();
                Application.Quit();
            });
            return;
        }

        // Allows 10 download threads for the bundle phase; Loading lowers this to 5 before the
        // scene load starts.
        Singleton<Client>.Instance.BundleManager.DManager.MaxThread = 10;

        LoadBg();
        LoadAsset();

        showtxt = Client.GetText( 8353 );
	    LoadingText.text = showtxt;
	}

    private void OnDestroy()
    {
        Destroy(this.gameObject);
        CancelInvoke("SayAlive");
    }                   

    private void SayAlive()
	{
        Client.NetWork.SendNetEmptyMessage(NetOpcodes_C2SEnum.C2S_MONITOR_ALIVE);
	}

    private void LoadBg()
    {
        // The integer Random.Range excludes its maximum, so this picks loading0.jpg, loading1.jpg
        // or loading2.jpg.
        string loadingBg_path = string.Format("loading/loading{0}.jpg", UnityEngine.Random.Range(0, 3));
        loadingBg.material = Singleton<Client>.Instance.BundleManager.SyncLoadTex(loadingBg_path, false);
    }

    private void SetText()
    {
        if (UIText != null)
        {
            int FiledIdx = 0;
            if (CDataMgr.LoadingText == null)
            {
                return;
            }
            int nRowCount = CDataMgr.LoadingText.GetRecordCount();
            // The integer maximum is exclusive, so the index runs from 1 to nRowCount - 1 and
            // record 0 is never chosen when there is more than one record.
            int nRowIndex = UnityEngine.Random.Range(1, nRowCount);
            WDBSheetLine line = CDataMgr.LoadingText.GetData(nRowIndex);
            if (line != null && CDataMgr.LoadingText.GetFieldByName("Dialog", out FiledIdx))
            {
                object value = line.GetData(FiledIdx);
                if (value != null)
                {
                    UIText.text = value.ToString();
                    // Multiplying the printed size by the font size gives the label width in local
                    // units. The side sprites sit 20 units past each half of the centred label;
                    // for example, width 300 at x 0 places them at -170 and 170.
                    UnityEngine.Vector2 size = UIText.font.CalculatePrintedSize(UIText.processedText, UIText.lineSpacingY, UIText.supportEncoding, UIText.FontSize) * (float)UIText.FontSize;
                    UnityEngine.Vector3 localPos = UnityEngine.Vector3.zero;
                    if (SpriteLeft != null)
                    {
                        localPos = SpriteLeft.transform.localPosition;
                        localPos.x = UIText.transform.localPosition.x - size.x * 0.5f - 20;
                        SpriteLeft.transform.localPosition = localPos;
                    }
                    if (SpriteRight != null)
                    {
                        localPos = SpriteRight.transform.localPosition;
                        localPos.x = UIText.transform.localPosition.x + size.x * 0.5f + 20;
                        SpriteRight.transform.localPosition = localPos;
                    }
                }
            }
        }        
    }

    void Update()
	{
        if(m_isLoadingScene)
        {
            if (async != null)
            {
                UIJingDu.sliderValue = async.progress;
                SetStarSlider(async.progress);
            }
        }
        else
        {
            UIJingDu.sliderValue = m_fJinDu;
            SetStarSlider(m_fJinDu);

            // Chooses the non-null download with the lowest progress below 1. If every download is
            // done, curw keeps its finished handle.
            if (((curw == null) || (curw.progress == 1)))
            {
                float minProgress = 1.0f;
                foreach (WWW w in prow)
                {
                    if (w != null)
                    {
                        if (w.progress < minProgress)
                        {
                            curw = w;
                            minProgress = w.progress;
                        }
                    }
                }
            }
            // Sums the progress of all tracked downloads; checkepro compares this sum across
            // frames to detect a stall.
            float progresstotal = 0.0f;
            bool havew = false;
            foreach (WWW w in prow)
            {
                if (w != null)
                {
                    havew = true;
                    progresstotal += w.progress;
                }
            }

            if (havew)
            {
                checkepro(progresstotal);
            }

            // Text priority is: finished message, then the current download percentage, then the
            // plain loading text.
            if (mallisok)
            {
                if (LoadingText != null)
                {
                    LoadingText.text = Client.GetText(6310);
                }
            }
            else if (curw != null)
            {                
                // Example: progress 0.456 is shown as "(45%)".
                LoadingText.text = showtxt + "(" + ((int)(curw.progress * 100)).ToString() + "%)";
            }
            else
            {
                LoadingText.text = showtxt;
            }
        }
	}

    void ShowloadError()
    {
        Debug.Log(".....................loading errorEEEEEEEEEEEEEEEEEEE");        
        curw = null;
        prow.Clear();
        MessageBox ms = new MessageBox();
        Singleton<Client>.Instance.BundleManager.Reset();
        ms.ShowSingleBtn(Singleton<InnerLocalization>.Instance.GetLocalizationText("ConnectError1", string.Empty), GameObject.Find("Camera"),
            delegate ()
            {
                Singleton<Client>.Instance.LoadLevel("LoginUI", EClientState.E_CS_Login);
            }, Singleton<InnerLocalization>.Instance.GetLocalizationText("Retry", string.Empty));
    }

    static MessageBox.OnOK nw;
    static MessageBox.OnOK nx;

    void checkepro(float val)
    {
        // Compares summed progress at whole-percent resolution, so sums of 1.234 and 1.238 both
        // give 123 and count as unchanged. If the sum stays unchanged for more than 50 accumulated
        // seconds, ShowloadError is called.
        if ((int)(lastProTotal * 100) == (int)(val * 100))
        {
            difftime += Time.deltaTime;
            if (difftime > 50)
            {
                ShowloadError();
            }
        }
        else
        {
            difftime = 0;
            lastProTotal = val;
        }
    }
    void LoadAsset()
	{
        LoaderTool ltool = new LoaderTool();
        ltool.LoadAll();
        this.m_assetList = ltool.AssetList;
        if (m_assetList.Count > 0)
        {
            // Captured by the callbacks below: the failure callback sets it, and the completion
            // callback checks it before starting the scene load.
            bool haveFaild = false;
            for (int i = 0; i < m_assetList.Count; i++)
            {
                Singleton<Client>.Instance.BundleManager.CheckLoadCache(m_assetList[i]);
            }
            mallisok = false;
            // The arguments are, in order: the completion callback, the per-bundle progress
            // callback, a null argument, a handler that records each WWW, and a failure handler
            // that flags not-found resources.
            Singleton<Client>.Instance.BundleManager.DownLoadBundlesAndDependencyPerCallback(m_assetList, delegate (object o)
            {
                if (haveFaild)
                {
                    Singleton<Client>.Instance.BundleManager.WriteToTheVersionTxt();
                    MessageBox ms = new MessageBox();
                    ms.ShowSingleBtn(CDataMgr.GetText(EClientText.E_CT_10433), GameObject.Find("Center"), delegate ()
                    {

                        Singleton<Client>.Instance.ExitToLogin();
                    }, CDataMgr.GetText(EClientText.E_CT_4));
                    return;
                }
                // Starts the scene coroutine and switches Update to following the AsyncOperation.
                StartCoroutine(Loading());
                m_isLoadingScene = true;
                mallisok = true;
            }, LoadGameHallCallback, null, delegate (WWW bconnect)
            {
                if (bconnect != null)
                {
                    prow.Add(bconnect);
                }
            }, delegate (string url, string error, int errorType)
            {
                switch (errorType)
                {
                    case (int)BundleManager.EFailCallBackError.E_RESOURCE_NOT_FOUND:
                        {
                            haveFaild = true;
                            break;
                        }

                }
                return;
            }
            );
        }
        else
        {
            // With no bundles to fetch, the screen goes straight to the scene load.
            m_isLoadingScene = true;
            StartCoroutine("Loading");

            m_fJinDu = 0f;
            if (LoadingText != null)
            {
                LoadingText.text = Client.GetText(6310);
            }
        }
	}

	private void LoadGameHallCallback( object userData, int listCount, int index)
	{
        // The callback can arrive after this object has been destroyed, for example when the cache
        // is cleared during an asynchronous load; returning here avoids touching UI that no longer
        // exists.
        if (this.gameObject ==null)//判断：脚本播放完删除， 会调用这个UpdateBundleAll,定义的 委托 仍在， 退出脚本就不存在。 清缓存时， 其异步加载没有结束
        {
            return;
        }

        // Example: index 3 of 12 gives 0.25. When index reaches listCount, the screen switches to
        // the scene phase and resets progress to 0.
        m_fJinDu = (float)index / (float)listCount;
		if (index < listCount)
			return;

        m_isLoadingScene = true;
        m_fJinDu = 0f;
		if (LoadingText != null)
		{
			LoadingText.text = Client.GetText(6310);
		}
	}

    IEnumerator Loading()
    {
        // Loads only when NextScene is non-empty; otherwise async stays null and Update leaves the
        // slider unchanged.
        if (Client.NextScene != null && Client.NextScene != string.Empty)
        {
            Singleton<Client>.Instance.BundleManager.DManager.MaxThread = 5;
            async = Application.LoadLevelAsync(Client.NextScene);

            yield return async;
        }
    }
    #endregion//主要函数...
}
