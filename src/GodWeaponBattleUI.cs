using System.Collections;
using UnityEngine;

// Token: 0x020006FD RID: 1789
public class GodWeaponBattleUI : MonoBehaviour
{
    // Token: 0x06003C29 RID: 15401 RVA: 0x000203FD File Offset: 0x0001E7FD
    private void Awake()
    {
        // This is a plain event, added in Awake and removed in OnDestroy, so counts keep updating
        // while the object is inactive.
        Singleton<Client>.Instance.DayCountUpdate += OnDayCountUpdate;
    }

    // Token: 0x06003C2A RID: 15402 RVA: 0x00020415 File Offset: 0x0001E815
    private void OnDestroy()
    {
        Singleton<Client>.Instance.DayCountUpdate -= OnDayCountUpdate;
    }

    // Token: 0x06003C2B RID: 15403 RVA: 0x002813A4 File Offset: 0x0027F7A4
    private void Start()
    {
        // Must run before AddPage, which takes the page width from the clip range set here.
        InitPanel();
        foreach (DictionaryEntry entry in Client.GWBattleMgr.BarierDic)
        {
            var key = (int) entry.Key;
            var isCur = false;
            // Keys up to CurBattleType get a page. A negative CurBattleType adds every key. Pages
            // follow the dictionary's enumeration order.
            if ((Client.GWBattleMgr.CurBattleType >= 0 && key <= Client.GWBattleMgr.CurBattleType) ||
                Client.GWBattleMgr.CurBattleType < 0)
            {
                isCur = true;
            }

            if (isCur)
            {
                AddPage(key, (int) BattlePagePanel.clipRange.z);
            }
        }

        // InitPage comes last because it may read the page count.
        RefreshSceneCount();
        RefreshBack();
        InitPage();
    }

    // Token: 0x06003C2C RID: 15404 RVA: 0x002814A4 File Offset: 0x0027F8A4
    private void RefreshBack()
    {
        Back.material.mainTexture = Back.AysnLoadTex("Textures/UITexture/GodWeapon/backgodarm", ".png");
        var autoSize = Back.GetComponent<AutoSize>();
        if (autoSize == null)
        {
            autoSize = Back.gameObject.AddComponent<AutoSize>();
        }

        if (autoSize != null)
        {
            // A UIRoot and a UICamera must exist in the scene, or this throws.
            var uiroot = FindObjectOfType(typeof(UIRoot)) as UIRoot;
            var uicamera = FindObjectOfType(typeof(UICamera)) as UICamera;
            autoSize.cam = uicamera.camera;
            autoSize.root = uiroot.gameObject.transform;
        }
    }

    // Token: 0x06003C2D RID: 15405 RVA: 0x00281560 File Offset: 0x0027F960
    private void RefreshSceneCount()
    {
        m_GWSceneCount = Client.QueryDayCountByType(DayCountEnum.GODWEAPON_SCENE_COUNT);
        m_GWBuySceneCount = Client.QueryDayCountByType(DayCountEnum.GODWEAPON_SCENE_BUY_COUNT);
        var text = Client.GetText(10403);
        // Text 10403 is formatted with the remaining attempts as {0}.
        LbL_ChallengTimes.text = string.Format(text, m_GWSceneCount);
    }

    // Token: 0x06003C2E RID: 15406 RVA: 0x002815B0 File Offset: 0x0027F9B0
    public void AddBar(Barrier bar, GameObject parent)
    {
        var flagPrefab =
            (GameObject) Resources.Load("Prefab/UI/GodWeaponBattle/GodWeaponFlag", typeof(GameObject));
        var flagGo =
            (GameObject) Instantiate(flagPrefab, flagPrefab.transform.position, flagPrefab.transform.rotation);
        if (flagGo != null)
        {
            flagGo.transform.parent = parent.transform;
            // The flag sits at the bar's Xsitz/Ysitz at z -5. Arrows for the bar's scene are added
            // after it.
            flagGo.transform.localPosition = new Vector3(bar.Xsitz, bar.Ysitz, -5f);
            flagGo.transform.localScale = new Vector3(1f, 1f, 0f);
            var weaponFlag = flagGo.GetComponent<GodWeaponFlag>();
            if (weaponFlag != null)
            {
                weaponFlag.Init(this.gameObject, bar);
            }

            AddArrow(bar.SceneID, parent);
        }
    }

