/*
 * Builds one page of a wing map. CreateMapPage records the map id and gives the background a fresh
 * material whose texture depends on the map state. On evil maps it also spawns one child node per
 * battle entry, then points the AutoSize children at the scene camera and UI root and refreshes.
 * RefreshUI also runs on every enable: it re-reads the map by CurMapId from Client.WingMgr and
 * updates the labels and each node's data, visibility and collider. mEvilList links creation to
 * refresh, and node clicks reach WingManager only for open battles.
 */
using UnityEngine;
using System.Collections.Generic;

public class WingMapPageController : MonoBehaviour {

    public UITexture MapBack;
    public UILabel Lbl_Level;
    public UILabel Lbl_Title;
    public UILabel Lbl_Tishi;
   
    /// <summary>
    /// Set by CreateMapPage. RefreshUI uses it to fetch fresh map data, so a refresh before
    /// CreateMapPage queries with the default 0.
    /// </summary>
    public int CurMapId;//记录当前地图ID

    /// <summary>
    /// Gets one entry per node made by CreateMapEvilList, in battle-list order. RefreshUI matches
    /// entries to battles by BattId, not by position.
    /// </summary>
    List<WingMapEvil> mEvilList = new List<WingMapEvil>();//管理当前地图中的恶魔列表数量

    private void OnDestroy()
    {
        DestroyMapEvilTex();
        if (mEvilList != null)
        {
            mEvilList.Clear();
            mEvilList = null;
        }
    }
    //删除地图背景资源
    private void DestroyMapEvilTex()
    {
        // Clears the texture only when the whole chain exists. MapBack is then nulled, so a second
        // call does nothing.
        if (MapBack != null && MapBack.material != null && MapBack.material.mainTexture != null)
        {
            MapBack.material.mainTexture = null;
            MapBack = null;
        }
    }
    /// <summary>
    /// 创建地图界面内容
    /// </summary>
    /// <param name="map"></param>
    public void CreateMapPage(St_WingMap map)
    {
        // Stored first so that the RefreshUI call at the end can look the map up.
        CurMapId = map.MapId;
        //创建地图背景
        Shader shader = Shader.Find("Unlit/Transparent Colored");
        // Each page gets its own material instance, so its mainTexture is set on that instance and
        // not on a material shared with other pages.
        Material mat = new Material(shader);
        MapBack.material = mat;

        if (map.state == WingMapType.Map_Evil)
        {
            MapBack.material.mainTexture = MapBack.AysnLoadTex("Textures/UITexture/WingTex/wing_evil", ".jpg");
            // Only evil maps get nodes. On virtue maps mEvilList stays empty and RefreshUI only
            // updates the labels.
            CreateMapEvilList(map.MapBattList);
            
        }
        else if (map.state == WingMapType.Map_Virtue)
        {
            MapBack.material.mainTexture = MapBack.AysnLoadTex("Textures/UITexture/WingTex/wing_heaven", ".jpg");
        }
        // Called without arguments, this returns only active components, so nodes deactivated as
        // Hide during creation are not wired here.
        AutoSize[] autos = GetComponentsInChildren<AutoSize>();

        for (int i = 0; i < autos.Length; i++)
        {
            autos[i].cam = GameObject.Find("Camera").GetComponent<Camera>();
            autos[i].root = GameObject.Find("UI Root (2D)").transform;
        }
        RefreshUI();
    }

    //创建恶魔列表
    void CreateMapEvilList(List<St_WingMapBatt> list)
    {
        // A null battle list leaves the page with no nodes.
        if (list == null)
        {
            return;
        }
        for (int i = 0; i < list.Count; i++)
        {
            St_WingMapBatt batt = list[i];
            GameObject obj = Resources.Load("Prefab/UI/Wing/WingMapEvil") as GameObject;
            GameObject evilobj = NGUITools.AddChild(this.gameObject, obj);
            evilobj.transform.localScale = Vector3.one;
            // The battle's Pos is used as the node's position inside the page.
            evilobj.transform.localPosition = batt.Pos;

            WingMapEvil evil = evilobj.GetComponent<WingMapEvil>();
            if (evil != null)
            {
                evil.SetData(batt, OnMapEvilCallBack);
            }
            // Hidden nodes are still created, only inactive, so a later RefreshUI can switch them
            // on.
            if (batt.State == WingMapBattState.Hide)
            {
                evilobj.SetActive(false);
            }
            mEvilList.Add(evil);
        }
    }

    void OnMapEvilCallBack(St_WingMapBatt batt)
    {
        // Clicks on nodes in any other state are ignored.
        if (batt.State == WingMapBattState.Open)
        {
            WingManager.DoOpenWingBattleUI(batt);
        }
    }

    void OnEnable()
    {
        // Runs whenever the page is re-enabled, so node states follow the latest data in
        // Client.WingMgr.
        RefreshUI();
    }

    /// <summary>
    /// 刷新UI
    /// </summary>
    void RefreshUI()
    {
        St_WingMap mw = Client.WingMgr.GetMapData(CurMapId);
        if (mw != null)
        {
            RefreshLblData(mw);
            // For each battle it scans the nodes for the same BattId and stops at the first match.
            // Battles without a node are skipped.
            for (int i = 0; i < mw.MapBattList.Count; i++) {
                foreach (WingMapEvil evil in mEvilList)
                {
                    if (evil.CurEvil.BattId == mw.MapBattList[i].BattId) {
                        evil.RefresfData(mw.MapBattList[i]);
                        // A hidden node goes and comes back once its stage opens; a passed one takes
                        // no clicks.
                        evil.gameObject.SetActive(mw.MapBattList[i].State != WingMapBattState.Hide);
                        // The collider is only ever disabled here, never re-enabled.
                        if (mw.MapBattList[i].State == WingMapBattState.Pass)
                        {
                            evil.gameObject.GetComponent<BoxCollider>().enabled = false;
                        }
                        break;
                    }
                }
            }
            
        }


    }

    //刷新Lbl数据
    void RefreshLblData(St_WingMap map)
    {
        if (map.state == WingMapType.Map_Evil)
        {
            // Both states fill the level label from E_CT_7273 with the map id. Only evil maps show
            // Lbl_Tishi, and maps in any other state leave the labels untouched.
            Lbl_Level.text = string.Format(CDataMgr.GetText(EClientText.E_CT_7273),map.MapId.ToString());
            Lbl_Title.text = map.Name;
            Lbl_Tishi.gameObject.SetActive(true);
        }
        if (map.state == WingMapType.Map_Virtue)
        {
            // Virtue maps append E_CT_7290 wrapped in an NGUI colour tag ([6fff21]...[-]).
            Lbl_Level.text = string.Format(CDataMgr.GetText(EClientText.E_CT_7273), map.MapId.ToString()) + " " + string.Format("[{0:s}]{1:s}{2:s}", "6fff21", CDataMgr.GetText(EClientText.E_CT_7290), "[-]");
            Lbl_Title.text = map.Name;
            Lbl_Tishi.gameObject.SetActive(false);

        }   
    }
}
