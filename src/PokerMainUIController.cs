/*
 * Shows owned poker cards fanned on an arc under a rotating parent and drives the card sub-screens
 * from it. Manager events and enabling rebuild the view through RefreshMainUI: pick one card per
 * upgrade chain, sort it, bind it to pooled cells, place the cells on the arc, then refresh their
 * scaling. Clicking an off-centre card rotates the parent to bring it to the top. Clicking the
 * centred card opens the combine screen. Server replies open the rob and rob-info screens, and the
 * buttons open the upgrade, group and effect-summary views. mCurrentSelectPokerCell and
 * mCurrentSelectPoker hold the centred card shared by these paths.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using net_protocol;

public class PokerMainUIController : MonoBehaviour
{
	public const float x0 = 0f;
	public const float y0 = 25f;
	public const float a = 0f;
	public const float b = -1250f;
	/// <summary>
	/// Angle is -EachRotateAngle in radians (6.2° ≈ 0.10821 rad), so the step between arc positions
	/// matches the step of each card's tilt.
	/// </summary>
	public const float Angle = -0.10821041f;
	public const float FirstRotate = 18f;
	public const float EachRotateAngle = 6.2f;
    private const float CellWidth = 100;
    /// <summary>
    /// At least nine cells are always built, even with fewer cards, so the arc is never shorter
    /// than nine slots. Empty slots show no card.
    /// </summary>
    private const int MinPokerShow = 9;
    
    public UILabel PokerNameLbl;
    public UILabel PokerRelicNumLbl;
    public UILabel PokerNumLbl;
    public UILabel PokerEffectNumLbl;

    public GameObject PokerParent;
    
    public static bool IsDeactiveChild = true;
    public static Vector3 SmallPokerScale = new Vector3(0.6f, 0.6f, 1f);
    public static Vector3 BigPokerScale = new Vector3(0.7f, 0.7f, 1f);
    /// <summary>
    /// Set from world positions in RefreshPokers. RightFirstPosY holds an x value, like the other
    /// two.
    /// </summary>
    public static float MiddlePosX = 0f;
    public static float LeftFirstPosX = -0.431971f;
    public static float RightFirstPosY = 0.4286488f;

    private PokerManager m_PokerMgr = Client.PokerMgr;

    private GameObject CombineUI;
    private GameObject RobUI;
    private GameObject UpGradeUI;
    private GameObject RobInfoUI;

    private string PokerPrefabPath = "HeroPoker/DragPoker";
    private string PokerCombineUIPath = "HeroPoker/PokerCombineUI";
    private string PokerRobUIPath = "HeroPoker/PokerRobUI";
    private string PokerUpGradeUIPath = "HeroPoker/PokerUpGradeUI";
    private string PokerRobInfoUIPath = "HeroPoker/PokerRobInfoUI";
    private string PokerEffectCell = "HeroPoker/EffectCell";

    // 展示出来的所有牌，包含满级牌和有关系的最大显示
    private List<PokerModel> m_PokerShow = new List<PokerModel>();
    private List<PokerCell> mPokerCellList = new List<PokerCell>();

    private PokerModel mCurrentSelectPoker;
    private PokerCell mCurrentSelectPokerCell;

    /// <summary>
    /// Set when the screen reopens after a rob, so the matching card is rotated to centre and also
    /// opened at once.
    /// </summary>
    private bool mIsRobReturn;

    public GameObject EffectCellParent;
    private List<GameObject> mEffectCells = new List<GameObject>();
    private Vector3 EffectCellPos = new Vector3(0, -124.3f, 0);

    public UISprite ScaleBack;
    /// <summary>
    /// World y of the bottom screen edge, set in Start. Update hides cells that fall below it.
    /// </summary>
    private float bottomY;

    void OnEnable()
    {
        if (m_PokerMgr == null)
        {
            return;
        }

        m_PokerMgr.OnRelicRobQueryResult += RelicRobQueryResult;
        m_PokerMgr.OnRobInfoQueryResult += RobInfoQueryResult;
        m_PokerMgr.OnPokerChange += PokerChange;
        m_PokerMgr.OnPokerRelicChange += PokerRelicChange;

        // The cells are rebuilt before the rob check so the loop below searches the current cards.
        RefreshMainUI();
        // 检查是否抢夺返回 参数1
        if (m_PokerMgr.IsInPokerRob && m_PokerMgr.PlayerNowRob > 0)
        {
            // Para1 of the relic being robbed is a poker id. It matches a cell showing that card
            // or showing its next tier (PokerLastOne).
            int robPokerId = new CItem(m_PokerMgr.PokerRelicNowRob).GetPara1();
            // Cleared so this return path runs only once per rob.
            m_PokerMgr.IsInPokerRob = false;
            for (int i = 0; i < mPokerCellList.Count; i++)
            {
                if (mPokerCellList[i].PokerModel != null)
                {
                    if (mPokerCellList[i].PokerModel.PokerId == robPokerId || robPokerId == mPokerCellList[i].PokerModel.PokerLastOne)
                    {
                        mIsRobReturn = true;
                        OnPokerClick(mPokerCellList[i]);
                        break;
                    }
                }
                
            }
            
        }
    }

    void PokerRelicChange(PBPokerRelic pokerRelic)
    {
        RefreshMainUI();
    }

    void PokerChange(PBPoker poker)
    {
        RefreshMainUI();
    }

    void RefreshMainUI()
    {
        RefreshShowPokerList();
        RefreshPokers();
        RefreshMask();
    }

    void OnDisable()
    {
        m_PokerMgr.OnRelicRobQueryResult -= RelicRobQueryResult;
        m_PokerMgr.OnRobInfoQueryResult -= RobInfoQueryResult;
        m_PokerMgr.OnPokerChange -= PokerChange;
        m_PokerMgr.OnPokerRelicChange -= PokerRelicChange;
    }

    #region 可抢夺玩家信息UI
    void RelicRobQueryResult(S2CPokerRelicSeizeQuery queryResult)
    {
        // A reply without role info is ignored, and the combine screen stays as it is.
        if (queryResult == null || queryResult.seizeRoleInfo == null)
        {
            return;
        }
        GameObjectOperator.SetGameObjectUnActive(CombineUI);
        if (RobUI == null)
        {
            GameObject prefab = Resources.Load(UIPrefabDummy.GetUIPrefabPath(PokerRobUIPath), typeof(GameObject)) as GameObject;
            // The rob screen is created once and reused. After OnPokerRobUIClose destroys it, the
            // Unity null check sees it as null and it is loaded again.
            RobUI = NGUITools.AddChildNotLoseScale(gameObject, prefab);
        }
        else
        {
            GameObjectOperator.SetGameObjectActive(RobUI);
        }
        
        PokerRobUIController robCtrl = GameObjectOperator.GetOrAddComponent<PokerRobUIController>(RobUI);
        // Target points the rob screen back at this object.
        robCtrl.Target = gameObject;
        robCtrl.SetRoleInfo(queryResult.seizeRoleInfo);

    }
    void OnPokerRobUIClose()
    {
        // Destroying the rob screen, and not just hiding it, forces the next query to build a
        // fresh one. The combine screen that the query hid is shown again.
        Destroy(RobUI);
        GameObjectOperator.SetGameObjectActive(CombineUI);
    }

    #endregion

    /// <summary>
    /// Builds the list so each upgrade chain shows once, at its highest tier. Relic poker ids go in
    /// first. An owned card is then skipped if its next tier is owned or it or its next tier is
    /// already listed, and it replaces its previous tier (PokerLastOne) if that is listed. Contains
    /// keeps duplicates out.
    /// </summary>
    private void RefreshShowPokerList()
    {
        m_PokerShow.Clear();
        List<int> pokerIds = new List<int>();
        // 如果有升级类型的珍藏 则不显示
        foreach (int pokerRelicId in m_PokerMgr.AllPokerRelics.Keys)
        {
            CItem pokerRelic = new CItem(pokerRelicId);
            int pokerId = pokerRelic.GetPara1();
            if (!pokerIds.Contains(pokerId))
            {
                pokerIds.Add(pokerId);
            }
        }
        // 如果有拥有有关系的扑克ID 则显示满级的扑克ID
        foreach (int pokerID in m_PokerMgr.AllPokers.Keys)
        {
            PokerModel poker = new PokerModel();
            poker.SetPokerId(pokerID);

            if (m_PokerMgr.AllPokers.ContainsKey(poker.PokerUpId) || pokerIds.Contains(poker.PokerUpId) || pokerIds.Contains(pokerID))
            {
                continue;
            }
            if (pokerIds.Contains(poker.PokerLastOne))
            {
                pokerIds.Remove(poker.PokerLastOne);
            }
            pokerIds.Add(pokerID);
        }
        

        for (int i = 0; i < pokerIds.Count ; i++)
        {
            m_PokerShow.Add(new PokerModel(pokerIds[i]));
        }
        Debug.LogWarning(m_PokerShow.Count);
        // Highest rarity comes first, so after SetPokerModel the first sorted card sits left of
        // centre, with the rest fanning out both ways.
        m_PokerShow.Sort(new PokerModelSortCompare());
    }

    private void RefreshPokers()
    { 
        // Cells are rebuilt only when there are too few. They never shrink, so after a card count
        // drop the extra cells stay as empty slots.
        if (mPokerCellList.Count < (m_PokerShow.Count > MinPokerShow ? m_PokerShow.Count : MinPokerShow))
        {
            InitPokerCellGameObject();
        }
        // 设置牌数据
        SetPokerModel();
        
        // Example: with 9 slots, middleIndex is 4, LeftAngle is 24.8 and RightAngle is -24.8. With
        // 10 slots, middleIndex is 5, LeftAngle is 24.8 and RightAngle is -31, so the extra slot
        // goes on the right.
        int minPokerShow = m_PokerShow.Count > MinPokerShow ? m_PokerShow.Count : MinPokerShow;
        int middleIndex = minPokerShow % 2 == 0 ? minPokerShow / 2 : (minPokerShow - 1) / 2;
        PokerMiddleCircle.LeftAngle = middleIndex * EachRotateAngle;
        if (minPokerShow % 2 == 0)
        {
            PokerMiddleCircle.LeftAngle = (middleIndex - 1) * EachRotateAngle;
        }
        PokerMiddleCircle.RightAngle = -middleIndex * EachRotateAngle;

        float rot;
        float x;
        float y;
        // 布置左边的牌
        for (int i = middleIndex - 1; i >= 0; i--)
        {
            // With a = 0 this reduces to a circle of radius y0 - b = 1275 about the parent origin:
            // x = -1275·sin(rot), y = 1275·cos(rot). Example: the first left card has rot ≈
            // 0.1082, so x ≈ -137.7 and y ≈ 1267.6, tilted +6.2°.
            rot = -Angle * (middleIndex - i);
            x = (float)(x0 + a * System.Math.Cos(rot) - (y0 - b) * System.Math.Sin(rot));
            y = (float)(b + a * System.Math.Sin(rot) + (y0 - b) * System.Math.Cos(rot)) - b;
            mPokerCellList[i].transform.localPosition = new Vector3(x, y);
            mPokerCellList[i].transform.localEulerAngles = new Vector3(0, 0, (middleIndex - i) * EachRotateAngle);
        }
        // 布置右边的牌
        for (int i = middleIndex + 1; i < minPokerShow; i++)
        {
            // The mirror of the left side: a negative angle gives positive x, and the tilt is
            // negative.
            float r = Angle * (i - middleIndex);
            x = (float)(x0 + a * System.Math.Cos(r) - (y0 - b) * System.Math.Sin(r));
            y = (float)(b + a * System.Math.Sin(r) + (y0 - b) * System.Math.Cos(r)) - b;
            mPokerCellList[i].transform.localPosition = new Vector3(x, y);
            mPokerCellList[i].transform.localEulerAngles = new Vector3(0, 0,
                                                                       -(i - middleIndex)*EachRotateAngle);
        }
        // 布置中间的牌
        mPokerCellList[middleIndex].transform.localPosition = new Vector3(x0, y0 + (-b), 0);
        mPokerCellList[middleIndex].transform.localScale = BigPokerScale;
        mCurrentSelectPoker = mPokerCellList[middleIndex].PokerModel;
        
        // These are world positions, read after placement. They need cells on both sides of the
        // centre, which the nine-slot minimum guarantees.
        MiddlePosX = mPokerCellList[middleIndex].transform.position.x;
        LeftFirstPosX = mPokerCellList[middleIndex - 1].transform.position.x;
        RightFirstPosY = mPokerCellList[middleIndex + 1].transform.position.x;

        // Fills the labels for the centred card directly, since no rotation has happened yet.
        OnPokerCellMiddle(mPokerCellList[middleIndex]);
    }

    void InitPokerCellGameObject()
    {
        if (mPokerCellList == null)
        {
            mPokerCellList = new List<PokerCell>();
        }
        else
        {
            for (int i = 0; i < mPokerCellList.Count; i++)
            {
                // All old cells are destroyed before rebuilding, so the list never mixes old and
                // new objects.
                Destroy(mPokerCellList[i].gameObject);
            }
            mPokerCellList.Clear();
        }
        int minPokerShow = m_PokerShow.Count > MinPokerShow ? m_PokerShow.Count : MinPokerShow;
        for (int i = 0; i < minPokerShow; i++)
        {
            GameObject pokerCellObject = Resources.Load(UIPrefabDummy.GetUIPrefabPath(PokerPrefabPath), typeof(GameObject)) as GameObject;
            GameObject pokerCell = NGUITools.AddChildNotLoseScale(PokerParent, pokerCellObject, "Poker" + i);
            // Cells start bound with -1. SetPokerModel rebinds the ones that get a card.
            mPokerCellList.Add(InitDragPokerCell(pokerCell, -1));
        }
    }

    void RefreshMask()
    {
        for (int i = 0; i < mPokerCellList.Count; i++)
        {
            // Cells hidden by Update are skipped. PokerCellScale is expected on every cell prefab.
            if (!mPokerCellList[i].gameObject.activeInHierarchy)
            {
                continue ;
            }
            PokerCellScale pokerScale = mPokerCellList[i].gameObject.GetComponent<PokerCellScale>();
            pokerScale.RefreshScale();
        }
    }
    void SetPokerModel()
    {
        // Covers the first call if RefreshPokers has not built cells yet.
        if (mPokerCellList == null || mPokerCellList.Count == 0)
        {
            InitPokerCellGameObject();
        }

        if (m_PokerShow.Count == 0)
        {
            return ;
        }
        
        // middleIndex is the centre of the sorted card list, and curPokerIndex is the centre of
        // the cell list. Card middleIndex + (i - curPokerIndex) goes into cell i.
        int middleIndex = m_PokerShow.Count % 2 == 0 ? m_PokerShow.Count / 2 : (m_PokerShow.Count - 1) / 2;

        int minPokerShow = m_PokerShow.Count > MinPokerShow ? m_PokerShow.Count : MinPokerShow;
        int curPokerIndex = minPokerShow % 2 == 0 ? minPokerShow / 2 : (minPokerShow - 1) / 2;

        // Example: 5 cards and 9 cells give middleIndex 2 and curPokerIndex 4. Cells 4, 5 and 6
        // get cards 2, 3 and 4, and cells 7 and 8 are empty.
        for (int i = curPokerIndex; i < minPokerShow; i++)
        {
            if (i >= mPokerCellList.Count)
            {
                break;
            }
            if (middleIndex + i - curPokerIndex < m_PokerShow.Count)
            {
                mPokerCellList[i].SetPokerInfo(m_PokerShow[middleIndex + i - curPokerIndex]);
                InitDragPokerCell(mPokerCellList[i].gameObject, m_PokerShow[middleIndex +  i - curPokerIndex].PokerId);
            }
            else
            {
                mPokerCellList[i].SetPokerInfo(null, false);
            }
        }

        // Continuing the example: cells 3 and 2 get cards 1 and 0, and cells 1 and 0 are empty.
        for (int i = curPokerIndex - 1; i >= 0; i--)
        {
            if (i >= mPokerCellList.Count)
            {
                continue ;
            }
            int leftIndex = (middleIndex - 1) - ((curPokerIndex - 1) - i);
            if (leftIndex >= 0)
            {
                mPokerCellList[i].SetPokerInfo(m_PokerShow[leftIndex]);
                InitDragPokerCell(mPokerCellList[i].gameObject, m_PokerShow[leftIndex].PokerId);
            }
            else
            {
                mPokerCellList[i].SetPokerInfo(null, false);
            }
        }
    }


    PokerCell InitDragPokerCell(GameObject pokerCellObject, int pokerId)
    {
        // Reused on every bind, so the components are fetched, not duplicated. The button passes
        // the PokerCell as user_data to OnPokerClick on this object.
        PokerCell pokerCell = GameObjectOperator.GetOrAddComponent<PokerCell>(pokerCellObject);
        pokerCell.SetPokerInfo(pokerId);
        UIButtonDataMessage button = pokerCellObject.GetComponent<UIButtonDataMessage>();
        button.target = gameObject;
        button.user_data = pokerCell;
        PokerCellScale pokerScale = pokerCellObject.GetComponent<PokerCellScale>();
        pokerScale.Target = gameObject;
        pokerScale.RotationTarget = PokerParent;
        return pokerCell;
    }

    void OnPokerClick(object obj)
    {
        Debug.LogWarning("OnPokerClick");
        PokerMiddleCircle pokerMiddle = PokerParent.GetComponent<PokerMiddleCircle>();
        PokerCell pokerCell = (PokerCell) obj;
        // 点击了返回的项
        if (mIsRobReturn)
        {
            // Rotating the parent to 360 minus the card's tilt cancels that tilt and brings the
            // card to the arc top. Example: a card tilted 12.4° makes the parent turn to 347.6°.
            float newEulerAngleZ = 360 - pokerCell.gameObject.transform.localEulerAngles.z;
            Quaternion rotation = Quaternion.AngleAxis(newEulerAngleZ, Vector3.forward);
            TweenRotation tweenRotation = TweenRotation.Begin(PokerParent, 0.2f, rotation);
            pokerMiddle.SetTweenRotationCallback(tweenRotation);
        }
        // A second click on the already-centred card, or a rob return, opens the combine screen
        // instead of only rotating.
        if (mCurrentSelectPokerCell == pokerCell || mIsRobReturn)
        {
            mIsRobReturn = false;
            if (pokerCell.PokerModel == null)
            {
                // An empty slot shows a hint and opens nothing.
                Client.DoTishiCentreSimple(40313);
                return;
            }
            if (CombineUI == null)
            {
                GameObject prefab = Resources.Load(UIPrefabDummy.GetUIPrefabPath(PokerCombineUIPath), typeof(GameObject)) as GameObject;
                CombineUI = NGUITools.AddChildNotLoseScale(gameObject, prefab);
            }
            PokerCombineUIController combineCtrl = GameObjectOperator.GetOrAddComponent<PokerCombineUIController>(CombineUI);
            PokerModel pokerModel = pokerCell.PokerModel;
            // A card with a previous tier combines from that tier's id, not its own.
            if (pokerModel.PokerLastOne > 0)
            {
                combineCtrl.SetCombinePokerId(pokerModel.PokerLastOne);
            }
            else
            {
                combineCtrl.SetCombinePokerId(pokerModel.PokerId);
            }
        }
        else
        {
            float newEulerAngleZ = 360 - pokerCell.gameObject.transform.localEulerAngles.z;
            Quaternion rotation = Quaternion.AngleAxis(newEulerAngleZ, Vector3.forward);
            TweenRotation tweenRotation = TweenRotation.Begin(PokerParent, 0.2f, rotation);
            pokerMiddle.SetTweenRotationCallback(tweenRotation);
        }
    }

    void OnPokerCellMiddle(PokerCell pokerCell)
    {
        mCurrentSelectPokerCell = pokerCell;
        // An empty slot clears the stats and hides their rows. Clearing mCurrentSelectPoker makes
        // OnUpGradeBtn show the hint.
        if (pokerCell.PokerModel == null)
        {
            mCurrentSelectPoker = null;
            PokerNameLbl.text = CDataMgr.GetText(40314);
            PokerEffectNumLbl.text = string.Empty;
            PokerRelicNumLbl.text = string.Empty;
            PokerNumLbl.text = string.Empty;
            GameObjectOperator.SetGameObjectUnActive(PokerEffectNumLbl.transform.parent.gameObject);
            GameObjectOperator.SetGameObjectUnActive(PokerRelicNumLbl.transform.parent.gameObject);
            
            return ;
        }
        GameObjectOperator.SetGameObjectActive(PokerEffectNumLbl.transform.parent.gameObject);
        GameObjectOperator.SetGameObjectActive(PokerRelicNumLbl.transform.parent.gameObject);
        mCurrentSelectPoker = pokerCell.PokerModel;
        string effect = "+" + mCurrentSelectPoker.PokerEffectNum;
        PokerEffectNumLbl.text = CDataMgr.GetPublicEffectString(mCurrentSelectPoker.PokerEffect) + ColorOperation.MakeGreenColor(effect);
        // The effect text is green when at least one of this card is owned and grey when none is.
        if (m_PokerMgr.GetPokerNum(pokerCell.PokerModel.PokerId) > 0)
        {
            PokerEffectNumLbl.text = ColorOperation.MakeGreenColor(CDataMgr.GetPublicEffectString(mCurrentSelectPoker.PokerEffect) + effect);
        }
        else
        {
            PokerEffectNumLbl.text = ColorOperation.MakeGrayColor(CDataMgr.GetPublicEffectString(mCurrentSelectPoker.PokerEffect) + effect);
        }
        // Name, count and relic count, plus the id OnUpGradeBtn uses, come from the previous tier
        // when there is one. The effect line above stays on the shown card.
        if (mCurrentSelectPoker.PokerLastOne > 0)
        {
            mCurrentSelectPoker = new PokerModel(mCurrentSelectPoker.PokerLastOne);
        }
        PokerNameLbl.text = mCurrentSelectPoker.PokerName;
        PokerNumLbl.text  = m_PokerMgr.GetPokerNum(mCurrentSelectPoker.PokerId).ToString();
        PokerRelicNumLbl.text = mCurrentSelectPoker.GetRelicNum().ToString();
    }

    void OnGroupBtn()
    {
        // 打开分组页面
        transform.parent.gameObject.SendMessage("OnOpenPokerGroupUI", SendMessageOptions.DontRequireReceiver);
    }

    void OnInfoBtn()
    {
        CClientSendMessage.SendQueryRobInfo();
    }

    #region 可抢夺玩家列表
    void RobInfoQueryResult(S2CRoleRelicsSeizeMessage robInfo)
    {
        GameObject prefab = Resources.Load(UIPrefabDummy.GetUIPrefabPath(PokerRobInfoUIPath), typeof(GameObject)) as GameObject;
        // Each reply loads a new rob-info screen. The field holds only the newest one.
        RobInfoUI = NGUITools.AddChildNotLoseScale(gameObject, prefab);
        PokerRobInfoUIController robInfoController = RobInfoUI.GetComponent<PokerRobInfoUIController>();
        robInfoController.SetRobInfoList(robInfo);
    }
    #endregion

    void OnUpGradeBtn()
    {
        if (mCurrentSelectPoker == null)
        {
            Client.DoTishiCentreSimple(40313);
            return ;
        }

        GameObject prefab = Resources.Load(UIPrefabDummy.GetUIPrefabPath(PokerUpGradeUIPath), typeof(GameObject)) as GameObject;
        // Upgrades the previous-tier id when OnPokerCellMiddle swapped it in.
        UpGradeUI = NGUITools.AddChildNotLoseScale(gameObject, prefab);
        PokerUpGradeUIController upGradeCtrl = UpGradeUI.GetComponent<PokerUpGradeUIController>();
        upGradeCtrl.SetUpGradePoker(mCurrentSelectPoker.PokerId);
    }

    void OnLeftBtn()
    {
        // Turns the fan by exactly one card step. Positive z moves the left-side cards toward the
        // top.
        float newEulerAngleZ = PokerParent.transform.localEulerAngles.z + EachRotateAngle;
        Quaternion rotation = Quaternion.AngleAxis(newEulerAngleZ, Vector3.forward);
        TweenRotation.Begin(PokerParent, 0.2f, rotation);
    }

    void OnRightBtn()
    {
        float newEulerAngleZ = PokerParent.transform.localEulerAngles.z - EachRotateAngle;
        Quaternion rotation = Quaternion.AngleAxis(newEulerAngleZ, Vector3.forward);
        TweenRotation.Begin(PokerParent, 0.2f, rotation);
    }

    void OnAwardBtn()
    {
        // Toggles the effect summary: a second press hides it and returns without rebuilding.
        if (!ScaleBack.gameObject.activeSelf)
        {
            GameObjectOperator.SetGameObjectActive(ScaleBack);
            GameObjectOperator.SetGameObjectActive(EffectCellParent);
        }
        else
        {
            GameObjectOperator.SetGameObjectUnActive(ScaleBack);
            GameObjectOperator.SetGameObjectUnActive(EffectCellParent);
            return ;
        }


        
        UILineFlowLayout lineFlowLayout = GameObjectOperator.GetOrAddComponent<UILineFlowLayout>(EffectCellParent);
        lineFlowLayout.childrens = new List<UILineFlowLayoutChild>();

        Dictionary<int, int> dict = m_PokerMgr.GetAllEffectAndNum();

        GameObject cellObject = null;
        // The prefab is loaded only when the pool of effect cells must grow.
        if (dict.Count > mEffectCells.Count)
        {
            cellObject = Resources.Load(UIPrefabDummy.GetUIPrefabPath(PokerEffectCell), typeof(GameObject)) as GameObject;
        }
        
        int index = 0;
        foreach (int effectId in dict.Keys)
        {
            GameObject newCell = null;
            // Existing cells are reused by index. New ones are added only past the pool's end, so
            // a shorter list leaves extra pooled cells untouched.
            if (index >= mEffectCells.Count)
            {
                newCell = NGUITools.AddChildNotLoseScale(EffectCellParent, cellObject);
                mEffectCells.Add(newCell);
            }
            newCell = mEffectCells[index];
            newCell.transform.localPosition = EffectCellPos;
            UILabel[] lbls = newCell.GetComponentsInChildren<UILabel>();
            // The prefab is expected to have at least two labels: the effect name first, then the
            // green "+amount".
            lbls[0].text = CDataMgr.GetPublicEffectString(effectId);
            lbls[1].text = string.Format("[6fff21]+{0:d}[-]", dict[effectId]);

            UIDragObject dragObject = newCell.GetComponent<UIDragObject>();
            dragObject.target = EffectCellParent.transform;

            // Children are passed to the layout in dictionary order, and the layout positions them
            // from EffectCellPos.
            lineFlowLayout.childrens.Add(new UILineFlowLayoutChild(newCell.transform, false));
            index++;
        }
        lineFlowLayout.mRefreshCount += 5;
    }

    void Update()
    {
        for (int i = 0; i < mPokerCellList.Count; i++)
        {
            
            if (mPokerCellList[i].transform.position.y < bottomY)
            {
                if (IsDeactiveChild)
                {
                    // Cells below the screen bottom are hidden only while IsDeactiveChild is set.
                    // Any cell at or above it is shown again every frame.
                    GameObjectOperator.SetGameObjectUnActive(mPokerCellList[i]);
                }
            }
            else
            {
                GameObjectOperator.SetGameObjectActive(mPokerCellList[i]);
            }   
        }
    }

    void Start()
    {
        float x = 0f;
        Vector3 vecBottomLeft = new Vector3(x, 0f);
        // The screen point (0, 0) is the bottom-left corner, so this gives the world y of the
        // bottom edge.
        bottomY = UIRoot.mSelf.mCamera.ScreenToWorldPoint(vecBottomLeft).y;
    }
}

public class PokerModelSortCompare : IComparer<PokerModel>
{
    public int Compare(PokerModel x, PokerModel y)
    {
        // The key puts max rarity before current rarity while current rarity stays below 10.
        // Example: 5 and 3 give 53, which sorts before 4 and 9, giving 49.
        int left = x.PokerMaxRare * 10 + x.PokerNowRare;
        int right = y.PokerMaxRare * 10 + y.PokerNowRare;
        // Higher keys come first, and equal keys fall back to higher PokerId first.
        if (left > right)
        {
            return -1;
        }
        else if (left == right)
        {
            if (x.PokerId > y.PokerId)
            {
                return -1;
            }
            else if (x.PokerId == y.PokerId)
            {
                return 0;
            }
            else
            {
                return 1;
            }
        }
        else
        {
            return 1;
        }
    }
}
