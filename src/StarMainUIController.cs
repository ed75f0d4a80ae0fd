/*
 * Drives the constellation screen: on wake it requests constellation data, and once the client
 * raises its entry event it marks data as ready, places one fire effect per owned constellation on
 * the rotating disc and may open the zodiac UI. Each frame it maps the disc's Z rotation to a
 * constellation index from 1 to 12. When that index differs from the rune manager's current
 * selection, the bag is closed and data has arrived, it stores the new index and refreshes the
 * centre texture, title, bottom text and rune cells. Rune and resonance events refresh the same
 * views.
 */
using UnityEngine;
using System.Collections.Generic;
using net_protocol;

/// <summary>
/// 星座主界面控制器
/// </summary>
public class StarMainUIController : MonoBehaviour
{
    /// <summary>
    /// 星座标题名称
    /// </summary>
    public UILabel m_TitleName;
    /// <summary>
    ///  底部效果描述
    /// </summary>
    public UILabel m_BottomDesc;
    /// <summary>
    /// 圆形旋转中的星图
    /// </summary>
    public UITexture m_RotrtionTex;
    /// <summary>
    /// 静止部分的旋转图
    /// </summary>
    public UITexture m_StaticTex;
    /// <summary>
    /// 中间选中显示的星图
    /// </summary>
    public UITexture m_MiddleSelectTex;
    /// <summary>
    /// 星座旋转圆盘
    /// </summary>
    public Transform m_RotationCircle;
	/// <summary>
	/// 选中星魂
	/// </summary>
	public SimpleCheckBox m_ShowOrNot;

    //星炼行为
    /// <summary>
    /// 符文镶嵌界面
    /// </summary>
    public XiLianUI XiLian;

    /// <summary>
    /// 解锁界面
    /// </summary>
    public HeritageUI Heritage;

    /// <summary>
    /// 12个符文控件
    /// </summary>
    public RuneLayInItemCell[] RuneItemCells;


    /// <summary>
    /// 标识符文包界面是否打开
    /// </summary>
    public bool IsBagOpen;

    /// <summary>
    /// 升阶按钮
    /// </summary>
    public GameObject UpActiveBtn;

    /// <summary>
    /// 更新方位的半径
    /// </summary>
    int Radius = 168;

    /// <summary>
    /// 是否已经拿到需要的数据
    /// </summary>
    bool IsGetData = false;

    /// <summary>
    /// Fire effects keyed by constellation id, created once and reactivated on later refreshes so
    /// each constellation keeps a single instance.
    /// </summary>
    Dictionary<int, GameObject> mStarFires = new Dictionary<int, GameObject>();
    void Awake()
    {
        // IsGetData stays false until the entry event arrives, which blocks any selection change
        // in Update.
        CClientSendMessage.SendConstellationGetIn();

    }

    void Start()
    {
        BackMusic.Instance.Play("Assets/Music/background/background2.mp3", true);
        m_RotrtionTex.material = TextureMgr.Instance.GetOtherMaterial("star/xingzuo_xiao.png", m_RotrtionTex);
        m_StaticTex.material = TextureMgr.Instance.GetOtherMaterial("star/xingzuo_huan.png", m_StaticTex);
        // Each of these three handlers is removed again in OnDestroy.
        Client.Instance.ResonanceLevel += OnResonanceLevel;
        Client.Instance.RuneUpdate += OnRuneUpdate;
        Client.Instance.ConstellationGoIn += OnConstellationGoIn;
        UpActiveBtn.SetActive(false);
    }

    void OnClose()
    {
        Client.Instance.AsyncLoadLevel("GameHall", EClientState.E_CS_Hall);
    }

    /// <summary>
    /// 当解锁、符文更新、共鸣升级的时候，检查当前界面上是否有可升阶的符文
    /// </summary>
    public void ViewOpenRedConBtn(int id)
    {
        // Hides the button only when the map is non-empty and contains id; a null manager, a null
        // map or an empty map all leave the button shown.
        if (Client.RuneMgr != null && Client.RuneMgr.RedRuneDataMap != null && Client.RuneMgr.RedRuneDataMap.Count > 0)
        {
            if (Client.RuneMgr.RedRuneDataMap.ContainsKey(id))
            {
                UpActiveBtn.gameObject.SetActive(false);
            }
            else
            {
                UpActiveBtn.gameObject.SetActive(true);
            }
        }
        else
        {
            UpActiveBtn.gameObject.SetActive(true);
        }
    }

