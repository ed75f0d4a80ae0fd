/*
 * Drives the ghost screen. Start subscribes to Client events and OnDestroy removes the same
 * handlers, so each server reply (equip, delete, merge, tame, power query, collect-time change)
 * refreshes the bag, the paged equip view or a label. The equipped IDs in
 * Client.GhostMar.CurEquipItemsID feed the page view, and the page on show supplies CurPageData.
 * Most action buttons copy CurPageData into GhostMar.ViewItemID before a sub-panel is loaded from
 * Resources under the info object. SetGhostPowerLbl shows the combat figure for ViewItemID, and
 * Update pumps the Client singleton each frame.
 */
using UnityEngine;
using System.Collections.Generic;
using net_protocol;

public class GhostUI : MonoBehaviour
{
    /// <summary>
    /// Parent of the sub-panels; OpenGhostPrefab activates it and adds each loaded prefab under its
    /// GhostInfoUI child.
    /// </summary>
    public GameObject info;

    //返回GhostMockMeterial的接受者
    public GameObject InfoCloseRecevier;

    /// <summary>
    /// Holds the GhostAccretaAwardUIController that OpenGhostPrefab hands to the accreta panel.
    /// </summary>
    public GameObject AccretAwardUI;

    /// <summary>
    /// Page view over the equipped item IDs; CurPageData is the long ID of the page on show.
    /// </summary>
    public PageViewController GhostPages;

    /// <summary>
    /// Bound to the first and second page controllers in RefreshEquipUI.
    /// </summary>
    public GhostAvatar m_GhostAvatar1;
    public GhostAvatar m_GhostAvatar2;

    public GhostBagController GhostBag;

    /// <summary>
    /// Shown instead of the pages when no ghost is equipped.
    /// </summary>
    public GameObject GhostPageNull;
    /// <summary>
    /// Shows the equipped count over the allowed count, as set by SetOnFightNumTips.
    /// </summary>
    public UILabel OnFightNumLbl;

    public UILabel GhostPowerLbl;

    public GameObject LoadLevelObj;

    public GameObject GhostMainUI;

    public BackgroundGenerator bgGenerator;

    /// <summary>
    /// Prefab that ShowTipsCornor clones once under trainBtnGo.
    /// </summary>
    public GameObject rewardCornor;
    public GameObject trainBtnGo;


    /// <summary>
    /// Fallback cap read from GhostConfig row 1, field UseNum, and left at 0 if either is missing.
    /// SetOnFightNumTips uses it once the role level has passed every level gate.
    /// </summary>
    private int maxOnFightNum = 0;

    /// <summary>
    /// Handlers are attached first, so the reply to the power query sent below reaches
    /// GhostQueryPower.
    /// </summary>
    void Start()
    {
        //nets
        Singleton<Client>.Instance.EquipGhost += EquipGhost;
        Singleton<Client>.Instance.GhostDelete += OnGhostDelete;
        Singleton<Client>.Instance.InventoryChange += RefreshBag;
        Singleton<Client>.Instance.GhostMerge += OnGhostMergeSuccess;
        Singleton<Client>.Instance.GhostTameSuccess += OnGhostTameSuccess;
        Singleton<Client>.Instance.GhostQueryPower += GhostQueryPower;
        Singleton<Client>.Instance.SoulCollectTimeChange += OnTimeChange;
        RedTipsObj.gameObject.SetActive(Client.GhostMar.ShowHarvestRedTips);
        int fieldIndex = 0;
        WDBSheetLine line = CDataMgr.GhostConfig.GetData(1);
        if (line != null && CDataMgr.GhostConfig.GetFieldByName("UseNum", out fieldIndex))
        {
            maxOnFightNum = line.GetData<int>(fieldIndex);
        }
        CClientSendMessage.SendSoulQueryPower(Client.GhostMar.CurEquipItemsID);
        // Opens the paged view on the first equipped ghost.
        RefreshEquipUI(0);
        ShowTipsCornor();

    }
    /// <summary>
    /// Creates the corner mark on the first call only, scales it to 80% and offsets it on the train
    /// button; later calls only toggle its visibility.
    /// </summary>
    private void ShowTipsCornor()
    {
        if (sign == null)
        {
            sign = NGUITools.AddChildNotLoseScale(trainBtnGo, rewardCornor, null);
            sign.transform.localScale = sign.transform.localScale * 0.8f;
            sign.transform.localPosition = new Vector3(72, 18, 0);
        }
        sign.SetActive(Client.GhostMar.ShowHandleBookTips);
    }
    /// <summary>
    /// Removes exactly the handlers added in Start, so the Client singleton stops calling into this
    /// destroyed component.
    /// </summary>
    void OnDestroy()
    {
        Singleton<Client>.Instance.EquipGhost -= EquipGhost;
        Singleton<Client>.Instance.InventoryChange -= RefreshBag;
        Singleton<Client>.Instance.GhostDelete -= OnGhostDelete;
        Singleton<Client>.Instance.GhostMerge -= OnGhostMergeSuccess;
        Singleton<Client>.Instance.GhostTameSuccess -= OnGhostTameSuccess;
        Singleton<Client>.Instance.GhostQueryPower -= GhostQueryPower;
        Singleton<Client>.Instance.SoulCollectTimeChange -= OnTimeChange;
    }

