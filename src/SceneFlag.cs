/*
 * Builds and lays out one flag on a battle map. Init stores the map, the scene data and the scene
 * UI object, works out whether a guide marker shows and whether the flag is drawn as the
 * highlighted "fire" flag, then hands off to RefreshUI. RefreshUI places the labels, textures,
 * border and arrow from the data's positions and scales. Clicking the flag writes the chosen scene
 * ID and level into Client.CurrentScene and creates the scene UI once under the map. The guide
 * marker is built lazily through the map, and both it and the scene UI are destroyed in OnDisable.
 */
using UnityEngine;
using System;

public class SceneFlag : MonoBehaviour
{       
    public GameObject m_GuidePrefab;
    
    /// <summary>
    /// Created lazily by InitGuide and cleared in OnDisable, so InitGuide can build it again later.
    /// </summary>
    GameObject m_Guide;
    GameObject m_SceneUI;
    public GameObject GuideIcon
    {
        get { return m_Guide; }
    }


    St_PerBattleFalg m_SceneData;
    GameBattleMap mGameBattleMap;
    //场景ID
    public int m_sceneid = 0;
    //行星UI Object
    public GameObject m_SceneUIObject;
    public UILabel Lbl_Name;
    //旗子背景
    public UISprite FlagSp = null;
    //主角选中边框
    public UISprite KuangSp = null;
    //边框三角
    public UISprite SanJiaoSp = null;
    //旗子贴图
    public UITexture BackTex = null;
    //头像贴图
    public UITexture HeadTex = null;

    public Transform ParentTrans;

    public UIPanel ChildPanel;

    //主角边框
    public GameObject HeroKuang;
    //统计图标父节点
    public GameObject TopGo;
    //首通气泡
    public UISprite Sprite0;
    //副本耐久消耗气泡
    public UISprite Sprite1;
    //场景推荐战力气泡
    public UISprite Sprite2;


    public UILabel Lbl_Level;
    public UILabel Lbl_power;
    private int sceneLevel = 0;
    private bool bHeroState = false;