    void OnConstellationGoIn()
    {
        IsGetData = true;
        RefreshStar();
        // When entering for the zodiac PVE scene, the zodiac UI is opened straight away.
        if(Client.RuneMgr.InZodiacPveScene)
        {
            OnBattleBtn();
        }
			Client.RuneMgr.ShowOpenConsTishi();
        
        RefreshStarFire();
    }

    void RefreshStarFire()
    {
        GameObject obj = UnityEngine.Resources.Load("LiziEffects/Lizi/12xingzuo_fire") as GameObject;
        foreach (int star in Client.RuneMgr.RuneDataMap.Keys)
        {
            GameObject fire;
            if (mStarFires.TryGetValue(star, out fire))
            {
                GameObjectOperator.SetGameObjectActive(fire);
            }
            else
            {
                // Created under the disc's grandparent and placed there first. Star 1 gives angle
                // 0, so x = 168·sin 0 = 0 and y = 168·cos 0 = 168, the top. Star 4 gives 90°, so
                // the effect lands at (168, 0), the right.
                fire = NGUITools.AddChild(m_RotationCircle.parent.parent.gameObject, obj);
                var v = fire.transform.localPosition;
                var rot = GetStarRightRotation(star);
                v.x = Radius * Mathf.Sin(rot * NGUIMath.AngleToRad);
                v.y = Radius * Mathf.Cos(rot * NGUIMath.AngleToRad);
                fire.transform.localPosition = v;
                // Reparenting to the disc afterwards lets the effect turn with the disc; Unity
                // keeps the world position when the parent is assigned this way.
                fire.transform.parent = m_RotationCircle;
                mStarFires[star] = fire;
            }
        }
    }

    void OnDestroy()
    {
        Client.Instance.ResonanceLevel -= OnResonanceLevel;
			Client.Instance.RuneUpdate -= OnRuneUpdate;
			Client.Instance.ConstellationGoIn -= OnConstellationGoIn;
        // Resetting to -1, which no rotation index equals, makes the first Update after data
        // arrives on the next visit run RefreshUI, even if the disc sits at the same angle.
        Client.RuneMgr.CurSelectCons = -1;
    }




    void OnRuneUpdate(int flag)
    {
        // Updates are ignored when the current constellation has no config or no rune list, and
        // the cells stay unchanged.
        ConstellationData data = Client.RuneMgr.GetConsDataById(Client.RuneMgr.CurSelectCons);
        if (data == null)
        {
            return;
        }
        List<PBRuneSlot> runelist = null;

        Client.RuneMgr.RuneDataMap.TryGetValue(Client.RuneMgr.CurSelectCons, out runelist);
        if(runelist==null)
        {
            return;
        }
        RefreshRuneCell(runelist, data);
        RefreshStar();
    }

    void OnResonanceLevel()
    {
        RefreshStar();

    }

    /// <summary>
    /// 刷新中间的星图（点亮的星图）
    /// </summary>
    void RefreshStar()
    {
    }

    void OnBagBtn()
    {
        Client.DoOpenUI(null, "ConstellationUI");
    }

    void OnBattleBtn()
    {
        Client.DoOpenUI(null, "ZodiacUI");
    }

    /// <summary>
    /// 点击解锁或升阶符文
    /// </summary>
    void OnActiveBtn()
    {
    }

    /// <summary>
    /// 点击星座切换
    /// </summary>
    void OnNextStarBtn()
    {
        // Adds 30°, one constellation step. From 0° the disc goes to 30°, which
        // GetIndexByRotationZ maps to star 2, and Update then switches the selection.
        TweenRotation tween = TweenRotation.Begin(m_RotationCircle.gameObject, 0.1f, Quaternion.AngleAxis(m_RotationCircle.localEulerAngles.z + 30, Vector3.forward));
    }
    void OnPreStarBtn()
    {
        TweenRotation tween = TweenRotation.Begin(m_RotationCircle.gameObject, 0.1f, Quaternion.AngleAxis(m_RotationCircle.localEulerAngles.z - 30, Vector3.forward));
    }