    void OnTimeChange ( PBInt currentTime )
    {
        if ( RedTipsObj != null && Client.GhostMar != null )
        {
            RedTipsObj.gameObject.SetActive( Client.GhostMar.ShowHarvestRedTips );
        }
    }

    /// <summary>
    /// Closes the screen by forwarding a click to the level-loading object.
    /// </summary>
    void OnClose()
    {
        LoadLevelObj.SendMessage("OnClick");
    }

    /// <summary>
    /// The ghost on the current page must reach GhostBreakManager's minimum quality to be broken.
    /// Below it, tip text 47238 is shown and no panel opens.
    /// </summary>
    void OnBreakBtn()
    {
        CItem item;
        long id = (long)GhostPages.CurPageData;

        Client.ItemCollector.FindItem(id, out item);
        if (item != null)
        {
            if (item.ConstGhost.GetQualityLevel() < GhostBreakManager.GetMinBreakQuality())
            {
                Client.DoTishiCentreSimple(47238, 1);
                return;
            }

            Client.GhostMar.ViewItemID = item.m_lItemID;
            OpenGhostPrefab("GhostBreakUI", SUI_SelectUIType.SUI_BreakUI);
        }
    }

    /// <summary>
    /// Asks the angel manager to open the god bag on the bless type, then loads the Angel scene;
    /// the scene loads even when the manager is null.
    /// </summary>
    void OpenGod()
    {
        if ( Client.AngelMgr != null )
        {
            Client.AngelMgr.IsOpenGodBag = true;
            Client.AngelMgr.AngelType = AngelType.BlessEnum;
        }
        else
        {
            Debug.Log("Client.AngelMgr == null");
        }
        Singleton<Client>.Instance.AsyncLoadLevel("Angel", EClientState.E_CS_Angel);
        
    }

    public GameObject SoulRefineryPanelGo;

    private void OpenSoulRefineryPanel()
    {
        if (!SoulRefineryPanelGo.activeSelf)
        {
            SoulRefineryPanelGo.SetActive(true);
        }
    }

    /// <summary>
    /// Shows the main UI, clears IsInfoPanelOpen and sets the title back to text 7135.
    /// </summary>
    void ShowGhostMainUI()
    {
        GhostMainUI.SetActive(true);
        IsInfoPanelOpen = false;
        bgGenerator.SetTitle( 7135 );
    }
    void RefreshBag()
    {
        GhostBag.RefreshBag();
    }

    /// <summary>
    /// Reloads the bag, runs the shared success handling and drops back to the main UI.
    /// </summary>
    void OnGhostDelete()
    {
        GhostBag.RefreshBag();
        Client.DoGhostOperateSuccess();
        ShowGhostMainUI();
    }