    // Token: 0x06003C2F RID: 15407 RVA: 0x002816B4 File Offset: 0x0027FAB4
    public void AddArrow(BarrierArrow arr, GameObject parent)
    {
        var arrowPrefab =
            (GameObject) Resources.Load("Prefab/UI/GodWeaponBattle/GodWeaponArrow", typeof(GameObject));
        var arrow =
            (GameObject) Instantiate(arrowPrefab, arrowPrefab.transform.position, arrowPrefab.transform.rotation);
        if (arrow != null)
        {
            arrow.transform.parent = parent.transform;
            arrow.transform.localPosition = new Vector3(arr.Arrow.x, arr.Arrow.y, 0f);
            arrow.transform.localScale = new Vector3(1f, 1f, 0f);
            // The arrow is rotated by X1sitz degrees about z. Turn multiplies the x scale, so Turn
            // -1 gives x scale -1, a horizontal mirror.
            arrow.transform.localEulerAngles = new Vector3(0f, 0f, arr.X1sitz);
            var x = arrow.transform.localScale.x * arr.Turn;
            var y = arrow.transform.localScale.y;
            var z = arrow.transform.localScale.z;
            arrow.transform.localScale = new Vector3(x, y, z);
            // Arrows with State 0 use the "arrow_card_no" sprite.
            if (arr.State == 0)
            {
                var sprite = arrow.GetComponentInChildren<UISprite>();
                if (sprite != null)
                {
                    sprite.spriteName = "arrow_card_no";
                }
            }
        }
    }

    // Token: 0x06003C30 RID: 15408 RVA: 0x0028184C File Offset: 0x0027FC4C
    public void AddArrow(int SceneID, GameObject parent)
    {
        // With no map or no entry for the scene, no arrows are added.
        if (Client.GWBattleMgr.BarierArr != null && Client.GWBattleMgr.BarierArr.ContainsKey(SceneID))
        {
            var arrows = (ArrayList) Client.GWBattleMgr.BarierArr[SceneID];
            if (arrows != null)
            {
                for (var i = 0; i < arrows.Count; i++)
                {
                    AddArrow((BarrierArrow) arrows[i], parent);
                }
            }
        }
    }

    // Token: 0x06003C31 RID: 15409 RVA: 0x002818F0 File Offset: 0x0027FCF0
    public void AddPage(int BattleType, int pageSize)
    {
        var page = UIAddPage.AddOnePage(PageController, BattleUIPrefab, pageSize);
        var battlePage = page.GetComponent<GodWeaponBattlePage>();
        if (battlePage != null && Client.GWBattleMgr.BarierDic != null &&
            Client.GWBattleMgr.BarierDic.ContainsKey(BattleType))
        {
            var bars = (ArrayList) Client.GWBattleMgr.BarierDic[BattleType];
            if (bars != null)
            {
                for (var i = 0; i < bars.Count; i++)
                {
                    AddBar((Barrier) bars[i], battlePage.BarrierParent);
                }
            }
        }
    }

    // Token: 0x06003C32 RID: 15410 RVA: 0x00281990 File Offset: 0x0027FD90
    private void InitPanel()
    {
        // At 1.5 and wider, the clip width grows with the aspect ratio. For 16:9, 1.778 / 1.5 ×
        // 960 + 2 ≈ 1139.8. Narrower screens get 962, the same value the formula gives at exactly
        // 1.5.
        var clipRange = BattlePagePanel.clipRange;
        var baseAspect = 1.5f;
        var aspect = Screen.width / (float) Screen.height;
        if (aspect >= baseAspect)
        {
            clipRange.z = 960f * (aspect / baseAspect) + 2f;
        }
        else
        {
            clipRange.z = 962f;
        }

        BattlePagePanel.clipRange = clipRange;
    }

    // Token: 0x06003C33 RID: 15411 RVA: 0x002819EC File Offset: 0x0027FDEC
    private void RefreshBattleType()
    {
        // Page indices count from MinBattleType, so page 0 shows MinBattleType's name.
        var battleType = m_iCurPageIndex + Client.GWBattleMgr.MinBattleType;
        LbL_BattleName.text = (string) CDataMgr.Battle.GetData(battleType, WDB_BattleField.Name);
    }

    // Token: 0x06003C34 RID: 15412 RVA: 0x00281A24 File Offset: 0x0027FE24
    private void InitPage()
    {
        // A positive CurBattleType opens its own page. Zero or negative opens the last page.
        if (Client.GWBattleMgr.CurBattleType > 0)
        {
            m_iMaxPageIndex = Client.GWBattleMgr.CurBattleType - Client.GWBattleMgr.MinBattleType;
        }
        else
        {
            m_iMaxPageIndex = PageController.pages.Count - 1;
        }

        m_iCurPageIndex = m_iMaxPageIndex;
        RefreshBattleType();
        PageController.SimulatorOnClickTurnPageImmediately(m_iCurPageIndex);
    }