    void Update()
    {
        // Ticks the client from this scene each frame, before the selection check.
        Client.Instance.Update();

        int star = GetIndexByRotationZ(m_RotationCircle.localEulerAngles.z);
        // The selection follows the disc only while the bag is closed and data has arrived.
        if (star != Client.RuneMgr.CurSelectCons && !IsBagOpen && IsGetData)
        {
            Client.RuneMgr.CurSelectCons = star;
            RefreshUI();
        }
    }

    void RefreshUI()
    {
        // The centre texture and checkbox are updated before the null check, so they change even
        // for a constellation without config, while the title keeps its previous value.
        m_MiddleSelectTex.material = GetMiddleTexture(Client.RuneMgr.CurSelectCons, m_MiddleSelectTex);
        RefreshCheckBox();
        ConstellationData data = Client.RuneMgr.GetConsDataById(Client.RuneMgr.CurSelectCons);

        RefreshBottomDesc(data);

        if (data == null)
        {
            ClearAllCell();
            return;
        }
        m_TitleName.text = data.GetName();

        List<PBRuneSlot> runelist = null;
        
        Client.RuneMgr.RuneDataMap.TryGetValue(Client.RuneMgr.CurSelectCons, out runelist);
        if (runelist == null)
        {
            ClearAllCell();
            return;
        }

        RefreshRuneCell(runelist, data);
        RefreshStar();
    }

    /// <summary>
    /// 清空所有格子
    /// </summary>
    void ClearAllCell()
    {
        for (int i = 0; i < RuneItemCells.Length; i++)
        {
            RuneItemCells[i].SetItem(null);
            RuneItemCells[i].SetStar(-1);
        }

    }
    /// <summary>
    /// 刷新底部描述信息
    /// </summary>
    /// <param name="data"></param>
    void RefreshBottomDesc(ConstellationData data)
    {
        // With no config the previous bottom text is left in place.
        if (data == null)
        {
            return;
        }
        if (!data.IsOpen())
        {
            m_BottomDesc.text = data.GetDesc() + "\n" + CDataMgr.GetText(46018);
            return;
        }
        else
        {
            //已镶嵌符文才显示效果
            List<PBRuneSlot> runelist = null;
            Client.RuneMgr.RuneDataMap.TryGetValue(Client.RuneMgr.CurSelectCons, out runelist);
            // The effect text comes from the resonance table row for the current constellation:
            // the effect's display string, then " +" and the table's number.
            string attrText = CDataMgr.GetPublicEffectString(CDataMgr.GongMing.GetData<int>(
                                    Client.RuneMgr.CurSelectCons, WDB_ConsGONGMING.Effect))
                                                 + " +" + CDataMgr.GongMing.GetData<int>(Client.RuneMgr.CurSelectCons, WDB_ConsGONGMING.Num);
            // An open constellation with no rune list shows its description plus the resonance
            // effect. Once runes exist, only the name and the effect are shown.
            if (runelist == null)
            {
                m_BottomDesc.text = data.GetDesc() + "\n" + string.Format(CDataMgr.GetText(46017), attrText);
                return;
            }else{
                m_BottomDesc.text = string.Format(CDataMgr.GetText(46011), data.GetName(), attrText);
            }
            
        }
    }
    /// <summary>
    /// 刷下12卦符文格子
    /// </summary>
    /// <param name="runeList"></param>
    void RefreshRuneCell(List<PBRuneSlot> runeList, ConstellationData data)
    {
        // Expects at least one hole position per cell; a zero vector marks a hole that this
        // constellation does not use.
        Vector3[] pos = data.GetHolePos();
        int count = 0;
        //先加载显示的符文卦位置
        for (int i = 0; i < RuneItemCells.Length; i++)
        {
            if (pos[i] == Vector3.zero)
            {
                RuneItemCells[i].gameObject.SetActive(false);
                continue;
            }
            RuneItemCells[i].gameObject.SetActive(true);
            RuneItemCells[i].transform.localPosition = pos[i];
            RuneFlowTween flow = RuneItemCells[i].GetComponent<RuneFlowTween>();
            // The tween target sits 10 units above the hole.
            flow.DesPos = new Vector3(pos[i].x, pos[i].y+10, pos[i].z);
            flow.StartTween();
            // Slots are numbered only across visible cells, in array order. If pos[1] is zero,
            // cells 0, 2 and 3 get slots 0, 1 and 2.
            RuneItemCells[i].Slot = count;
            count++;
        }

        //镶嵌已经镶嵌的符文
        for (int i = 0; i < RuneItemCells.Length; i++)
        {
            if (pos[i] == Vector3.zero)
            {
                continue;
            }
            bool isFind = false;
            //遍历查找想要的符文
            for (int j = 0; j < runeList.Count; j++)
            {
                // The first rune whose slot matches wins. Cells with no match are emptied so runes
                // from the previous constellation do not remain.
                if (runeList[j].slot == RuneItemCells[i].Slot)
                {
                    SetRuneEquipItem(RuneItemCells[i], runeList[j]);
                    isFind = true;
                    break;
                }
            }

            if (!isFind)
            {
                RuneItemCells[i].SetItem(null);
            }
        }
    }

