/*
 * Fills a scene-selection panel with one entry per unlocked scene and tracks which entry is
 * selected. On create it checks the unlock level, notifies the caller's handler and sends a
 * create-room request. CreateRoom must run first, because it stores the handler, shows the panel
 * and sets a default selection. OnClickSceneHandler later replaces that selection as entries are
 * clicked. While enabled, the panel also follows day-count updates to refresh its remaining-count
 * label.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using net_protocol;

public class CreateControl : MonoBehaviour
{
    public delegate void DHandler(int status);

    public GameObject SceneItemPrefab; // SceneItemPrefab组件
    public Transform ItemParent; // 副本实例的父对象
    public UILabel UINote; // 特殊道具介绍
    public AwardItemControl[] awardItems; // 特殊道具效果

    public UILabel m_lblDayCount;

    private DHandler m_dEndHandler; // 创建完毕的回调方法
    List<int> m_scenes = new List<int>();
    /// <summary>
    /// Vertical spacing between entries; CreateRoom uses it in the position formula.
    /// </summary>
    public int disCellItem = 56;//每项距离

    private PVEMoreControl cPveMore;

    void Awake()
    {
        // Looks up the object named PVEMove once at startup, so it must already exist in the
        // scene. OnCreate uses it to resolve scene data.
        cPveMore = GameObject.Find("PVEMove").GetComponent<PVEMoreControl>();
    }

    void OnEnable()
    {
        // Updates are handled only while the panel is active, since OnDisable removes the handler.
        // The label is also filled right away, because no update may arrive.
        Singleton<Client>.Instance.DayCountUpdate += new Client.OnDayCountUpdate(PveMoreDayCountUpdate);
        m_lblDayCount.text = string.Format(CDataMgr.GetText(10403), Client.QueryDayCountByType(DayCountEnum.PVE_GROUP));
    }
    void OnDisable()
    {
        Singleton<Client>.Instance.DayCountUpdate -= new Client.OnDayCountUpdate(PveMoreDayCountUpdate);
    }
    void PveMoreDayCountUpdate(DayCountEnum daycount)
    {
        // Day-count updates of any other kind are ignored.
        if (daycount == DayCountEnum.PVE_GROUP)
        {
            m_lblDayCount.text = string.Format(CDataMgr.GetText(10403), Client.QueryDayCountByType(daycount));
        }
    }

    void OnDestroy()
    {
        cPveMore = null;
    }

    /// <summary>
    /// The selected entry is set by the first newly created entry in CreateRoom or by a click. It
    /// is not cleared on cancel, so a later OnCreate reuses it.
    /// </summary>
    private SceneItemControl m_cSceneItem;
    public void OnCreate() // 创建按钮事件
    {
        // Nothing happens unless a scene has been selected by the player or set by CreateRoom.
        if (m_cSceneItem == null)
            return;
        ModelGameScene mScene = cPveMore.GetMGameScene(m_cSceneItem.SceneId);
        // A player below the scene's unlock level gets a prompt. In that case the handler is not
        // called and no request is sent.
        if (m_cSceneItem != null && Client.ClientRole.level < mScene.UnLockLevel)
        {
            Client.DoTishiCentre(0, string.Format(CDataMgr.GetText(EClientText.E_CT_2018), mScene.UnLockLevel), 1);
            return;
        }

        // The handler hears of the confirmation before the request is sent.
        if (m_dEndHandler != null)
            m_dEndHandler((int)WinStatus.WinStatus_Sure);

        CClientSendMessage.SendPveMoreCreateRoom(m_cSceneItem.SceneId);
    }

    void OnCancel() // 取消按钮事件
    {
        // Hides the panel before telling the handler, and sends no request.
        Visible = false;
        if (m_dEndHandler != null)
            m_dEndHandler((int)WinStatus.WinStatus_Cancel);
    }

    public void CreateRoom(DHandler endHandler, List<ModelGameScene> gameScenes)
    {
        // m_scenes is rebuilt on each call from the entries already under ItemParent, so repeated
        // calls add only scenes that are not yet shown.
        m_scenes.Clear();
        m_dEndHandler = endHandler;
        Visible = true;
        // 副本副本信息页面
        if (UINote != null)
        {
            UINote.text = string.Format(CDataMgr.GetText(EClientText.E_CT_1010));
        }

        if (gameScenes != null && SceneItemPrefab != null && ItemParent != null)
        {
            Vector3 v = Vector3.zero;
            // New entries are placed after the existing children. With 2 children and disCellItem
            // 56, the first new entry sits at y = 165 - 112 = 53 and the next at -3.
            int count = ItemParent.childCount;
            SceneItemControl[] sceneItems = ItemParent.gameObject.GetComponentsInChildren<SceneItemControl>();
            foreach (SceneItemControl sc in sceneItems)
            {
                // Entries that already exist only refresh their award and count display.
                sc.DisplayAward();
                sc.DisplayCount();
                m_scenes.Add(sc.SceneId);
            }
            // Reverse works on the caller's list in place. Entries are therefore added in the
            // opposite order to the list passed in, and the caller's list stays reversed
            // afterward.
            gameScenes.Reverse(); // 貌似创建的时候不用排序
            foreach (ModelGameScene item in gameScenes)
            {
                // Scenes above the player's level are skipped and take no position slot.
                if (Client.ClientRole.level >= item.UnLockLevel)
                {
                    if (m_scenes.Contains(item.SceneID))
                        continue;

                    GameObject go = NGUITools.AddChild(ItemParent.gameObject, SceneItemPrefab);
                    v.y = 165 - (count * disCellItem);
                    go.transform.localPosition = v;
                    SceneItemControl scenItem = go.GetComponent<SceneItemControl>();
                    if (scenItem != null)
                    {
                        // GetWin is asked for condition types 1, 2 and 4, and each returns 0 when
                        // the scene has no such condition.
                        int baoshi = GetBaoShi(item);
                        int win_1 = GetWin(item, 1);
                        int win_2 = GetWin(item, 2);
                        int win_3 = GetWin(item, 4);
                        scenItem.DisplayItem(this, item.SceneID, item.SceneName, item.UnLockLevel, baoshi, win_1, win_2, win_3);
                    }

                    if (m_cSceneItem == null)
                    {
                        m_cSceneItem = scenItem;
                    }
                    UIDragObject uiDrag = go.GetComponent<UIDragObject>();
                    if (uiDrag != null)
                    {
                        uiDrag.target = ItemParent;
                    }
                    count++;
                }
            }
        }
    }

    // 副本宝石掉落给了就返回该数量否则返回0
    public int GetBaoShi(ModelGameScene model)
    {
        // Uses the first of the three drop slots that has a positive item id and a positive
        // minimum. Slot 2, then slot 3, is tried only while the earlier choice is unusable. For
        // example, Item_1 = 0, Item_2 = 9 and MinNum_2 = 3 picks slot 2.
        int itemId = model.Item_1;
        int minNum = model.MinNum_1;
        if (itemId <= 0 || minNum <= 0)
        {
            if (model.Item_2 > 0)
            {
                itemId = model.Item_2;
                minNum = model.MinNum_2;
            }
        }
        if (itemId <= 0 || minNum <= 0)
        {
            if (model.Item_3 > 0)
            {
                itemId = model.Item_3;
                minNum = model.MinNum_3;
            }
        }

        if (CDataMgr.Item != null && itemId > 0 && minNum > 0)
        {
            // 道具是否宝石
            WDBSheetLine itemSheet = CDataMgr.Item.GetData(itemId);
            int fieldFunction = 0;
            if (itemSheet != null && CDataMgr.Item.GetFieldByName("Function", out fieldFunction))
            {
                // The Function cell is parsed from its text, so a non-numeric value throws. Only a
                // Function value of 507 returns the minimum count; anything else falls through to
                // 0.
                int func = int.Parse(itemSheet.GetData(fieldFunction).ToString());
                if (func == 507)
                {
                    return minNum;
                }
            }
        }

        return 0;
    }

    // 副本胜利条件
    public int GetWin(ModelGameScene model, int type)
    {
        if (model != null)
        {
            // Returns the value of the first win slot whose type matches, checked in slot order.
            // For example, type 4 found in WinType_2 gives Win_2_1 as an int. No match or a null
            // model gives 0.
            if (model.WinType_1 == type)
            {
                return Convert.ToInt32(model.Win_1_1);
            }
            else if (model.WinType_2 == type)
            {
                return Convert.ToInt32(model.Win_2_1);
            }
            else if (model.WinType_3 == type)
            {
                return Convert.ToInt32(model.Win_3_1);
            }

        }
        return 0;
    }

    public void OnClickSceneHandler(SceneItemControl cScene)
    {
        // A null click keeps the previous selection.
        if (cScene != null)
            m_cSceneItem = cScene;
    }

    public bool Visible
    {
        get { return gameObject.activeSelf; }
        set { gameObject.SetActive(value); }
    }
}