    // Token: 0x06003C35 RID: 15413 RVA: 0x00281A88 File Offset: 0x0027FE88
    private void PreMap()
    {
        // Keeps the index within 0..m_iMaxPageIndex.
        if (m_iCurPageIndex <= 0)
        {
            return;
        }

        m_iCurPageIndex--;
        PageController.SimulatorOnClickTurnPageWithoutButton(m_iCurPageIndex);
        RefreshBattleType();
    }

    // Token: 0x06003C36 RID: 15414 RVA: 0x00281ABC File Offset: 0x0027FEBC
    private void NextMap()
    {
        if (m_iCurPageIndex >= m_iMaxPageIndex)
        {
            return;
        }

        m_iCurPageIndex++;
        PageController.SimulatorOnClickTurnPageWithoutButton(m_iCurPageIndex);
        RefreshBattleType();
    }

    // Token: 0x06003C37 RID: 15415 RVA: 0x00281AEC File Offset: 0x0027FEEC
    private void OnTurnPage(int page)
    {
        m_iCurPageIndex = page;
        RefreshBattleType();
        // Both buttons are shown, then hidden at either end. A single page hides both.
        PreObj.SetActive(true);
        NextObj.SetActive(true);
        if (m_iCurPageIndex == 0)
        {
            PreObj.SetActive(false);
        }

        if (m_iCurPageIndex == m_iMaxPageIndex)
        {
            NextObj.SetActive(false);
        }
    }

    // Token: 0x06003C38 RID: 15416 RVA: 0x00281B58 File Offset: 0x0027FF58
    private void OnWeponFlagClick(Barrier bar)
    {
        // The node is shown first so the lookup by name can find it.
        Client.DoUINodeShow("ThroneSceneUI", true);
        var throneUI = GameObject.Find("ThroneSceneUI");
        if (throneUI != null)
        {
            var sceneInfo = throneUI.GetComponentInChildren<GodWeaponSceneInfo>();
            if (sceneInfo != null)
            {
                sceneInfo.Init(bar);
            }
        }
    }

    // Token: 0x06003C39 RID: 15417 RVA: 0x0002042D File Offset: 0x0001E82D
    private void OnDayCountUpdate(DayCountEnum daycount)
    {
        RefreshSceneCount();
    }

    // Token: 0x06003C3A RID: 15418 RVA: 0x00020438 File Offset: 0x0001E838
    private void OnOpenBox()
    {
        Client.DoUINodeShow("MagicBoxUI", true);
    }

    // Token: 0x06003C3B RID: 15419 RVA: 0x00281BB4 File Offset: 0x0027FFB4
    private void OnBuyTimes()
    {
        var messageBox = new MessageBox();
        // Price is 10 per purchase already made, plus 10. None bought gives 10 and three bought
        // gives 40. It reaches 100 at nine and is capped there.
        var price = m_GWBuySceneCount * 10 + 10;
        if (price > 100)
        {
            price = 100;
        }

        messageBox.Show(string.Format(CDataMgr.GetText(EClientText.E_CT_10415), price), gameObject, delegate
        {
            // The local count rises before the request is sent. The dialog then reopens with the
            // next price, so purchases chain until declined.
            m_GWBuySceneCount++;
            CClientSendMessage.SendGodWeaponAddSceneCount();
            OnBuyTimes();
        }, null);
    }

    // Token: 0x06003C3C RID: 15420 RVA: 0x00281C3C File Offset: 0x0028003C
    private void OnViewGodWeapon()
    {
        Client.DoUINodeShow("WeaponListUI", true);
        WeaponController.Instance().PosReset();
        WeaponController.Instance().Visiable = true;
    }

    // Token: 0x040029CE RID: 10702
    public UITexture Back;

    // Token: 0x040029CF RID: 10703
    public UIPageController PageController;

    // Token: 0x040029D0 RID: 10704
    public GameObject BattleUIPrefab;

    // Token: 0x040029D1 RID: 10705
    public UIPanel BattlePagePanel;

    // Token: 0x040029D2 RID: 10706
    public UILabel LbL_ChallengTimes;

    // Token: 0x040029D3 RID: 10707
    public UILabel LbL_BattleName;

    // Token: 0x040029D4 RID: 10708
    public GameObject NextObj;

    // Token: 0x040029D5 RID: 10709
    public GameObject PreObj;

    // Token: 0x040029D6 RID: 10710
    private int m_iCurPageIndex;

    // Token: 0x040029D7 RID: 10711
    private int m_iMaxPageIndex;

    // Token: 0x040029D8 RID: 10712
    private int m_GWSceneCount;

    // Token: 0x040029D9 RID: 10713
    private int m_GWBuySceneCount;
}