    /// <summary>
    /// Not-passed flags that are not "fire" stop early as dimmed, unclickable flags. Every other
    /// flag gets a full layout whose offsets come from BackPos and BackScale.
    /// </summary>
    void RefreshUI(St_PerBattleFalg data, bool bFire)
    {
        Lbl_Name.text = data.Name;
        Lbl_Level.text = string.Empty;
        
        //动态调整大小
        Vector4 range = new Vector4(data.BackPos.x, data.BackPos.y, data.BackScale.x - 1, data.BackScale.y - 1);
        ChildPanel.clipRange = range;

        //旗子背景图
        FlagSp.gameObject.SetActive(true);
        if (data.bPassed)
        {
            FlagSp.spriteName = "map_ft_3";
        }
        else
        {
            FlagSp.spriteName = "map_ft_1";
        }
        (FlagSp).transform.localScale = new Vector3(42, 41, 1);

        // Reset to visible and clickable before anything else, because the early returns below
        // switch these off again.
        DisableTopGo(true);

        // Removes any TweenScale left on TopGo from an earlier refresh.
        TweenScale ts = TopGo.GetComponent<TweenScale>();
        if (ts != null)
            Destroy(ts);

        if (!data.bPassed && !bFire)
        {
            DisableTopGo(false);

            //引导隐藏
            if (m_Guide != null)
            {
                m_Guide.SetActive(false);
            }

            if (bHeroState)
            {
                FlagSp.gameObject.SetActive(false);
            }

            // On this path sceneLevel keeps its earlier value, which is 0 on a first refresh.
            return;
        }
        // Level 1 marks a common scene. It becomes 2 only when a hero scene is mapped below, and
        // this value is what OnClick writes into Client.CurrentScene.Level.
        sceneLevel = 1;

        if (bHeroState)
        {
            int scenid = Client.BattleMgr.QueryHeroSceneByCommonSceneID(data.SceneID);
            // No hero scene maps to this common scene, so in hero mode the flag is hidden and left
            // unclickable.
            if (scenid == -1)
            {
                DisableTopGo(false);
                FlagSp.gameObject.SetActive(false);
                return;
            }
            sceneLevel = 2;
            // From here on, clicks use the hero scene ID, not data.SceneID.
            m_sceneid = scenid;
            Lbl_Name.text = CDataMgr.GameScene.GetData<string>(m_sceneid, WDB_GameSceneField.Name);
        }
        
        //主角站住边框
        KuangSp.spriteName = "map_biankuang";
        (KuangSp).transform.localPosition = data.BackPos;
        (KuangSp).transform.localScale = data.BackScale;

        if (bHeroState)
        {
            KuangSp.spriteName = "map_hero_biankuang";
        }
        //英雄边框
        HeroKuang.transform.localScale = Vector3.one;

        // Left edge plus 3 and top edge: with BackPos (10,20) and BackScale (100,80), x = 10 - 50
        // + 3 = -37 and y = 20 + 40 = 60.
        Lbl_Name.transform.localPosition = new Vector3(data.BackPos.x - data.BackScale.x / 2 + 3, data.BackPos.y + data.BackScale.y / 2, 0);

        // The level is looked up by the common scene ID even in hero mode, while the recommended
        // power below uses the hero scene.
        Lbl_Level.text = "Lv." + Client.BattleMgr.GetSceneLevel(data.SceneID).ToString();
        // Same column as the name but 30 above the bottom edge: 20 - 40 + 30 = 10 in the example
        // above.
        Lbl_Level.transform.localPosition = new Vector3(data.BackPos.x - data.BackScale.x / 2 + 3, data.BackPos.y - data.BackScale.y / 2 + 30, 0);

        int recommend = 0;
        if (bHeroState)
        {
            int heroSceneId = Client.BattleMgr.QueryHeroSceneByCommonSceneID(data.SceneID);
            recommend = CDataMgr.GameScene.GetData<int>(heroSceneId, WDB_GameSceneField.RecommendPower);
        }
        else
        {
            recommend = CDataMgr.GameScene.GetData<int>(data.SceneID, WDB_GameSceneField.RecommendPower);
        }
        
        Lbl_power.text = "[ffd200]" + CDataMgr.GetText(4028) + recommend + "[-]";
        Lbl_power.transform.localPosition = new Vector3(data.BackPos.x - data.BackScale.x / 2 + 3, data.BackPos.y - data.BackScale.y / 2 + 6, 0);

        // The material is made only once. HeadTex later copies it, so this has to run before the
        // head texture is set up.
        if (BackTex.material == null)
        {
            Shader shader = Shader.Find("Unlit/Transparent Colored");
            Material mat = new Material(shader);
            BackTex.material = mat;
        }

        BackTex.gameObject.name = "FlagTex" + data.SceneID;
        Texture2D tex = BackTex.AysnLoadTex(data.BackPath, ".jpg");
        // If the load returns null, the material keeps whatever texture it already had.
        if (tex != null)
        {
            BackTex.material.mainTexture = tex;
        }
        BackTex.transform.localPosition = data.BackPos;
        // The backdrop is 4 smaller than the border area, so 100x80 becomes 96x76. Depth 5 keeps
        // it under the head texture at depth 6.
        BackTex.transform.localScale = new Vector3(data.BackScale.x - 4, data.BackScale.y - 4, 1);
        BackTex.depth = 5;

        if (!String.IsNullOrEmpty(data.HeadPath))
        {
            if (HeadTex.material == null)
            {
                HeadTex.material = new Material(BackTex.material);
            }

            Texture2D tex1 = HeadTex.AysnLoadTex(data.HeadPath, ".png");
            if (tex1 != null)
            {
                HeadTex.material.mainTexture = tex1;
            }
        }

        HeadTex.transform.localPosition = data.HeadPos;
        // Negating x mirrors the head horizontally. Position and scale are set even when HeadPath
        // is empty.
        HeadTex.transform.localScale = new Vector3(-data.HeadScale.x, data.HeadScale.y, 1);
        HeadTex.depth = 6;

        SanJiaoSp.spriteName = "map_jiantou";
        SanJiaoSp.transform.localPosition = data.ArrowPos;
        // Directions 1 and 2 rotate the arrow about z in opposite ways, 3 mirrors it by negating
        // x, and 4 leaves it as is. Any other value keeps the previous transform.
        switch (data.ArrowDir)
        {
            case 1:
                SanJiaoSp.transform.localScale = new Vector3(data.ArrowScale.x, data.ArrowScale.y, data.ArrowScale.z);
                SanJiaoSp.transform.localRotation = new Quaternion(0, 0, 1, 1);
                break;
            case 2:
                SanJiaoSp.transform.localScale = new Vector3(data.ArrowScale.x, data.ArrowScale.y, data.ArrowScale.z);
                SanJiaoSp.transform.localRotation = new Quaternion(0, 0, -1, 1);
                break;
            case 3:
                SanJiaoSp.transform.localScale = new Vector3(-data.ArrowScale.x, data.ArrowScale.y, data.ArrowScale.z);
                SanJiaoSp.transform.localRotation = Quaternion.identity;
                break;
            case 4:
                SanJiaoSp.transform.localScale = new Vector3(data.ArrowScale.x, data.ArrowScale.y, data.ArrowScale.z);
                SanJiaoSp.transform.localRotation = Quaternion.identity;
                break;
            default:
                break;
        }

        if (m_Guide != null)
        {
            // Only an active guide is moved under ParentTrans. It sits 23 above the backdrop's top
            // edge, so with y 20 and height 76 it lands at 20 + 38 + 23 = 81 and bobs up to 111.
            if (m_Guide.activeSelf == true)
            {
                m_Guide.transform.parent = ParentTrans;
                m_Guide.transform.localPosition = new Vector3(BackTex.transform.localPosition.x, BackTex.transform.localPosition.y + BackTex.transform.localScale.y * 0.5f + 23, -5);

                TweenPosition guideTween = m_Guide.GetComponent<TweenPosition>();
                guideTween.from = m_Guide.transform.localPosition;
                guideTween.to = new Vector3(m_Guide.transform.localPosition.x, m_Guide.transform.localPosition.y + 30, m_Guide.transform.localPosition.z);
            }

        }

        // The "fire" flag is enlarged in three ways: a bigger flag sprite, a selected border 44
        // and 46 larger and shifted 2 left, and the whole parent scaled to 1.2.
        if (bFire)
        {
            FlagSp.spriteName = "map_ft_2";
            (FlagSp).transform.localScale = new Vector3(71.4f, 69.7f, 1);
            //主角站住边框
            KuangSp.spriteName = "map_biankuang_select";
            if (bHeroState)
            {
                KuangSp.spriteName = "map_hero_biankuang_light";
            }
            (KuangSp).transform.localPosition = new Vector3(KuangSp.transform.localPosition.x - 2, KuangSp.transform.localPosition.y, KuangSp.transform.localPosition.z);

            (KuangSp).transform.localScale = new Vector3(data.BackScale.x + 44, data.BackScale.y + 46, 1);

            ParentTrans.localScale = new Vector3(1.2f, 1.2f, 1.2f);
        }

        //英雄
        HeroKuang.SetActive(bHeroState);
        if (bHeroState)
        {
            HeroKuang.transform.localPosition = data.BackPos;

            // Fixed bubble positions used only in hero mode.
            Sprite0.transform.localPosition = new Vector3(-28, 38, 1);

            Sprite1.transform.localPosition = new Vector3(81, 42, 1);

            Sprite2.transform.localPosition = new Vector3(58, -24, 1);
        }
        
    }