    void RefreshCheckBox()
    {
            // Hides the checkbox on every refresh, whatever constellation is selected.
            GameObjectOperator.SetGameObjectUnActive(m_ShowOrNot);
    }
    /// <summary>
    /// 选择状态
    /// </summary>
    void OnCheckBox(bool checkState)
    {
        if (checkState)
        {
            CClientSendMessage.SendEquipStarFairy(Client.RuneMgr.CurSelectCons);
        }
        else
        {
            // Unchecking sends 0 only when the current constellation is the one the role has
            // equipped; otherwise nothing is sent.
            if (Client.RuneMgr.CurSelectCons == Client.ClientRole.constellation_id)
            {
                CClientSendMessage.SendEquipStarFairy(0);
            }
        }
    }

    /// <summary>
    /// 装备每个符文格子
    /// </summary>
    void SetRuneEquipItem(RuneLayInItemCell cell, PBRuneSlot Runeslot)
    {
        CItem item = new CItem();
        item.Init(Runeslot.rune_id,0,0,string.Empty,null);
        List<PBRuneSlot> runeslots = new List<PBRuneSlot>();
        runeslots.Add(Runeslot);
        // The item carries just this one slot, so the cell's tooltip describes this equipped rune.
        item.Rune_slots = runeslots; 
        item.MutableRune.TooltipType = EnumRune_ToolTip.EnmRune_ToolTip_Equip;
        item.MutableRune.RuneType = 1;
        cell.SetItemProto(item);
        cell.SetStar(Client.RuneMgr.CurSelectCons);
        cell.gameObject.GetComponent<RuneFlowTween>().DesPos = new Vector3(cell.transform.position.x, cell.transform.position.y - 10, cell.transform.position.z);
    }

    /// <summary>
    /// 获得中间星图
    /// </summary>
    public static Material GetMiddleTexture(int star, UITexture texture)
    {
        Material mat;
        // The image name is the constellation's Prefab column plus ".png", loaded from the star
        // folder.
        string imgName = CDataMgr.Constellation.GetData<string>(star, WDB_Constellation.Prefab) + ".png";
        mat = TextureMgr.Instance.GetOtherMaterial("star/" + imgName, texture);
        return mat;
    }

    /// <summary>
    /// 获得顺时针中星座的在星座图中右上角的角度
    /// </summary>
    public static float GetStarRightRotation(int star)
    {
        // Star 1 sits at 0° and each following star 30° further, so star 12 is at 330°.
        return (star - 1) * 30f;
    }

    public static int GetIndexByRotationZ(float zRot)
    {
        // Star 1 covers the 30° band centred on 0°, wrapping past 360; Unity's Euler angles lie in
        // [0, 360).
        if (zRot <= 15 || zRot > 360 - 15)
        {
            return 1;
        }

        int mid = 15;
        int dif = 15 * 2;
        // Each later star owns [mid, mid + 30], with mid starting at 15. So 40° gives star 2,
        // 45.5° gives star 3 (mid 45), and 340° gives star 12 (band 315–345). Shared endpoints go
        // to the lower star.
        for (int star = 2; star <= 12; ++star)
        {
            if (zRot >= mid && zRot <= (mid + dif))
            {
                return star;
            }
            mid += 30;
        }
        // Reached only for values outside all bands, such as NaN.
        return 1;
    }

}