    /// <summary>
    /// showGhostIndex picks the page to open. With no equipped items the pages are cleared,
    /// navigation is hidden and both labels read 0. Otherwise the ID list becomes the page data,
    /// and the first two page controllers found (inactive ones included) get the two avatars.
    /// </summary>
    void RefreshEquipUI(int showGhostIndex)
    {

        if (Client.GhostMar.CurEquipItemsID == null || Client.GhostMar.CurEquipItemsID.Count <= 0)
        {
            GhostPages.Clear();

            GameObjectOperator.SetGameObjectUnActive(GhostPages.m_NextBtn);
            GameObjectOperator.SetGameObjectUnActive(GhostPages.m_PreBtn);

            GameObjectOperator.SetGameObjectActive(GhostPageNull);

            SetOnFightNumTips(0);
            GhostPowerLbl.text = "0";
        }
        else
        {
            SetOnFightNumTips(Client.GhostMar.CurEquipItemsID.Count);

            GhostPageNull.SetActive(false);
            GhostPages.m_EventReceiver = this.gameObject;
            GhostPages.SetDataSources<long>(Client.GhostMar.CurEquipItemsID, showGhostIndex);

            GhostEquipPageController[] cs = GhostPages.GetComponentsInChildren<GhostEquipPageController>(true);
            if (cs == null || cs.Length == 0)
                return;

            // The GhostUI on this object, passed to the page controllers.
            GhostUI mgr = this.GetComponent<GhostUI>();
            if (cs.Length > 0)
            {
                cs[0].SetGhostShow(m_GhostAvatar1, mgr);
            }
            if (cs.Length > 1)
            {
                cs[1].SetGhostShow(m_GhostAvatar2, mgr);
            }
        }
    }

    //设置装备数量的tips
    void SetOnFightNumTips(int onFightNum)
    {
        // Game config rows 200 to 203 each hold a role level gate, read by GetGameConfig, and, in
        // Param2, the text used as the cap.
        const int maxNum = 4;
        int[] levels = new int[maxNum];
        string[] tips = new string[maxNum];

        int gameConfIndex = 200;
        for (int i = 0; i < maxNum; i++)
        {
            levels[i] = CDataMgr.GetGameConfig(gameConfIndex + i);
            tips[i] = CDataMgr.GameConfig.GetData<string>(gameConfIndex + i, WDB_GameConfig.Param2);
        }

        // Finds the first gate above the role level. For gates 10, 20, 30, 40: level 25 stops at
        // index 2, so the cap is tips[1]. Level 5 stops at index 0 and uses tips[0]. Level 40 or
        // above finds no gate, leaves nextLevelNum at -1 and falls back to maxOnFightNum.
        int nextLevelNum = -1;
        string nextTips = string.Empty;
        int cur_index = -1;
        for (int i = 0; i < levels.Length; i++)
        {
            if (Client.ClientRole.level < levels[i])
            {
                nextLevelNum = levels[i];
                nextTips = tips[i];
                cur_index = i;
                break;
            }
        }

        if (nextLevelNum > 0)
        {
            string last = "0";
            if (cur_index >= 1)
            {
                last = tips[cur_index - 1];
            }
            else
            {
                last = tips[0];
            }
            // The Param2 text must parse as an integer, because int.Parse throws otherwise.
            OnFightNumLbl.text = onFightNum + "/" + int.Parse(last);
        }
        else 
        {
            OnFightNumLbl.text = onFightNum + "/" + maxOnFightNum;
        }
    }

    /// <summary>
    /// Updates the count label first. When equipping, the page shown is the new item's position in
    /// the list; when unequipping, it is page 0.
    /// </summary>
    void EquipGhost(long itemId, bool equipFlag)
    {
        if (Client.GhostMar.CurEquipItemsID != null)
        {
            SetOnFightNumTips(Client.GhostMar.CurEquipItemsID.Count);
        }
        else
        {
            SetOnFightNumTips(0);
        }

        GhostBag.RefreshBag();
        int showGhostIndex = 0;
        if (equipFlag)
        {
            for (int i = 0; i < Client.GhostMar.CurEquipItemsID.Count; i++)
            {
                if (itemId == Client.GhostMar.CurEquipItemsID[i])
                {
                    showGhostIndex = i;
                    break;
                }
            }
        }
        RefreshEquipUI(showGhostIndex);
    }