    /// <summary>
    /// Passing true activates TopGo and enables the BoxColliders found under this object, while
    /// false does the reverse. TopGo is toggled first, so when enabling, the colliders under it are
    /// already active and can be found.
    /// </summary>
    void DisableTopGo(bool bActive)
    {
        TopGo.SetActive(bActive);
        BoxCollider[] childCollider = gameObject.GetComponentsInChildren<BoxCollider>();
        if (childCollider != null)
        {
            for (int i = 0; i < childCollider.Length; i++)
            {
                childCollider[i].enabled = bActive;
            }
        }
    }

    void OnClickBtn()
    {
        OnClick();
    }

    void OnClick()
    {
        CContainer container = Client.Inventory.GetContainerEx(ContainerDef.imnormal);

        // The full-inventory message is only a notice, and selection goes on regardless.
        if (container.GetFreeCount() == 0)
        {
            Client.ShowSystemText(EClientText.E_CT_2104);
        }

        Client.CurrentScene.ID = m_sceneid;
        Client.CurrentScene.Level = sceneLevel;

        // Creates the scene UI only once, and reuses it until OnDisable destroys it.
        if (m_SceneUI != null && m_SceneUIObject == null)
        {
            m_SceneUIObject = NGUITools.AddChild(mGameBattleMap.gameObject, m_SceneUI);
            m_SceneUIObject.transform.localPosition = new Vector3(9.5f, 35, -15);
        }
    }

