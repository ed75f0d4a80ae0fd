/*
 * Drives the wing light map screen. On enable it subscribes to day-count and wing manager events
 * and builds or updates one prefab view for each light in the manager's current list. It also
 * fills the labels for currency, refresh cost and remaining selections. Clicking a light sends a
 * collect message, after a purchase confirmation when no free selections remain; SelectWingLight
 * events then play a fly-to-target effect and refresh the screen. RefreshWingLight events fade
 * lights out and then run a single RefreshUI pass; mLightList decides whether RefreshUI creates
 * views or updates existing ones.
 */
using UnityEngine;
using System.Collections.Generic;
using net_protocol;

public class WingLightUIController : MonoBehaviour {


    public UITexture MapBack;
    public GameObject ParentGo;

    public GameObject TrebleGo;
    public GameObject EffectParent;
    public Transform  TargetPos;
    public UILabel Lbl_Light;
    public UILabel Lbl_Money;
    public UILabel Lbl_Dymond;
    public UILabel Lbl_Cost;
    public UILabel Lbl_TimeNum;
    public UILabel Lbl_Tishi;
    public float speed;

    /// <summary>
    /// Filled only by CreateMapVirtueList. While it is empty, RefreshUI rebuilds views from data;
    /// otherwise it only updates entries matched by LightId, so lights with no entry here get no
    /// view.
    /// </summary>
    private List<WingMapVirtue> mLightList = new List<WingMapVirtue>();

    public UISelectButton RefreshBtn;

    private void OnDestroy()
    {
        // The texture reference is cleared only when one is set, while mLightList is released in
        // every case.
        if (MapBack != null
            && MapBack.material != null
            && MapBack.material.mainTexture != null)
        {
            MapBack.material.mainTexture = null;
            MapBack = null;
        }

        if (mLightList != null)
        {
            mLightList.Clear();
            mLightList = null;
        }
    }

    void Start()
    {
        MapBack.material.mainTexture = MapBack.AysnLoadTex("Textures/UITexture/WingTex/wing_heaven", ".jpg");
    }

	void OnEnable ()
    {      
        // Each subscription here has a matching -= in OnDisable, so handlers are not stacked
        // across repeated enable cycles.
        Singleton<Client>.Instance.DayCountUpdate += OnUpdateTimes;
        Client.WingMgr.SelectWingLight += OnSelectWingLight;
        Client.WingMgr.RefreshWingLight += OnRefreshWingLight;

        // Discards fly effects left under EffectParent from an earlier opening before the views
        // are refreshed.
        NGUITools.RemoveChildImmediate(EffectParent.transform);
        RefreshUI();

    }

    void OnDisable()
    {
        Singleton<Client>.Instance.DayCountUpdate -= OnUpdateTimes;
        Client.WingMgr.SelectWingLight -= OnSelectWingLight;
        Client.WingMgr.RefreshWingLight -= OnRefreshWingLight;
    }

    /// <summary>
    /// Only two day-count types are handled and others are ignored; the purchase count is only
    /// stored, for the cost lookup in OnMapLightCallBack.
    /// </summary>
    void OnUpdateTimes(DayCountEnum daycount)
    {
        if (daycount == DayCountEnum.WING_LIGHT_LESS_TIME)
        {
            Client.WingMgr.CurWingLight.SelectTimes = Client.QueryDayCountByType(DayCountEnum.WING_LIGHT_LESS_TIME);
            Lbl_TimeNum.text = string.Format(CDataMgr.GetText(EClientText.E_CT_7298), Client.WingMgr.CurWingLight.SelectTimes);
            Lbl_TimeNum.gameObject.SetActive(Client.WingMgr.CurWingLight.SelectTimes > 0);

        }
        if (daycount == DayCountEnum.WING_LIGHT_ALREADY_BUY_TIME)
        {
            Client.WingMgr.CurWingLight.BuyTimes = Client.QueryDayCountByType(DayCountEnum.WING_LIGHT_ALREADY_BUY_TIME);
        }
    }

