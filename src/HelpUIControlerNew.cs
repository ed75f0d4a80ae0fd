/*
 * Builds and drives a two-pane help screen with Unity and NGUI. On Awake it initializes the
 * HelpManager singleton and creates ten left-hand tab buttons, each set up to send OnChoosedButton
 * back to this object. Choosing a different tab, or enabling the object, rebuilds the right-hand
 * page: the old page object is destroyed and replaced with a new one that holds one cell per
 * HelpInfo entry. A help entry either activates a sibling UI by name or loads a level that maps to
 * a client state.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class HelpUIControlerNew : MonoBehaviour
{
    private HelpManager HelpMgr;
    public GameObject HelpTabParent;
    public GameObject MainPageParent;
    private Dictionary<HelpType, GameObject> TabMap;

    /// <summary>
    /// Tab i (1 to 10) shows text ID 10340 + i - 1, so tab 1 uses 10340 and tab 10 uses 10349.
    /// </summary>
    private readonly int TabTextIndexBegin = 10340;
    /// <summary>
    /// Vertical spacing in local units: tabs step down 68 per row, and info cells step down 125 per
    /// row starting at y = -5.
    /// </summary>
    private readonly int TabBetween = 68;
    private readonly int InfoCellBetween = 125;
    private readonly int FirstInfoCellY = -5;
    private readonly int HelpTabParentY = 140;

    /// <summary>
    /// Starts as HelpType.Gold. OnChoosedButton ignores a choice equal to this value, so it decides
    /// which page shows first.
    /// </summary>
    HelpType CurrentSelect = HelpType.Gold;

    void Awake()
    {
        HelpMgr = Singleton<HelpManager>.Instance;
        HelpMgr.Init();
        TabMap = new Dictionary<HelpType, GameObject>();

        InitLeftTabs();
    }

    void InitLeftTabs()
    {
        if (HelpTabParent == null)
        {
            Debug.Log("LD:NULL HelpTabParent");
            return;
        }

        HelpTabParent.transform.localPosition = new Vector3(0, HelpTabParentY, 0);

        GameObject BtnPrefab = (GameObject)Resources.Load("Prefab/UI/NewHelp/LeftBtnCell", typeof(GameObject));

        // Tab i is tied to (HelpType)i, so tab 3, for example, sits at y = -136.
        for (int i = 1; i < 11; i++)
        {
            GameObject NewBtnGo = NGUITools.AddChild(HelpTabParent, BtnPrefab);
            NewBtnGo.transform.localPosition = new Vector3(0, -TabBetween * (i - 1), 0);

            RadioPveRankBtn rprb = NewBtnGo.GetComponent<RadioPveRankBtn>();
            rprb.TextLable.text = CDataMgr.GetText(TabTextIndexBegin + i - 1);
            // The button is set to send OnChoosedButton to this object, with the tab's HelpType
            // stored in UserData.
            rprb.ReceiveTarget = gameObject;
            rprb.BtnSendMessage = "OnChoosedButton";
            rprb.UserData = (HelpType)i;
            rprb.NormalSprite.gameObject.SetActiveRecursively(true);
            rprb.CheckSprite.gameObject.SetActiveRecursively(false);

            UIDragObject DTR = NewBtnGo.GetComponent<UIDragObject>();
            DTR.target = HelpTabParent.transform;

            //如果是第一个，则默认选中
            if (i == 1)
            {
                NewBtnGo.SendMessage("OnChooseButton", SendMessageOptions.DontRequireReceiver);
            }
            // Dictionary.Add throws on a duplicate key, so InitLeftTabs must run only once per
            // instance. Awake is its only caller here.
            TabMap.Add((HelpType)i, NewBtnGo);
        }
    }

    public void OnChoosedButton(HelpType Id)
    {
        if (CurrentSelect == Id)
        {
            return;
        }
        CurrentSelect = Id;
        SetRightCells();
    }

    void OnEnable()
    {
        SetRightCells();
    }

    /// <summary>
    /// Unity's Destroy takes effect at the end of the frame, so the old page can exist briefly
    /// beside the new one. The new page is placed under the same mask parent with a reset
    /// transform.
    /// </summary>
    void SetRightCells()
    {
        //重置MainCellParent
        Transform MaskParent = MainPageParent.transform.parent;
        UnityEngine.Object.Destroy(MainPageParent);
        MainPageParent = new GameObject("MainPage");
        MainPageParent = AddChild(MaskParent.gameObject, MainPageParent);

        List<HelpInfo> CurrentPageHelpInfo = HelpMgr.GetHelpInfoList(CurrentSelect);
        GameObject NewCellPrefab = Resources.Load("Prefab/UI/NewHelp/NewCell", typeof(GameObject)) as GameObject;

        for (int i = 0; i < CurrentPageHelpInfo.Count; ++i)
        {
            GameObject NewGo = NGUITools.AddChild(MainPageParent, NewCellPrefab);
            // Cell i is placed at y = -5 - 125*i, so the third cell (i = 2) lands at -255.
            NewGo.transform.localPosition = new Vector3(0, FirstInfoCellY - InfoCellBetween * i, 0);

            UIDragObject DTR = NewGo.GetComponent<UIDragObject>();
            DTR.target = MainPageParent.transform;

            HelpInfoCellNew HIN = NewGo.GetComponent<HelpInfoCellNew>();
            HIN.HelpInfoUI = gameObject;
            HIN.Init(CurrentPageHelpInfo[i]);
        }

    }

    void OnClickBtn(HelpInfo HI)
    {
        // Only the OpenUI and LoadLevel action types are handled. Any other type is logged with
        // the entry ID and ignored.
        if (HI.ActionType != HelpActionType.LoadLevel && HI.ActionType != HelpActionType.OpenUI)
        {
            Debug.Log("LD:错误的HelpActionType -> ID:" + HI.ID);
            return;
        }

        if (HI.ActionType == HelpActionType.OpenUI)
        {
            OpenUI(HI.MethodName);
            return;
        }

        if (HI.ActionType == HelpActionType.LoadLevel)
        {
            LoadLevel(HI.MethodName);
            return;
        }

    }

    /// <summary>
    /// Reparents go, resets its local position, rotation and scale, and copies the parent's layer.
    /// If either argument is null, all of this is skipped and go is returned unchanged.
    /// </summary>
    public static GameObject AddChild(GameObject parent, GameObject go)
    {
        if (go != null && parent != null)
        {
            Transform t = go.transform;
            t.parent = parent.transform;
            t.localPosition = Vector3.zero;
            t.localRotation = Quaternion.identity;
            t.localScale = Vector3.one;
            go.layer = parent.layer;
        }
        return go;
    }

    void OpenUI(string UIName)
    {
        // Looks among the direct children of this object's grandparent for a child with the given
        // name, and activates it if found.
        Transform PageTypeTrans = gameObject.transform.parent.parent;
        Transform FindTrans = PageTypeTrans.FindChild(UIName);

        if (FindTrans == null)
        {
            Debug.Log("LD:找不到对应UI：" + UIName);
            return;
        }

        FindTrans.gameObject.SetActive(true);
    }

    void LoadLevel(string LevelName)
    {
        if (String.IsNullOrEmpty(LevelName))
        {
            return;
        }
        EClientState CS;
        // A level name with no EClientState mapping is logged and not loaded. After the async load
        // starts, unused assets are released.
        if (!HelpManager.StrLevelToEClientStateMap.TryGetValue(LevelName, out CS))
        {
            Debug.Log("LD:找不到LevelName：" + LevelName + "对应的EClientState");
            return;
        }
        Singleton<Client>.Instance.AsyncLoadLevel(LevelName, CS);
        Resources.UnloadUnusedAssets();
    }
}