    /// <summary>
    /// The map, data and scene UI are assigned first because SetGuideVisible and InitGuide read
    /// them.
    /// </summary>
    public void Init(GameBattleMap map, St_PerBattleFalg data, GameObject sceneUI, int star, bool bFire, bool bNew, SceneGuideType guideType, bool bHero)
    {
        m_sceneid = data.SceneID;
        mGameBattleMap = map;
        m_SceneData = data;
        m_SceneUI = sceneUI;


        bool bShow = false;
        // When the caller did not ask for "fire", a visible guide turns it on.
        if (!bFire)
        {
            bFire = bShow = SetGuideVisible(guideType);
        }
        else
        {
            bShow = SetGuideVisible(guideType);
        }
        if (bShow)
        {
            int nDifficulty = CDataMgr.GameScene.GetData<int>(Client.BattleMgr.GuideScene, WDB_GameSceneField.Difficulty);
            // && binds tighter than ||, so the guide stays only for difficulty 2 in hero mode or
            // difficulty 1 in normal mode. A mismatch hides the guide and cancels "fire" even if
            // the caller requested it.
            if (nDifficulty == 2 && bHero || nDifficulty == 1 && !bHero)
            {
                if (m_Guide != null && !m_Guide.activeSelf)
                {
                    m_Guide.SetActive(true);
                }
            }
            else
            {
                if (m_Guide != null && m_Guide.activeSelf)
                {
                    m_Guide.SetActive(false); 
                }   
                
                bFire = false;
            }
        }


        //新开启地图，显示引导
        if (bNew)
        {
            // A newly opened map shows the guide even if the difficulty check just hid it.
            if (m_Guide != null)
            {
                m_Guide.SetActive(true);
            }
        }

        // Set just before RefreshUI, which reads it throughout.
        bHeroState = bHero;

        RefreshUI(data, bFire);
    }
	
    void OnDisable()
    {
        if (m_SceneUIObject != null)
        {
            Destroy(m_SceneUIObject);
            m_SceneUIObject = null;
        }
        if(m_Guide!=null)
        {
            Destroy(m_Guide);
            m_Guide = null;
        }
    }

    void InitGuide()
    {
        // Returns early when a guide already exists, so repeated calls keep one guide per flag.
        if (m_Guide != null)
            return;

        
        m_Guide = mGameBattleMap.GetGuideOb(m_GuidePrefab);
        m_Guide.transform.parent = transform;
        // Placed one backdrop height above BackPos. The ping-pong tween then moves it 30 up and
        // back every 0.5 seconds.
        m_Guide.transform.localPosition = new Vector3(m_SceneData.BackPos.x, m_SceneData.BackPos.y + m_SceneData.BackScale.y , -5);
        m_Guide.transform.localScale = Vector3.one;

        TweenPosition guideTween = m_Guide.GetComponent<TweenPosition>();
        guideTween.method = UITweener.Method.Linear;
        guideTween.duration = 0.5f;
        guideTween.from = m_Guide.transform.localPosition;
        guideTween.style = UITweener.Style.PingPongLoop;
        guideTween.to = new Vector3(m_Guide.transform.localPosition.x, m_Guide.transform.localPosition.y + 30, m_Guide.transform.localPosition.z);
    }

    void ShowFlagDirect()
    {
        ShowGuide();
    }

    public void ShowFlag(bool isPass)
    {
    }

    void ShowGuide()
    {
        // Does nothing when no guide has been created.
        if (m_Guide == null)
            return;

        Helper.SetGameObjVisible(m_Guide, true);
    }

    /// <summary>
    /// Quest and Mat guides both create the guide and return true, and any other type returns
    /// false. Quest guides on difficulty-2 scenes also pick the current scene and show the scene
    /// UI.
    /// </summary>
    public bool SetGuideVisible(SceneGuideType guideType)
    {
        switch (guideType)
        {
            case SceneGuideType.SGT_Quest:
                int nDifficulty = CDataMgr.GameScene.GetData<int>(Client.BattleMgr.GuideScene, WDB_GameSceneField.Difficulty);
                
                if (nDifficulty == 2)
                {
                    Client.CurrentScene.ID = Client.BattleMgr.GuideScene;
                    int nConnect = CDataMgr.GameScene.GetData<int>(Client.BattleMgr.GuideScene, WDB_GameSceneField.Connect);
                    // If the linked scene has not been passed, the first opened hero scene is used
                    // in place of the guide scene.
                    bool bPass = Client.BattleMgr.ContainsPassedScene(nConnect);

                    if (!bPass)
                    {
                        int sceneid = Client.BattleMgr.GetFirstOpenedHeroScene();
                        if (sceneid != Client.CurrentScene.ID)
                        {
                            Client.CurrentScene.ID = sceneid;
                        }
                    }
                    
                    CContainer container = Client.Inventory.GetContainerEx(ContainerDef.imnormal);
                    
                    if (container != null && container.GetFreeCount() == 0)
                    {
                        Client.ShowSystemText(EClientText.E_CT_2104);
                    }
                    // m_SceneUI must already be assigned, as Init does before calling this.
                    m_SceneUI.SetActive(true);
                }
                InitGuide();
                return true;
            case SceneGuideType.SGT_Mat:
                InitGuide();
                return true;
            default:
                break;
        }

        return false;
    }
    
}