    void CreateMapVirtueList(List<St_WingMapLight> list)
    {
        if (list == null)
            return;

        mLightList.Clear();

        for (int i = 0; i < list.Count; i++)
        {
            St_WingMapLight light = list[i];

            // UnActive lights get no view. Every other state gets one that stays hidden unless
            // Active, so RefreshUI can show it later.
            if (light.State == WingMapLightState.UnActive)
                continue;

            GameObject objPrefab = (GameObject)Resources.Load("Prefab/UI/Wing/WingMapVirtue");
            GameObject go = NGUITools.AddChild(ParentGo, objPrefab);
            go.transform.localScale = Vector3.one;
            go.transform.localPosition = light.Pos;
            WingMapVirtue mapVirtue = go.GetComponent<WingMapVirtue>();
            if (mapVirtue != null)
            {
                mapVirtue.SetData(light, OnMapLightCallBack);
            }

            go.SetActive(light.State == WingMapLightState.Active);

            mLightList.Add(mapVirtue);
        }
    }

    void OnMapLightCallBack(St_WingMapLight light)
    {
        // With zero or fewer free selections, the price is looked up from the purchase count. A
        // cost of -1 shows a notice and sends nothing; any other cost needs confirmation before
        // sending.
        if (Client.WingMgr.CurWingLight.SelectTimes <= 0)
        {
            MessageBox box = new MessageBox();
            int Buytimes = Client.WingMgr.CurWingLight.BuyTimes;
            int cost = WDB_WingTimeCost.GetRedDymondCost(Buytimes);
            if (cost == -1)
            {
                Client.DoTishiCentre(0, CDataMgr.GetText(-10018));
                return;
            }
            
            box.Show(string.Format(CDataMgr.GetText(EClientText.E_CT_7287), cost), gameObject, () =>
            {
                SendMsgToSelectLight(light.LightId);
            });
        }
        else
        {
            SendMsgToSelectLight(light.LightId);
        }
    }

    void SendMsgToSelectLight(int lightId)
    {
        PBInt pi1 = new PBInt();
        pi1.int_value = lightId;
        Client.NetWork.SendNetMessage(NetOpcodes_C2SEnum.C2S_WING_COLLECT_GOD_LIGHT, pi1);
        
    }

    void OnSelectWingLight(St_WingMapLight light,int addNum)
    {
        // The "+addNum" tip and the fly effect play only when the light has a view in mLightList,
        // while RefreshUI runs either way.
        foreach (var virtue in mLightList)
        {
            if (virtue.CurLight.LightId == light.LightId)
            {
                TextTip.Add("Prefab/UI/TextTip", TargetPos.gameObject,"+"+addNum.ToString(), Color.green, new Vector3(0,10,0));
                PlaySelectEffect(light);
                break;
            }
        }

        RefreshUI();

        // RefreshUI has just shown the treble visuals from bTreble. They are hidden here so that,
        // when bTreble is set, they reappear only in the callback after the 1.6f effect finishes.
        Lbl_Tishi.gameObject.SetActive(false);
        TrebleGo.SetActive(false);
        if (Client.WingMgr.CurWingLight.bTreble == true)
        {
            LightEffect.PlayEffect(TrebleGo, 1.6f, () =>
            {
                TrebleGo.SetActive(true);
                Lbl_Tishi.gameObject.SetActive(true);
            });
        }
    }

    void PlaySelectEffect(St_WingMapLight light)
    {
        // Spawns a separate throwaway view with no click callback that moves from the light's
        // position to TargetPos; OnEnable clears these views.
        GameObject objPrefab = (GameObject)Resources.Load("Prefab/UI/Wing/WingMapVirtue");
        GameObject go = NGUITools.AddChild(EffectParent, objPrefab);
        go.transform.localScale = Vector3.one;
        go.transform.localPosition = light.Pos;
        WingMapVirtue mapVirtue = go.GetComponent<WingMapVirtue>();
        if (mapVirtue != null)
        {
            mapVirtue.SetData(light);
            mapVirtue.PalyMoveEffect(light.Pos, TargetPos.localPosition,speed);
        }
    }