    /// <summary>
    /// Pumps the Client singleton once per frame while this screen exists.
    /// </summary>
    void Update()
    {
        Singleton<Client>.Instance.Update();
    }

    //详细属性标签
    bool IsInfoPanelOpen = false;

    //查看属性
    public void OpenGhostDetailUI()
    {
        // Sets ViewItemID from the current page only if the collector finds the item.
        // OpenGhostDetailUIFromCell skips this step and opens with whatever ViewItemID already
        // holds.
        CItem item;
        long id = (long)GhostPages.CurPageData;

        Client.ItemCollector.FindItem(id, out item);
        if (item != null)
        {
            Client.GhostMar.ViewItemID = item.m_lItemID;
            OpenGhostPrefab("GhostDetailUI", SUI_SelectUIType.SUI_GhostDetailUI);
        }
    }

    public void OpenGhostDetailUIFromCell()
    {
        OpenGhostPrefab("GhostDetailUI", SUI_SelectUIType.SUI_GhostDetailUI);
    }

    //传承
    public void OpenGhostHeritageUI()
    {
        OpenGhostPrefab("GhostHeritageUI", SUI_SelectUIType.SUI_GhostHeritageUI);
    }

    //驯灵
    void OpenGhostTameUI()
    {
        CItem item;
        long id = (long)GhostPages.CurPageData;

        Client.ItemCollector.FindItem(id, out item);
        if (item != null)
        {
            Client.GhostMar.ViewItemID = item.m_lItemID;
            OpenGhostPrefab("GhostTameUI", SUI_SelectUIType.SUI_GhostTameUI);
        }
    }

    void OpenGhostAccretaUI()
    {
        OpenGhostPrefab("GhostAccretaUI", SUI_SelectUIType.SUI_GhostAccretaUI);
    }

    //合体
    void OpenGhostMergeUI()
    {
        CItem item;
        long id = (long)GhostPages.CurPageData;

        Client.ItemCollector.FindItem(id, out item);
        if (item != null)
        {
            Client.GhostMar.ViewItemID = item.m_lItemID;
            OpenGhostPrefab("GhostMergeUI", SUI_SelectUIType.SUI_GhostMergeUI);
        }
    }

    void OpenSoulCollectScene()
    {
        Client.CurrentScene.ID = 10000;
        Client.NextScene = "soulcollect";
        Singleton<Client>.Instance.AsyncLoadLevel("SoulCollect", EClientState.E_CS_SoulCollect);
    }