    void RefreshUI()
    {
      
        //刷新数值
        if (mLightList.Count <= 0)
        {
            CreateMapVirtueList(Client.WingMgr.CurWingLight.WingLightList);
        }
        else
        {
            for (int i = 0; i < mLightList.Count; i++)
            {
                WingMapVirtue mapVirtue = mLightList[i];

                foreach (var light in Client.WingMgr.CurWingLight.WingLightList)
                {
                    if(light.LightId == mapVirtue.CurLight.LightId)
                    {
                        mapVirtue.RefreshData(light);
                        mapVirtue.gameObject.SetActive(light.State == WingMapLightState.Active);
                    }
                }
                
            }
        }

        RefreshBtn.enable = true;
        TrebleGo.SetActive(Client.WingMgr.CurWingLight.bTreble);
        Lbl_Tishi.gameObject.SetActive(Client.WingMgr.CurWingLight.bTreble);
        Lbl_Light.text = (Client.WingMgr.CurWing.GodFeatherNum).ToString();
        Lbl_Money.text = Helper.TransferNum(Client.ClientRole.money);
        Lbl_Dymond.text = (Client.RedDiamond).ToString();
        // Wraps the cost in NGUI color tags, so a cost of 50 becomes "[fff8e7]50[-]".
        Lbl_Cost.text = string.Format("[{0:s}]{1:s}{2:s}", "fff8e7", WDB_WingConfig.GetRefreshLightCost().ToString(), "[-]");

        // Both counters are re-read from the day-count store on every refresh, which keeps
        // CurWingLight in step even without a DayCountUpdate event.
        Client.WingMgr.CurWingLight.SelectTimes = Client.QueryDayCountByType(DayCountEnum.WING_LIGHT_LESS_TIME);
        Lbl_TimeNum.text = string.Format(CDataMgr.GetText(EClientText.E_CT_7298), Client.WingMgr.CurWingLight.SelectTimes);
        Lbl_TimeNum.gameObject.SetActive(Client.WingMgr.CurWingLight.SelectTimes > 0);

        Client.WingMgr.CurWingLight.BuyTimes = Client.QueryDayCountByType(DayCountEnum.WING_LIGHT_ALREADY_BUY_TIME);
    }

    void OnRefreshBtn()
    {
        Client.NetWork.SendNetEmptyMessage(NetOpcodes_C2SEnum.C2S_WING_REFRESH_HEAVEN);

       
    }

    void OnRefreshWingLight()
    {
        // Stays disabled until RefreshUI sets it back to enabled.
        RefreshBtn.enable = false;

        bool CallBackFlag = false;
        bool anyEffect = false;
        for (int i = 0; i < mLightList.Count; i++)
        {
            WingMapVirtue light = mLightList[i];
            // Visible Big lights are kept. Every other view is hidden and plays an effect, and all
            // the callbacks share CallBackFlag, so only the first one to finish runs RefreshUI.
            // With no effects, RefreshUI runs at once so the button is re-enabled.
            if (light.gameObject.active && light.CurLight.Type == WingMapLightType.Big)
                continue;
            light.gameObject.SetActive(false);
            anyEffect = true;
            LightEffect.PlayEffect(light.gameObject, 1.6f, () =>
            {
                if (CallBackFlag == false)
                {
                    CallBackFlag = true;
                    RefreshUI();
                }
            });
        }
        if (!anyEffect)
            RefreshUI();
                
    }

    void  OnRuleBtn()
    {
        Client.DoUINodeShow("RuleUI",true);
        // Reads the rule text from the wing introduction data and passes it to the rule UI that
        // was just shown.
        string content = CDataMgr.WingIntroduce.GetData<string>(1, 1);
		Client.DoOpenGiftInfo(GiftInfoTypes.WingRule, content);
    }
}