    /// <summary>
    /// Shows info, loads Prefab/UI/Ghost/&lt;name&gt; from Resources and adds a clone under the
    /// GhostInfoUI in info. If the prefab or GhostInfoUI is missing, nothing is added, yet info
    /// stays shown and IsInfoPanelOpen stays true.
    /// </summary>
    void OpenGhostPrefab(string prefabName, SUI_SelectUIType type)
    {
        info.SetActive(true);
        IsInfoPanelOpen = true;


        GameObject prefab = Resources.Load("Prefab/UI/Ghost/" + prefabName) as GameObject;
        if (prefab != null)
        {
            GhostInfoUI GhostInfoUI = info.GetComponentInChildren<GhostInfoUI>();
            if (GhostInfoUI != null)
            {
                prefab = NGUITools.AddChild(GhostInfoUI.gameObject, prefab);
                // Only the accreta panel gets the award controller injected.
                if (type == SUI_SelectUIType.SUI_GhostAccretaUI)
                {
                    GhostAccretaUIController controller = prefab.GetComponent<GhostAccretaUIController>();
                    if (controller != null)
                    {
                        controller.AwardUI = AccretAwardUI.GetComponent<GhostAccretaAwardUIController>();
                    }
                }

                // Turning the clone off and on runs OnDisable and OnEnable on its scripts again,
                // after AwardUI has been assigned.
                prefab.SetActive(false);
                prefab.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Shows question tip 46505 with the two body texts in this order.
    /// </summary>
    void OnQuestionTip()
    {

        int tipText = 46505;
        List<int> ListText = new List<int>();
        ListText.Add(46504);
        ListText.Add(46525);

        Client.DoOpenQuestionTips(tipText, ListText);
    }

    /// <summary>
    /// Takes the selection from CurPageData. It becomes ViewItemID, is passed to
    /// Client.DoEquipGhostSelectChange, and the power label is recomputed for it.
    /// </summary>
    void TurnToPage(int page)
    {
        Client.GhostMar.ViewItemID = (long)GhostPages.CurPageData;

        Client.DoEquipGhostSelectChange((long)GhostPages.CurPageData);
        SetGhostPowerLbl();
    }

    void OnGhostMergeSuccess()
    {
        RefreshBag();
    }

    /// <summary>
    /// Reopens the pages on the tamed item, or on page 0 if it is not in the equipped list.
    /// </summary>
    void OnGhostTameSuccess(CItem item)
    {
        RefreshBag();
        RefreshEquipUI(GetEquipGhostIndex(item.m_lItemID));
    }
    /// <summary>
    /// 得装备魂魄下标
    /// </summary>
    /// <param name="itemLongId"></param>
    /// <returns></returns>
    public int GetEquipGhostIndex( long itemLongId )
    {
        // Linear search of the equipped IDs. An ID not in the list gives 0, the same as a match in
        // the first slot: for [7, 9, 12], 12 gives 2 and 5 gives 0.
        int detailIndex = 0;
        for ( int i = 0 ; i < Client.GhostMar.CurEquipItemsID.Count ; i++ )
        {
            if ( itemLongId == Client.GhostMar.CurEquipItemsID[ i ] )
            {
                detailIndex = i;
                break;
            }
        }
        return detailIndex;
    }

    /// <summary>
    /// The reply triggers a local recompute for ViewItemID through SetGhostPowerLbl.
    /// </summary>
    void GhostQueryPower(List<PBItemCombatPower> powerList)
    {
        if (GhostPowerLbl != null)
            SetGhostPowerLbl();
    }

    /// <summary>
    /// Combat is the sum of the skill effects (ghost ID, quality, break level) and the base effects
    /// (ability ID, level, quality, break level). An item missing from the collector shows 0.
    /// </summary>
    private void SetGhostPowerLbl()
    {
        CItem item;
        long id = Client.GhostMar.ViewItemID;

        Client.ItemCollector.FindItem(id, out item);
        if (item != null)
        {
            List<EffectAndNum> skillEffectList = Client.GhostMar.GetSkillEffects(item.ConstGhost.GetID(),
                                                                                 item.ConstGhost.GetQualityLevel(),
                                                                                 item.MutableGhost.BreakLevel, false);
            List<EffectAndNum> baseEffectList = Client.GhostMar.GetBaseEffects(item.ConstGhost.GetAbilityID(), item.MutableGhost.Level,
                                                                               item.ConstGhost.GetQualityLevel(),
                                                                               item.MutableGhost.BreakLevel, false);

            GhostPowerLbl.text = (EffectAndNum.GetEffectsCombat(skillEffectList, true)
                                 + EffectAndNum.GetEffectsCombat(baseEffectList, true)).ToString();
        }
        else
            GhostPowerLbl.text = "0";
    }



    /// <summary>
    /// Corner mark created by ShowTipsCornor; null until its first call.
    /// </summary>
    GameObject sign;
    /// <summary>
    /// Harvest red tip, set from GhostMar.ShowHarvestRedTips in Start and OnTimeChange.
    /// </summary>
    public GameObject RedTipsObj;

}
